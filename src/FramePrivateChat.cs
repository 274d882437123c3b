/*
 * Drives one row of the private chat list, showing the other player's name, last message, send
 * time, face image, unread count and pin state. InitPrivateChat fills the row once.
 * UpdatePrivateChat replaces the message and time and raises the unread count by one, while
 * SetNewMessageCount sets the count directly. The delete button asks for confirmation before
 * removing the chat from the window and from local SQLite storage. The pin button toggles the pin
 * state, writes it to the PushPinInfo table keyed by the user's nickname and the partner name, and
 * asks the window to rebuild the chat list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FramePrivateChat : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private string m_strName = string.Empty;

	/// <summary>
	/// Backing state for the pin toggle; the IsPushPin property is separate and is not changed by
	/// SetPushPin or OnPushPin.
	/// </summary>
	private bool m_isPushPin;

	private ChatWindow m_ChatWindow;

	private GameObject m_Content;

	private GameObject m_Info;

	private GameObject m_ExtraBtn;

	private GameObject m_NewMessageCountObj;

	private GameObject m_DeleteChatBtn;

	private GameObject m_PushPinBtn;

	private Image m_PushPin_Img;

	private Image m_NoPushPin_Img;

	private GameObject m_PushpinGroup;

	private Text m_Name;

	private Text m_Word;

	private Text m_NewMessageCount;

	private Text m_SendTime;

	private Image m_Facephoto;

	private Vector2 m_Info_Size_Ori = Vector2.zero;

	private Vector2 m_Info_Size_Por = new Vector2(718f, 150f);

	private Vector3 m_ExtraBtn_Pos_Ori = Vector3.zero;

	private Vector3 m_ExtraBtn_Pos_Por = new Vector3(291f, -75f);

	public bool IsPushPin { set; get; }

	public string PlayerName
	{
		get
		{
			return this.m_strName;
		}
	}

	private void Awake()
	{
		this.m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
		this.m_Content = base.transform.Find("Content").gameObject;
		this.m_Info = this.m_Content.transform.Find("Info").gameObject;
		this.m_NewMessageCountObj = this.m_Info.transform.Find("NewMessageCount").gameObject;
		this.m_NewMessageCount = this.m_NewMessageCountObj.transform.Find("Text").GetComponent<Text>();
		this.m_Name = this.m_Info.transform.Find("PlayerName").GetComponent<Text>();
		this.m_Word = this.m_Info.transform.Find("PrivateChatWord").GetComponent<Text>();
		this.m_SendTime = this.m_Info.transform.Find("SendTime").GetComponent<Text>();
		this.m_Facephoto = this.m_Info.transform.Find("Head/Image").GetComponent<Image>();
		this.m_ExtraBtn = this.m_Content.transform.Find("ExtraBtn").gameObject;
		this.m_DeleteChatBtn = this.m_ExtraBtn.transform.Find("Delete").gameObject;
		this.m_PushpinGroup = base.transform.Find("Content/Info/Head/PushPin_Group").gameObject;
		this.m_PushPinBtn = base.transform.Find("Content/PushPin").gameObject;
		this.m_PushPin_Img = base.transform.Find("Content/PushPin/PushPin_img").GetComponent<Image>();
		this.m_NoPushPin_Img = base.transform.Find("Content/PushPin/No_PushPin_img").GetComponent<Image>();
		base.GetComponent<Button>().onClick.RemoveAllListeners();
		base.GetComponent<Button>().onClick.AddListener(delegate()
		{
			this.PrivateChater(null);
			AudioManager.instance.EffectSound_Play(EffectSound.UI_Page, false, 0f, 0.8f);
		});
		EventTriggerListener.Get(this.m_DeleteChatBtn).onClick += new EventTriggerListener.VoidDelegate(this.ChatDeleteCBX);
		ButtonEffectSoundListener.SetButtonSound(this.m_DeleteChatBtn, EffectSound.UI_Pick, EffectSound.None);
		EventTriggerListener.Get(this.m_PushPinBtn).onClick += new EventTriggerListener.VoidDelegate(this.OnPushPin);
		ButtonEffectSoundListener.SetButtonSound(this.m_PushPinBtn, EffectSound.UI_Pick, EffectSound.None);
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

	public bool CheckSenderName(string senderName)
	{
		// Exact, case-sensitive comparison with the name stored by InitPrivateChat.
		return this.m_strName == senderName;
	}

	public void InitPrivateChat(string senderName, string word, long sendTime, string facePhoto)
	{
		this.m_strName = senderName;
		this.m_Name.text = User.NickNameFormat(senderName, "#83e0f1", 24);
		this.m_Word.text = word;
		// Converts the stored send time using the login time zone and shows it as 24-hour hours
		// and minutes, for example 14:05.
		DateTime dateTime = TimerManager.instance.transDateTime(sendTime, LoginConfig.localTimeZone, 10000);
		this.m_SendTime.text = dateTime.ToString("HH:mm");
		this.m_Facephoto.sprite = User.instance.Get_Sprite_Facephoto(facePhoto);
	}

	public void UpdatePrivateChat(string word, string sendTime, int AddCount)
	{
		this.m_Word.text = word;
		this.m_SendTime.text = sendTime;
		// The count is kept only in the label text. The current number is parsed, raised by one
		// and written back through SetNewMessageCount, so the label must hold digits or "999+".
		// Example: "5" becomes "6"; "999" becomes 1000 and displays "999+", after which further
		// calls leave it unchanged.
		if (this.m_NewMessageCount.text != "999+")
		{
			int num = Convert.ToInt32(this.m_NewMessageCount.text);
			num++;
			this.SetNewMessageCount(num);
		}
	}

	public void SetNewMessageCount(int count)
	{
		if (count > 0)
		{
			this.m_NewMessageCountObj.SetActive(true);
			// Counts above 999 show "999+"; the badge is then resized to fit its text.
			if (count > 999)
			{
				this.m_NewMessageCount.text = "999+";
			}
			else
			{
				this.m_NewMessageCount.text = count.ToString();
			}
			this.m_ChatWindow.ModifyRectSizeByTextLength(this.m_NewMessageCountObj, this.m_NewMessageCount);
		}
		else
		{
			this.m_NewMessageCountObj.SetActive(false);
			// Zero or a negative count hides the badge but still writes the number, so a later
			// UpdatePrivateChat can parse it.
			this.m_NewMessageCount.text = count.ToString();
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

	private void PrivateChater(GameObject obj)
	{
		this.m_ChatWindow.m_PrivateChatGroup.EnterPrivateChatRoom_ByList(this.m_strName);
	}

	private void ChatDeleteCBX(object obj)
	{
		MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
		// The confirmation text comes from the string table with the partner name inserted, and
		// ChatDelete is passed as the callback for the yes/no box.
		string msg = string.Format(StringTable_AMFConfig.instance.GetString(30157), this.m_strName);
		ui.ShowChatWindow(msg, MessageBoxType.BOX_YES_NO, null, new MessageBoxUI.VoidDelegate(this.ChatDelete), null, null, false);
	}

	private void ChatDelete(object obj)
	{
		// Removes the chat from the window's list, shows a done message, then deletes this
		// speaker's stored messages from SQLite.
		this.m_ChatWindow.m_PrivateChatGroup.Chat_Delete(this.m_strName);
		MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
		string msg = string.Format(StringTable_AMFConfig.instance.GetString(30158), this.m_strName);
		ui.ShowChatWindow(msg, MessageBoxType.BOX_OK, null, null, null, null, false);
		SQLiteManager.Instance.DeleteChatBySpeaker(this.m_strName);
	}

	public void SetPushPin(bool value)
	{
		this.m_isPushPin = value;
		this.m_PushpinGroup.SetActive(this.m_isPushPin);
		// Puts the row back at x = 0 while keeping its y and z.
		base.transform.localPosition = new Vector3(0f, base.transform.localPosition.y, base.transform.localPosition.z);
		// The two images are always opposite: the pin image is enabled while unpinned and the
		// no-pin image while pinned.
		this.m_PushPin_Img.enabled = !this.m_isPushPin;
		this.m_NoPushPin_Img.enabled = this.m_isPushPin;
	}

	private static string SqlEscape(string value)
	{
		// Doubles each single quote so the value stays inside its quoted SQL literal, for example
		// a'b becomes a''b; null passes through unchanged.
		return value == null ? null : value.Replace("'", "''");
	}

	private void OnPushPin(object obj)
	{
		this.m_isPushPin = !this.m_isPushPin;
		this.m_PushpinGroup.SetActive(this.m_isPushPin);
		base.transform.localPosition = new Vector3(0f, base.transform.localPosition.y, base.transform.localPosition.z);
		this.m_PushPin_Img.enabled = !this.m_isPushPin;
		this.m_NoPushPin_Img.enabled = this.m_isPushPin;
		string userId = SqlEscape(User.instance.userData.NickName);
		string pushPinId = SqlEscape(this.m_strName);
		// Looks up existing rows for this user, the "PrivateChat" type and this partner before
		// choosing what to write.
		string query = string.Format("SELECT * FROM PushPinInfo WHERE UserID='{0}' AND PushPinType='{1}' AND PushPinID='{2}' ORDER BY PushPinTime ASC;", userId, "PrivateChat", pushPinId);
		List<PushPinInfo> list = SQLiteDynamic<PushPinInfo>.TExecuteQuery(query);
		// Unpinning deletes existing rows, and pinning either updates the time of an existing row
		// or inserts a new one. When unpinning finds no row, the query stays the SELECT, so the
		// second call only re-reads.
		if (!this.m_isPushPin)
		{
			if (list.Count > 0)
			{
				query = string.Format("DELETE FROM PushPinInfo WHERE UserID='{0}' AND PushPinID='{1}';", userId, pushPinId);
			}
		}
		else if (list.Count > 0)
		{
			// The pin time is DateTime.Now.Ticks, so a later pin gets a larger value and sorts
			// after earlier ones under the ascending ORDER BY.
			query = string.Format("UPDATE PushPinInfo SET PushPinTime='{0}' WHERE UserID='{1}' AND PushPinID='{2}';", DateTime.Now.Ticks, userId, pushPinId);
		}
		else
		{
			query = string.Format("INSERT INTO PushPinInfo (UserID, PushPinType, PushPinID, PushPinTime) VALUES ('{0}','{1}','{2}','{3}');", new object[]
			{
				userId,
				"PrivateChat",
				pushPinId,
				DateTime.Now.Ticks
			});
		}
		// Runs the chosen statement and logs each returned row with its index.
		List<PushPinInfo> list2 = SQLiteDynamic<PushPinInfo>.TExecuteQuery(query);
		for (int i = 0; i < list2.Count; i++)
		{
			Debuger.Log(string.Concat(new object[]
			{
				i,
				". UserID : ",
				list2[i].UserID,
				"\tPushPinType : ",
				list2[i].PushPinType,
				"\tPushPinID : ",
				list2[i].PushPinID,
				"\tPusPinTime : ",
				list2[i].PushPinTime
			}));
		}
		// Rebuilds the private chat list so it reflects the new pin state.
		this.m_ChatWindow.m_PrivateChatGroup.ShowAllChatList();
	}

	#region Slider Action

	public void OnPointerDown(PointerEventData eventData)
	{
		object msg = eventData;
		// Forwards the press as SlideStart to any receiver on this object or its children; the
		// release is forwarded the same way as SlideEnd.
		base.BroadcastMessage("SlideStart", msg, SendMessageOptions.DontRequireReceiver);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		object msg = eventData;
		base.BroadcastMessage("SlideEnd", msg, SendMessageOptions.DontRequireReceiver);
	}
	#endregion
}
