/*
 * Fills one reusable row of a scrolling player list and handles the friend and blacklist actions
 * on it. All rows share the static player list given to InitData. The scroll grid then calls
 * CreateData or UpdateData with an index, and UpdateData either hides the row when the index is
 * past the end of the list or passes that entry to SetInfo. SetInfo reads the player's name, stats
 * and face image, and shows one set of markers and buttons depending on whether the player is a
 * friend, is blacklisted, or is someone else. Button clicks send requests through the chat window
 * using the name stored by SetInfo, and tapping the row opens that player's information.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FramePlayerData : ScrollGridFrameBase, IInfiniteItem, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Static, so every row reads the same list; calling InitData on any row replaces it for all of
	/// them.
	/// </summary>
	public static List<PlayerChatData> playerlist;

	/// <summary>
	/// Set by SetInfo and used by every button handler as the target player; it is empty until the
	/// row is filled.
	/// </summary>
	private string m_strPlayerName = string.Empty;

	private ChatWindow m_ChatWindow;

	private Text m_PlayerName;

	private GameObject m_Content;

	private GameObject m_Info;

	private GameObject m_ExtraBtn;

	private GameObject m_AddFriendBtn;

	private GameObject m_AlreadyFriend;

	private GameObject m_InBlackList;

	private GameObject m_AddBlackListBtn;

	private GameObject m_DeleteFriendBtn;

	private GameObject m_RemoveBlackListBtn;

	private Image m_Head_Image;

	private int m_Level;

	private int m_VIP;

	private decimal m_Money;

	private Vector2 m_Info_Size_Ori = Vector2.zero;

	private Vector2 m_Info_Size_Por = new Vector2(718f, 150f);

	private Vector3 m_ExtraBtn_Pos_Ori = Vector3.zero;

	private Vector3 m_ExtraBtn_Pos_Por = new Vector3(291f, -75f);

	public string PlayerName
	{
		get
		{
			return this.m_strPlayerName;
		}
	}

	public int itemIndex { set; get; }

	private void Awake()
	{
		this.m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
		this.m_Info = base.transform.Find("Info").gameObject;
		this.m_Head_Image = this.m_Info.transform.Find("Head/Image").GetComponent<Image>();
		this.m_PlayerName = this.m_Info.transform.Find("PlayerName").GetComponent<Text>();
		this.m_AddFriendBtn = this.m_Info.transform.Find("AddFriendBtn").gameObject;
		this.m_AlreadyFriend = this.m_Info.transform.Find("AlreadyFriend").gameObject;
		this.m_InBlackList = this.m_Info.transform.Find("InBlackList").gameObject;
		this.m_ExtraBtn = base.transform.Find("ExtraBtn").gameObject;
		this.m_AddBlackListBtn = this.m_ExtraBtn.transform.Find("AddBlackList").gameObject;
		this.m_DeleteFriendBtn = this.m_ExtraBtn.transform.Find("DeleteFriend").gameObject;
		this.m_RemoveBlackListBtn = this.m_ExtraBtn.transform.Find("RemoveBlackList").gameObject;
		EventTriggerListener.Get(this.m_AddFriendBtn).onClick += new EventTriggerListener.VoidDelegate(this.AddFriend);
		ButtonEffectSoundListener.SetButtonSound(this.m_AddFriendBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(this.m_AddBlackListBtn).onClick += new EventTriggerListener.VoidDelegate(this.AddBlackList);
		ButtonEffectSoundListener.SetButtonSound(this.m_AddBlackListBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(this.m_DeleteFriendBtn).onClick += new EventTriggerListener.VoidDelegate(this.DeleteFriend);
		ButtonEffectSoundListener.SetButtonSound(this.m_DeleteFriendBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(this.m_RemoveBlackListBtn).onClick += new EventTriggerListener.VoidDelegate(this.DeleteBlackFriend);
		ButtonEffectSoundListener.SetButtonSound(this.m_RemoveBlackListBtn, EffectSound.UI_Pick, EffectSound.None);
		// RemoveAllListeners clears listeners added from code, so the delegate added next is the
		// only code-added click handler.
		base.GetComponent<Button>().onClick.RemoveAllListeners();
		base.GetComponent<Button>().onClick.AddListener(delegate()
		{
			this.OpenPlayerInformation(null);
			AudioManager.instance.EffectSound_Play(EffectSound.UI_Page, false, 0f, 0.8f);
		});
		this.m_Info_Size_Ori = this.m_Info.GetComponent<RectTransform>().sizeDelta;
		this.m_ExtraBtn_Pos_Ori = this.m_ExtraBtn.transform.localPosition;
		if (this.m_ChatWindow.IsTurnLandScape())
		{
			this.SetTurnType(MobileTurnType.LANDSCAPE);
		}
		else
		{
			this.SetTurnType(MobileTurnType.PORTRAIT);
		}
	}

	public void InitData(List<PlayerChatData> list)
	{
		// Hides the row at once when its current index lies beyond the new list; rows within range
		// are not refreshed here and wait for UpdateData.
		FramePlayerData.playerlist = list;
		if (this.itemIndex >= FramePlayerData.playerlist.Count)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void CreateData(int index)
	{
		this.itemIndex = index;
	}

	public void UpdateData(int index)
	{
		this.itemIndex = index;
		// Example: with 8 players, an index of 8 or higher hides the row, while index 3 shows it
		// with playerlist[3].
		if (this.itemIndex >= FramePlayerData.playerlist.Count)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			base.gameObject.SetActive(true);
			this.SetInfo(FramePlayerData.playerlist[index]);
		}
	}

	public override void SetInfo(object data)
	{
		PlayerChatData playerChatData = data as PlayerChatData;
		this.m_strPlayerName = playerChatData.getName();
		this.m_PlayerName.text = User.NickNameFormat(playerChatData.getName(), "#83e0f1", 24);
		this.m_Level = playerChatData.getLevel();
		this.m_VIP = playerChatData.getVip();
		this.m_Money = CoinConversion.Parse(playerChatData.getGoldCoin());
		this.m_Head_Image.sprite = User.instance.Get_Sprite_Facephoto(playerChatData.getFacephoto());
		// All six markers and buttons are turned off first, so a reused row never keeps the state
		// of the player it showed before.
		this.m_AddFriendBtn.SetActive(false);
		this.m_AlreadyFriend.SetActive(false);
		this.m_InBlackList.SetActive(false);
		this.m_AddBlackListBtn.SetActive(false);
		this.m_DeleteFriendBtn.SetActive(false);
		this.m_RemoveBlackListBtn.SetActive(false);
		// Friend status is checked before the blacklist, so a name in both lists shows as a
		// friend. The player's own name, if in neither list, leaves all markers hidden.
		if (User.instance.chatRoomData.CheckIsFriend(playerChatData.getName()))
		{
			this.m_AlreadyFriend.SetActive(true);
			this.m_DeleteFriendBtn.SetActive(true);
		}
		else if (User.instance.chatRoomData.CheckInBlackList(playerChatData.getName()))
		{
			this.m_InBlackList.SetActive(true);
			this.m_RemoveBlackListBtn.SetActive(true);
		}
		else if (playerChatData.getName() != User.instance.userData.NickName)
		{
			this.m_AddFriendBtn.SetActive(true);
			this.m_AddBlackListBtn.SetActive(true);
		}
		// Sliding is turned off for the player's own row and on for everyone else; rows without a
		// SlideDetecter2 child are skipped.
		if (playerChatData.getName() != User.instance.userData.NickName)
		{
			if (base.GetComponentInChildren<SlideDetecter2>() != null)
			{
				base.GetComponentInChildren<SlideDetecter2>().SetCanSlide(true);
			}
		}
		else if (base.GetComponentInChildren<SlideDetecter2>() != null)
		{
			base.GetComponentInChildren<SlideDetecter2>().SetCanSlide(false);
		}
	}

	public void SetTurnType(MobileTurnType type)
	{
		switch (type)
		{
		case MobileTurnType.LANDSCAPE:
			this.Set_Landscape();
			break;
		case MobileTurnType.PORTRAIT:
			this.Set_Portrait();
			break;
		}
	}

	private void Set_Landscape()
	{
		this.m_Info.GetComponent<RectTransform>().sizeDelta = this.m_Info_Size_Ori;
		this.m_ExtraBtn.transform.localPosition = this.m_ExtraBtn_Pos_Ori;
	}

	private void Set_Portrait()
	{
		this.m_Info.GetComponent<RectTransform>().sizeDelta = this.m_Info_Size_Por;
		this.m_ExtraBtn.transform.localPosition = this.m_ExtraBtn_Pos_Por;
	}

	private void AddFriend(GameObject obj)
	{
		if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_ADD_FREIND))
		{
			InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_ADD_FREIND);
		}
		else
		{
			// With 100 or more friends, a message box is shown and no request is sent.
			if (User.instance.chatRoomData.friendList.Count >= 100)
			{
				MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
				ui.ShowChatWindow(StringTable_AMFConfig.instance.GetString(11015), MessageBoxType.BOX_OK, null, null, null, null, false);
				return;
			}
			// Sends the player name and the current head sprite's name, then switches the row to
			// the already-friend marker right after the call.
			this.m_ChatWindow.SendServer_AddFriend(this.m_strPlayerName, this.m_Head_Image.sprite.name);
			this.m_AddFriendBtn.SetActive(false);
			this.m_AlreadyFriend.SetActive(true);
		}
	}

	private void AddBlackList(GameObject obj)
	{
		// These handlers only send the request; the row's markers are not changed here.
		this.m_ChatWindow.SendServer_AddBlackFriend(this.m_strPlayerName);
	}

	private void DeleteBlackFriend(GameObject obj)
	{
		this.m_ChatWindow.SendServer_DeleteBlackFriend(this.m_strPlayerName);
	}

	private void DeleteFriend(GameObject obj)
	{
		this.m_ChatWindow.SendServer_DeleteFriend(this.m_strPlayerName);
	}

	private void OpenPlayerInformation(GameObject obj)
	{
		// Uses the stored name, so a row that was never filled passes an empty string.
		this.m_ChatWindow.Search_Player_GetInformation(this.m_strPlayerName);
	}

	#region Slider Action

	public void OnPointerDown(PointerEventData eventData)
	{
		object msg = eventData;
		// As in the other chat rows, SlideStart and SlideEnd reach any receiver on this object or
		// its children.
		base.BroadcastMessage("SlideStart", msg, SendMessageOptions.DontRequireReceiver);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		object msg = eventData;
		base.BroadcastMessage("SlideEnd", msg, SendMessageOptions.DontRequireReceiver);
	}
	#endregion
}
