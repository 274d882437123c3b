/*
 * Shows a popup with another player's profile for a seat, plus the actions the viewer may take on
 * that player. ShowPlayerInfo sends a seat-player request. Setplayinfo fills name, VIP, level,
 * coins and photo, picks which friend, blacklist and chat buttons are visible from the viewer's
 * relation to the target, and only then activates the panel. Each action button works on
 * targetName, handing it to ChatWindow or to a use-item request. Awake finds every child by a
 * fixed path and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerInfo : MonoBehaviour
{
	/// <summary>
	/// The component's own GameObject. Deactivating it here or through hideUI has the same effect.
	/// </summary>
	private GameObject playinfo;
    private GameObject playinfomask;
    private GameObject playinfo_btnclose;

    private GameObject m_FunctionBtnPanel;
    private GameObject m_PrivateChatBtn;
    private GameObject m_AddFriendBtn;
    private GameObject m_DeleteFriendBtn;
    private GameObject m_AddBlackFriendBtn;
    private GameObject m_DeleteBlackFriendBtn;
    private GameObject m_AddStrangerToBlackFriendBtn;
    private GameObject m_anime1_Btn;
    private GameObject m_anime2_Btn;
    private GameObject m_SILENT_01_Btn;
    private GameObject m_BotBG;
    private GameObject m_Bot_2btn;

    private Image playinfo_photo;
	private Text m_Level;
	private Text m_VIP;
	private Text m_Money;
	private Text m_Name;
    private ChatWindow m_ChatWindow;

    /// <summary>
    /// Raw name from the last successful Setplayinfo reply, and the target of every action button.
    /// A failed or not-found lookup leaves the previous name in place.
    /// </summary>
    private string targetName;

    public SeatHistory seatHistory;

	/// <summary>
	/// Each lookup uses a fixed child path. If a child is renamed, Find returns null and the
	/// following .gameObject or GetComponent call throws a NullReferenceException.
	/// </summary>
	private void Awake()
	{
		playinfo = gameObject;
        playinfomask = playinfo.transform.Find("Mask").gameObject;
        playinfo_btnclose = playinfo.transform.Find("CloseBtn/playinfoclose").gameObject;

        playinfo_photo = playinfo.transform.Find("Head/Image").GetComponent<Image>();
		m_Name = playinfo.transform.Find("Info/Name").GetComponent<Text>();
		m_VIP = playinfo.transform.Find("Info/VIP/Text").GetComponent<Text>();
		m_Level = playinfo.transform.Find("Info/Level/Text").GetComponent<Text>();
		m_Money = playinfo.transform.Find("Info/Money/Text").GetComponent<Text>();

        m_FunctionBtnPanel = playinfo.transform.Find("FunctionBtn").gameObject;

        m_PrivateChatBtn = playinfo.transform.Find("FunctionBtn/PrivateChat").gameObject;
        m_AddFriendBtn = playinfo.transform.Find("FunctionBtn/AddFriend").gameObject;
        m_DeleteFriendBtn = playinfo.transform.Find("FunctionBtn/DeleteFriend").gameObject;
        m_AddBlackFriendBtn = playinfo.transform.Find("FunctionBtn/AddBlackFriend").gameObject;
        m_AddStrangerToBlackFriendBtn = playinfo.transform.Find("FunctionBtn/AddStrangerToBlackFriend").gameObject;
        m_DeleteBlackFriendBtn = playinfo.transform.Find("FunctionBtn/DeleteBlackFriend").gameObject;
        m_anime1_Btn = playinfo.transform.Find("UseItem/anime1").gameObject;
        m_anime2_Btn = playinfo.transform.Find("UseItem/anime2").gameObject;
        m_SILENT_01_Btn = playinfo.transform.Find("UseItem/SILENT_01").gameObject;

        m_BotBG = playinfo.transform.Find("FunctionBtn/bg/bg_bot").gameObject;
        m_Bot_2btn = playinfo.transform.Find("FunctionBtn/bg/bg_bot_2btn").gameObject;

        // ChatWindow is fetched once here. All chat, friend and blacklist actions go through this
        // instance.
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();

        PlayInfoBtnInit();
        // The panel starts hidden, so it first appears when Setplayinfo activates it after a
        // successful reply.
        playinfo.SetActive(false);
	}

	/// <summary>
	/// hideUI is registered with the Esc handler only while the panel is active, so Esc closes it;
	/// OnDisable takes it off again.
	/// </summary>
	void OnEnable()
	{
		HotKeyManager.Escmanger.Add(hideUI);
	}

	void OnDisable()
	{
		HotKeyManager.Escmanger.Remove(hideUI);
	}

	public void hideUI()
	{
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Each action button gets a click handler and a page/choose sound pair. The close button and
    /// the mask get only a choose sound here, with no click handler attached in this method.
    /// </summary>
    private void PlayInfoBtnInit()
    {
        EventTriggerListener.Get(m_PrivateChatBtn).onClick += PrivateChat_Click;
        ButtonEffectSoundListener.SetButtonSound(m_PrivateChatBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_AddFriendBtn).onClick += AddFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_AddFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_DeleteFriendBtn).onClick += DeleteFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_AddBlackFriendBtn).onClick += AddBlackFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_AddBlackFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        // The stranger blacklist button shares AddBlackFriend_Click, so it sends the same
        // blacklist request for targetName as the friend version.
        EventTriggerListener.Get(m_AddStrangerToBlackFriendBtn).onClick += AddBlackFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_AddStrangerToBlackFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_DeleteBlackFriendBtn).onClick += DeleteBlackFriend_Click;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteBlackFriendBtn, EffectSound.UI_Page, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_anime1_Btn).onClick += UserItem_anime1;
        ButtonEffectSoundListener.SetButtonSound(m_anime1_Btn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_anime2_Btn).onClick += UserItem_anime2;
        ButtonEffectSoundListener.SetButtonSound(m_anime2_Btn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_SILENT_01_Btn).onClick += UserItem_SILENT_01;
        ButtonEffectSoundListener.SetButtonSound(m_SILENT_01_Btn, EffectSound.UI_Page, EffectSound.UI_Choose);

        ButtonEffectSoundListener.SetButtonSound(playinfo_btnclose, EffectSound.UI_Choose, EffectSound.None);
        ButtonEffectSoundListener.SetButtonSound(playinfomask, EffectSound.UI_Choose, EffectSound.None);
    }

    /// <summary>
    /// Every action checks only that the name label is non-empty, not targetName itself. Each one
    /// hides the panel before handing targetName to ChatWindow.
    /// </summary>
    private void PrivateChat_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            m_ChatWindow.OpenChatWindow(obj);
            playinfo.SetActive(false);
            // ChatWindow is opened first and then pointed at targetName for a private
            // conversation.
            m_ChatWindow.m_PrivateChatGroup.PrivareTargetStart(targetName);
        }
    }
    private void AddFriend_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            playinfo.SetActive(false);
            // The second argument is passed as an empty string.
            m_ChatWindow.SendServer_AddFriend(targetName, string.Empty);
        }
    }
    private void DeleteFriend_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            playinfo.SetActive(false);
            m_ChatWindow.SendServer_DeleteFriend(targetName);
        }
    }
    private void AddBlackFriend_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            playinfo.SetActive(false);
            m_ChatWindow.SendServer_AddBlackFriend(targetName);
        }
    }
    private void DeleteBlackFriend_Click(GameObject obj)
    {
        if (m_Name.text != string.Empty)
        {
            playinfo.SetActive(false);
            m_ChatWindow.SendServer_DeleteBlackFriend(targetName);
        }
    }
    /// <summary>
    /// Moves every item from UnSortItemList into SortItemDic, keyed by serial number, then empties
    /// the list. A serial already present is overwritten, so the later entry wins: two entries with
    /// the same sn leave the second one in the dictionary. A null or empty list returns at once
    /// without touching the dictionary.
    /// </summary>
    private void refrechitembox()
    {
        if (User.instance.userData.UnSortItemList == null || User.instance.userData.UnSortItemList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < User.instance.userData.UnSortItemList.Count; i++)
        {
            if (!User.instance.userData.SortItemDic.ContainsKey(User.instance.userData.UnSortItemList[i].getSn()))
            {
                // A new key is added and then assigned again by the indexer below with the same
                // item, so existing and new keys end in the same state.
                User.instance.userData.SortItemDic.Add(User.instance.userData.UnSortItemList[i].getSn(), User.instance.userData.UnSortItemList[i]);
            }
            User.instance.userData.SortItemDic[User.instance.userData.UnSortItemList[i].getSn()] = User.instance.userData.UnSortItemList[i];
        }
        User.instance.userData.UnSortItemList.Clear();
    }
    /// <summary>
    /// Each of the three item buttons follows this pattern. If ItemBoxController reports the item
    /// id usable, the item dictionary is synced and a yes/no box asks for confirmation; otherwise a
    /// no-count message is shown.
    /// </summary>
    private void UserItem_anime1(GameObject obj)
    {
        if (ItemBoxController.Instance.IsItemCadrCanUse("GOOD_LUCK"))
        {
            refrechitembox();
            MessageBoxUI msgbox = UIManager.instance.GetUI<MessageBoxUI>();
            string msg = StringTable_AMFConfig.instance.GetString("str_item_use_hint_089");
            // The last argument, the item id, is handed back to UseItemWithChat as obj when the
            // player confirms.
            msgbox.ShowChatWindow(msg, MessageBoxType.BOX_YES_NO, null, UseItemWithChat, null, "GOOD_LUCK");
        }
        else
        {
            MessageBoxUI msgbox = UIManager.instance.GetUI<MessageBoxUI>();
            msgbox.ShowChatWindow(StringTable_AMFConfig.instance.GetString("str_item_use_nocnt"), MessageBoxType.BOX_OK);
        }
    }
    private void UserItem_anime2(GameObject obj)
    {
        if (ItemBoxController.Instance.IsItemCadrCanUse("BOOM"))
        {
            refrechitembox();
            MessageBoxUI msgbox = UIManager.instance.GetUI<MessageBoxUI>();
            string msg = StringTable_AMFConfig.instance.GetString("str_item_use_hint_090");
            msgbox.ShowChatWindow(msg, MessageBoxType.BOX_YES_NO, null, UseItemWithChat, null, "BOOM");
        }
        else
        {
            MessageBoxUI msgbox = UIManager.instance.GetUI<MessageBoxUI>();
            msgbox.ShowChatWindow(StringTable_AMFConfig.instance.GetString("str_item_use_nocnt"), MessageBoxType.BOX_OK);
        }
    }

    private void UserItem_SILENT_01(GameObject obj)
    {
        if (ItemBoxController.Instance.IsItemCadrCanUse("SILENT"))
        {
            refrechitembox();
            MessageBoxUI msgbox = UIManager.instance.GetUI<MessageBoxUI>();
            string msg = StringTable_AMFConfig.instance.GetString("str_item_use_hint_091");
            msgbox.ShowChatWindow(msg, MessageBoxType.BOX_YES_NO, null, UseItemWithChat, null, "SILENT");
        }
        else
        {
            MessageBoxUI msgbox = UIManager.instance.GetUI<MessageBoxUI>();
            msgbox.ShowChatWindow(StringTable_AMFConfig.instance.GetString("str_item_use_nocnt"), MessageBoxType.BOX_OK);
        }

    }

    /// <summary>
    /// Looks up the first item in ShowItemList_Character whose id equals the confirmed id and sends
    /// its serial together with targetName. This list is separate from the SortItemDic that
    /// refrechitembox fills.
    /// </summary>
    private void UseItemWithChat(object obj)
    {
        string itemid = obj.ToString();
        string sn = string.Empty;
        foreach (SSimpleItem item in User.instance.userData.ShowItemList_Character)
        {
            if (item.getItemId() == itemid)
            {
                sn = item.getSn();
                break;
            }
        }
        // With no matching item, sn stays empty, so a failure box is shown and no request is sent.
        if (sn == string.Empty)
        {
            MessageBoxUI msgbox = UIManager.instance.GetUI<MessageBoxUI>();
            msgbox.ShowSystemWindow(StringTable_AMFConfig.instance.GetString("str_item_use_fail"), MessageBoxType.BOX_OK);
            return;
        }
        // This send registers no response handler, unlike the profile request in ShowPlayerInfo.
        MessageHandler.instance.send(MessageTypeID.C_ZONE_USE_ITEM_REQUEST, new CUseItemRequest(sn, targetName));
    }

    private void ClickKeepMask(GameObject gButton)
    {
        hideUI();
    }
	/// <summary>
	/// Asks for the player in seatId within the hall held in User.GameType. The request is routed
	/// with the module id looked up for User.GameName, and the reply goes to Setplayinfo, which
	/// alone opens the panel.
	/// </summary>
	public void ShowPlayerInfo(string seatId) {
        Debuger.Log("ShowPlayerInfo!");
		SlotBasicDMMessageRequest request = new SlotBasicDMMessageRequest();
        request.setHalltype(User.instance.GameType);
        request.setSeatid(seatId);
		string moduleid = BasicSetting_AMFConfig.instance.GetModuleID(User.instance.GameName);
		MessageHandler.instance.send(MessageTypeID.C_SLOT_COMMON_DM_SEAT_PLAYER_INFO_REQUEST, MessageTypeID.S_SLOT_COMMON_DM_SEAT_PLAYER_INFO_RESULT,request, Setplayinfo, null,true,  ModuleIDType.GAME_TYPE_ONLY, moduleid);
    }
    private void Setplayinfo(object obj) {
		ChatSearchResponse result = obj as ChatSearchResponse;
        // Code 17038 is handled before the generic check: it shows its own string-table message,
        // clears the waiting overlay and returns, so the panel and targetName keep their previous
        // state.
        if (result.errorCode == 17038)
        {
            MessageBoxUI u = UIManager.instance.GetUI<MessageBoxUI>();
            string outstr = StringTable_AMFConfig.instance.GetString("str_chatpa_unfindsdata");
            u.ShowSystemWindow(outstr, MessageBoxType.BOX_OK);
            UIManager.instance.SetWaitingUIshow(false);
            return;
        }
        // Any other failure is left to MessageErrorCodeManager, and nothing on the panel changes.
        if (MessageErrorCodeManager.instance.CheckReturnSucess(result.errorCode.ToString(), MessageBoxPos.Msg))
        {
            targetName = result.name;

            // Three cases set the buttons. Viewing oneself hides the whole function panel. A
            // blacklisted target shows only the remove-from-blacklist button. Otherwise isFriend
            // picks between the friend set (delete friend, private chat, blacklist, full bottom
            // background) and the stranger set (add friend, stranger blacklist, two-button
            // background).
            if (targetName == User.instance.userData.NickName)
            {
                m_AddFriendBtn.SetActive(false);
                m_DeleteFriendBtn.SetActive(false);
                m_PrivateChatBtn.SetActive(false);
                m_AddBlackFriendBtn.SetActive(false);
                m_FunctionBtnPanel.SetActive(false);
            } else
            {
                bool isBlack = User.instance.chatRoomData.CheckInBlackList(targetName);
                if (isBlack)
                {
                    m_DeleteBlackFriendBtn.SetActive(true);
                    m_FunctionBtnPanel.SetActive(true);
                    m_AddFriendBtn.SetActive(false);
                    m_DeleteFriendBtn.SetActive(false);
                    m_PrivateChatBtn.SetActive(false);
                    m_AddBlackFriendBtn.SetActive(false);
                    m_BotBG.SetActive(false);
                    m_Bot_2btn.SetActive(false);
                    m_AddStrangerToBlackFriendBtn.SetActive(false);
                } else
                {
                    bool isFriend = User.instance.chatRoomData.CheckIsFriend(targetName);
                    m_AddFriendBtn.SetActive(!isFriend);
                    m_DeleteFriendBtn.SetActive(isFriend);
                    m_PrivateChatBtn.SetActive(isFriend);
                    m_AddBlackFriendBtn.SetActive(isFriend);
                    m_FunctionBtnPanel.SetActive(true);
                    m_DeleteBlackFriendBtn.SetActive(false);

                    m_BotBG.SetActive(isFriend);
                    m_Bot_2btn.SetActive(!isFriend);
                    m_AddStrangerToBlackFriendBtn.SetActive(!isFriend);
                }
            }

            // The label gets a colored, size-limited version of the name, while targetName keeps
            // the raw name that the actions send.
            m_Name.text = User.NickNameFormat(targetName, "#C00000", 18);
            m_VIP.text = result.vip.ToString();
			m_Level.text = result.level.ToString();
			// goldCoin is parsed by CoinConversion and then shortened into a symbol word for
			// display.
			m_Money.text = User.instance.Number_To_SymbolWord( CoinConversion.Parse ( result.goldCoin ) );
			// Without a facePhoto the sprite is not touched, so the previous sprite stays.
			if(result.facePhoto != null)
				playinfo_photo.sprite = User.instance.Get_Sprite_Facephoto(result.facePhoto);

            // Activating the panel also runs OnEnable, which registers hideUI with the Esc
            // handler.
            gameObject.SetActive(true);
        }
    }
}
