/*
 * Drives the send-gift panel: picking a friend, entering an amount of money and collecting the
 * chosen items into a request sent to the server. Awake looks up child objects by path, wires the
 * click handlers and fills the friend scroll list. The list is rebuilt when the picker opens after
 * the last sort has aged, or when the friend list raises its event while the gift UI is shown.
 * ClickMessageSend checks level, game limits, content and target in that order before sending.
 * Rest clears the selection and rebuilds the tradable backpack from the user's stored items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGSendGroup : MonoBehaviour
{

	[SerializeField]
	SGSelectItemGroup m_cpSelectItemGroup;
	[SerializeField]
	SGItemBoxGroup m_cpSGItemBoxGroup;
	/// <summary>
	/// These paths are relative to this object's transform and are looked up in Awake.
	/// </summary>
	const string m_sBtnSend = "BtnSend";
	const String m_sBtnSelect = "SelectFriend/BtnSelect";
	const string m_sFriendName = "SelectFriend/BtnSelect/FriendName";
	const string m_sFriendMask = "SelectFriend/Mask";
	const string m_sFriendScrollView = "SelectFriend/ScrollGrid";
	const string m_sFriendPrefab = "SendGiftFriend";
	const string m_sMoneyTotal = "SelectMoney/Owner/money";
	const string m_sMoneyGiveOut = "SelectMoney/Giveout/money";
	const string m_sSelectItem = "SelectItem";
	const string m_sItemBoxGroup = "ItemBoxGroup";
	const string m_sItemPrefab = "ItemEntry";
	const string m_sItem = "Item";
	const int m_iMaxSelectNum = 99;
	const int m_iSelectPageNum = 10;
	const int m_SortFriendListInterval = 10;

	GameObject m_goBtnSend;
	GameObject m_goBtnSelect;
	GameObject m_goFriendMask;
	GameObject m_goFriendEntry;
	Text m_textFriendName;
	CustomInputField m_inputMoneyGiveOut;
	InfiniteScroll m_cpFriendScrollView;
  InputField textName;
  InputField textMoney;
  InputField textAns;
  InputField textOrderID;

	/// <summary>
	/// Set when the friend list is sorted and compared against m_SortFriendListInterval seconds
	/// when the picker opens.
	/// </summary>
	DateTime m_lastSortFriendList = DateTime.Now;
	/// <summary>
	/// Holds the chosen friend's object name; while it is empty, sending is refused.
	/// </summary>
	string m_sSelectedName = string.Empty;

	// Use this for initialization
	void Awake()
	{
		m_goBtnSend = base.transform.Find(m_sBtnSend).gameObject;
		m_goBtnSelect = base.transform.Find(m_sBtnSelect).gameObject;
		m_textFriendName = base.transform.Find(m_sFriendName).GetComponent<Text>();
		m_goFriendMask = base.transform.Find(m_sFriendMask).gameObject;
		m_inputMoneyGiveOut = base.transform.Find(m_sMoneyGiveOut).GetComponent<CustomInputField>();
		m_cpFriendScrollView = base.transform.Find(m_sFriendScrollView).GetComponent<InfiniteScroll>();


		EventTriggerListener.Get(m_goBtnSend).onClick += new EventTriggerListener.VoidDelegate(ClickMessageSend);
		EventTriggerListener.Get(m_goBtnSelect).onClick += new EventTriggerListener.VoidDelegate(ClickSelectFriend);
		EventTriggerListener.Get (m_goFriendMask).onClick += new EventTriggerListener.VoidDelegate(ClickCloseSelectPanel);

		m_goFriendEntry = ResourceCenter.instance.getResource(m_sFriendPrefab, ".prefab", "Prefabs/UI/") as GameObject;

		InitInfinityScroll ();
	}

	public void UpdateInfo()
	{
		InitInfinityScroll ();
		m_cpSGItemBoxGroup.UpdateItem ();
	}
	// Update is called once per frame
	void Update()
	{

	}

	void InitInfinityScroll()
	{
		GameObject objContent = m_cpFriendScrollView.transform.Find ("Viewport/Content").gameObject;
		List<PlayerSocialData> socialDataList = User.instance.chatRoomData.friendList;
		socialDataList.Sort(delegate (PlayerSocialData x, PlayerSocialData y)
			  {
				  // The timestamp is only refreshed when the sort calls its comparer, which needs
				  // at least two friends.
				  m_lastSortFriendList = System.DateTime.Now;
				  // The negation puts online friends first and, among equals, orders names
				  // descending, so "B" comes before "A".
				  return -(x.isOnline.CompareTo(y.isOnline) != 0 ? x.isOnline.CompareTo(y.isOnline) : x.name.CompareTo(y.name));
			  });
		if (socialDataList!=null&& socialDataList.Count>0)
		{
			// The scroll's entry pool is built once; later calls only rebind data and update the
			// total.
			if (!m_cpFriendScrollView.isInited)
      {
        m_cpFriendScrollView.Init(m_goFriendEntry.transform as RectTransform, 15, socialDataList.Count);
        m_cpFriendScrollView.CreateItems();
			}

			foreach (Transform item in objContent.transform) {
				// Each entry gets the whole list plus the callback, so a click reports the chosen
				// friend object back to ClickToSelect.
				item.GetComponent<SendGiftFriend>().SetFriendEntry(socialDataList, new EventTriggerListener.VoidDelegate(ClickToSelect));
			}
			objContent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			m_cpFriendScrollView.UpdateItemTotal(socialDataList.Count);
			m_cpFriendScrollView.ReloadAllItemData ();
		}
		// Hidden whether or not there were friends to show.
		UIManager.instance.SetWaitingUIshow(false);
	}
	void ClickMessageSend(System.Object obj)
	{
		// The minimum level comes from a shared setting and is formatted into the message, e.g. a
		// limit of 10 fills the placeholder with 10.
		int iLevelLimit = Convert.ToInt32(InstanceMaker<CommonSettingsTool>.Instance.GetSettingValue(CommonSettingsType.SEND_GIFT_LEVEL));
		if (User.instance.userData.Level < iLevelLimit)
    {
      String sLevelLimitMsg = StringTable_AMFConfig.instance.GetString(6003006);
      String sFullLevelLimitMsg = string.Format(sLevelLimitMsg, iLevelLimit);
			MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();
			msgBox.ShowSystemWindow(sFullLevelLimitMsg, MessageBoxType.BOX_OK, null, null,
				null, null, false, null, true, 7f, 548);
			return;
		}

		//檢查大型修改時間
		if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.TRANS_SEND_GIFT))
		{
			InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.TRANS_SEND_GIFT);
			return;
		}

		SendGiftRequest CSend = new SendGiftRequest();
		CSend.targetName = m_sSelectedName;
		// A non-numeric or empty amount leaves sendMoney at 0.
		long.TryParse(m_inputMoneyGiveOut.text, out CSend.sendMoney);
		CSend.items.Clear();
		// Items are keyed by serial number with the selected count.
		foreach (SSimpleItem item in m_cpSelectItemGroup.DicSelectItem) {
			CSend.items.Add(item.getSn(), item.getCount());
		}
		// A request goes through with only money, only items or both; only the case with neither
		// is refused.
		if (CSend.sendMoney==0)
		{
			if (CSend.items == null || CSend.items.Count == 0)
      {
        String sMsg = StringTable_AMFConfig.instance.GetString(6003007);
				MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();
				msgBox.ShowSystemWindow(sMsg, MessageBoxType.BOX_OK, null, null,
					null, null, false, null, true, 7f, 548);
				return;
			}
		}
		if (CSend.targetName == string.Empty)
		{
			String sMsg = StringTable_AMFConfig.instance.GetString(51047);
			MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();
			msgBox.ShowSystemWindow(sMsg, MessageBoxType.BOX_OK, null, null,
				null, null, false, null, true, 7f, 548);
			return;
		}
		MessageHandler.instance.send(MessageTypeID.C_GIFT_FIRST_SEND_REQUEST, CSend);
	}
	void ClickSelectFriend(System.Object obj)
	{
		// The handler is attached once, so repeated opens don't register it again.
		if (!User.instance.chatRoomData.friendList.checkEvent(UpdateFriendList))
		{
			User.instance.chatRoomData.friendList.setAllEvent(UpdateFriendList);
		}
		m_goFriendMask.SetActive(true);
		if (m_cpFriendScrollView!=null)
		{
			// With the 10 second interval, reopening 12 seconds after the last sort rebuilds the
			// list, while reopening after 5 seconds reuses it.
			double dDuration = DateTime.Now.Subtract(m_lastSortFriendList).TotalSeconds;
      if (dDuration> m_SortFriendListInterval)
      {
				InitInfinityScroll();
			}

			m_cpFriendScrollView.gameObject.SetActive(true);
		}
	}
	public void ClickCloseSelectPanel(System.Object obj)
	{
		m_goFriendMask.SetActive(false);
		if (m_cpFriendScrollView!=null)
		{
			m_cpFriendScrollView.gameObject.SetActive(false);
		}
	}
	void ClickToSelect(System.Object obj)
	{
		GameObject cFriendObj = obj as GameObject;
		m_sSelectedName = cFriendObj.name;
    // The name is colored and sized to three quarters of the label font, e.g. a font size of 20
    // gives 15.
    m_textFriendName.text = User.NickNameFormat(cFriendObj.name,"#C00000", (int)Math.Round(m_textFriendName.fontSize*0.75f));
		m_cpFriendScrollView.gameObject.SetActive(false);
		ClickCloseSelectPanel(obj);
	}
	/// <summary>
	/// Resets the panel to an empty gift with no target and rebuilds the backpack list from the
	/// user's stored items.
	/// </summary>
	public void Rest() {
		m_cpSelectItemGroup.DicSelectItem.Clear ();
		m_cpSelectItemGroup.RemoveAllItem ();
    m_inputMoneyGiveOut.text = string.Empty;
    m_sSelectedName = string.Empty;
    m_textFriendName.text = StringTable_AMFConfig.instance.GetString(51013);
    // 整理貨架
    m_cpSGItemBoxGroup.DicItemInBackpack.Clear();
		// Pending items are merged into the sorted dictionary by serial number, a later item with
		// the same number replacing the earlier one, then the pending list is emptied.
		if (User.instance.userData.UnSortItemList!=null&&User.instance.userData.UnSortItemList.Count>0) {
			foreach (SSimpleItem item in User.instance.userData.UnSortItemList) {
        if (!User.instance.userData.SortItemDic.ContainsKey(item.getSn())) {
          User.instance.userData.SortItemDic.Add(item.getSn(), item);
        }
        User.instance.userData.SortItemDic[item.getSn()] = item;
      }
			User.instance.userData.UnSortItemList.Clear();
		}

    foreach (SSimpleItem item in User.instance.userData.SortItemDic.Values)
    {
      // The backpack list holds new SSimpleItem objects built from the stored ones, not the stored
      // objects themselves.
      SSimpleItem cItem = new SSimpleItem(item);
      if (cItem.getItemId() == "Nothing"
        || cItem.getItemId() == "CRYSTAL")
        continue;

      ItemData data = ItemBoxController.Instance.GetItem(item.getItemId());
      if (data == null)
        continue;

			// An item is listed when it has no useGame value or has been refined, and it is also
			// not class 5 and can be traded.
			if (string.IsNullOrEmpty(data.useGame) || cItem.getRefineLevel() != 0)
			{				
				if (data.classId != 5 && data.canTrade == 1)
				{
					m_cpSGItemBoxGroup.DicItemInBackpack.Add(cItem);
				}
			}
    }

    m_cpSGItemBoxGroup.InitScroll();
  }

	void UpdateFriendList()
	{
		// Acts only while the gift UI is open and active; the open picker is closed before the
		// list is rebuilt.
		if (!UIManager.instance.IsUIExistAndActive<SendGiftUI>())
			return;
		ClickCloseSelectPanel(null);
		UpdateInfo ();
	}

	public void Enter()
	{
	}
}
