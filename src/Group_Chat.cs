/*
 * Runs the group chat panel: a dropdown of public channels, two throttled queues of incoming
 * messages, and a watchdog for the player's own sent messages. Update must be called each frame
 * with the elapsed time; it drains the public queue one message per 0.1 s and the group queue up
 * to five per 0.1 s, routing each through Chat_PublicAndGroup. Channel IDs below 900 count as
 * public and go to the public chat room; higher IDs go to the group lists. Each echo of an own
 * message lowers Chat_Return_Count, and if it stays above zero for 5 s a message box appears once
 * until confirmed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Group_Chat
{

	private GameObject m_ChatWindowObj;

	private GameObject m_ChatGroupObj;




	private GameObject m_PlayerListrBtn;
	

	/// <summary>
	/// Frame-time accumulators and intervals for draining the two queues; init sets both intervals
	/// to 0.1 s.
	/// </summary>
	private float Chat_SendTime_Now;
	private float Chat_SendTime_Max;
	private float Group_SendTime_Now;
	private float Group_SendTime_Max;

	/// <summary>
	/// Watchdog timer for Chat_Return_Count; Chat_Return_MessageBox stops the box from being shown
	/// again while one is open.
	/// </summary>
	private float Chat_Return_Time_Now;
	private float Chat_Return_Time_Max;
	private bool Chat_Return_MessageBox;

	public List<ChatMessage> Chat_DelayChat_SaveList;
	public List<ChatMessage> Group_DelayChat_SaveList;
	/// <summary>
	/// Within this class the count is only lowered, floored at 0, or cleared.
	/// </summary>
	public int Chat_Return_Count;

	private GameObject m_ChannelList;
	private GameObject m_NowChannelBtn;
	private ComboBoxManager m_ChannelComboBoxPanel;
	private Text m_NowPublicChannelTxt;
	/// <summary>
	/// Public channels keyed by name, which is how the dropdown reports a selection.
	/// </summary>
	private Dictionary<string, ChannelInfo> m_PublicChannelDic = new Dictionary<string, ChannelInfo>();
	
	private ChatWindow m_ChatWindow;
	
	
	public Group_Chat(GameObject chatWindow)
	{
		m_ChatWindowObj = chatWindow;

		m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
		init();
    }

	private void init()
	{
        string prefix1 = "GroupMask/Group/";
        m_ChatGroupObj = m_ChatWindowObj.transform.Find(prefix1 + "Group_Chat").gameObject;
        m_PlayerListrBtn = m_ChatGroupObj.transform.Find("MemberListBtn").gameObject;
        
		m_ChannelList = m_ChatGroupObj.transform.Find("ChatRoomUI/ChannelList").gameObject;
		m_NowChannelBtn = m_ChatGroupObj.transform.Find("NowChannel").gameObject;
        m_NowPublicChannelTxt = m_NowChannelBtn.transform.Find("Text").GetComponent<Text>();
		m_ChannelComboBoxPanel = m_ChannelList.transform.Find("Panel").GetComponent<ComboBoxManager>();

		EventTriggerListener.Get(m_NowChannelBtn).onClick += ClickNowChannel;
        ButtonEffectSoundListener.SetButtonSound(m_NowChannelBtn, EffectSound.UI_Pick, EffectSound.None);


        EventTriggerListener.Get(m_PlayerListrBtn).onClick += OpenPlayerList;
        ButtonEffectSoundListener.SetButtonSound(m_PlayerListrBtn, EffectSound.UI_Page, EffectSound.None);

		Chat_SendTime_Now = Group_SendTime_Now = 0;
		Chat_SendTime_Max = Group_SendTime_Max = 0.1f;

		Chat_DelayChat_SaveList = new List<ChatMessage>();
        Group_DelayChat_SaveList = new List<ChatMessage>();
        
		Chat_Return_Count = 0;
		Chat_Return_Time_Now = 0;
		Chat_Return_Time_Max = 5;
		Chat_Return_MessageBox = false;


        InitPublicChannelComboBox();
    }

    
    #region Channel
    public void InitPublicChannelComboBox()
    {
        // Rebuilt from scratch on each call; Dictionary.Add throws if two public channels share a
        // name.
        m_PublicChannelDic.Clear();

        List<object> lists = new List<object>();

        //頻道內容(名子 跟ID )
        foreach (var channel in User.instance.chatRoomData.m_ChannelList)
        {
            if (channel.channelID < 900)
            {
                m_PublicChannelDic.Add(channel.name, channel);
                lists.Add(channel);
            }
        }

        if (m_PublicChannelDic.Count > 0)
        {
            //------調頻道欄大小
            RectTransform ListRectTransform = m_ChannelList.GetComponent<RectTransform>();
            float now_width = ListRectTransform.sizeDelta.x;
            // Height is 20 plus 67 per row, capped at five and a half rows: 3 channels give 20 + 3
            // × 67 = 221, while 8 give 20 + 5.5 × 67 = 388.5.
            float now_height = 20 + (m_PublicChannelDic.Count > 5 ? 5.5f : m_PublicChannelDic.Count) * 67;


            ListRectTransform.sizeDelta = new Vector2(now_width, now_height);
            //------

            m_ChannelComboBoxPanel.ComboBoxSetting(lists, 20, 67, SelectChannel, ComboBoxType.CHAT_PUBLICCHANNEL);
        }
    }

    void SelectChannel(string channelName)
    {
        // Picking the channel already shown on the button only closes the list, so ChangeChannel
        // is not sent again.
        if (channelName == m_NowPublicChannelTxt.text)
        {
            CloseChannelList();
            return;
        }

        // Unknown names are ignored, but the list still closes.
        if (m_PublicChannelDic.ContainsKey(channelName))
        {
            m_ChatWindow.ChangeChannel(m_PublicChannelDic[channelName].channelID, string.Empty);
        }

        m_ChannelList.gameObject.SetActive(false);
    }

    void ClickNowChannel(GameObject obj)
    {
        //如果有頻道才可以打開列表
        if (m_ChannelList.gameObject.activeSelf)
        {
            m_ChannelList.gameObject.SetActive(false);
	}
	else
	{
        // With no public channels the list stays closed.
        if (m_PublicChannelDic.Count > 0)
        {
            m_ChannelList.gameObject.SetActive(true);
        }
	}  
    }

    public void CloseChannelList()
    {
        m_ChannelList.gameObject.SetActive(false);
    }
    
    void OpenPlayerList(GameObject obj)
    {
        m_ChatWindow.RefreshRoomScreen();
        m_ChatWindow.m_PlayerListGroup.show();
    }

    public void UpdateChannelOption(int channelID)
    {
        ChannelInfo channel = User.instance.chatRoomData.GetChannel(channelID);
        if (channel != null)
        {
            // The option found by channel name gets the name followed by length in parentheses,
            // e.g. "name (12)".
            m_ChannelComboBoxPanel.UpdateOptions(channel.name, channel.name + " (" + channel.length.ToString() + ")");
        }
    }

    //更換頻道
    public void UpdateNowChannel()
    {
        ChannelInfo channel = User.instance.chatRoomData.GetChannel(User.instance.chatRoomData.channel_id_now);
        if (channel != null)
        {
            // 更換頻道按鈕
            m_NowPublicChannelTxt.text = channel.name;

            //頻道列表加/移除 選中框
            List<GameObject> options = m_ChannelComboBoxPanel.GetOptionObjList();
            // Relies on option GameObjects being named after their channels; a matching option is
            // marked selected and the rest are cleared.
            foreach (GameObject obj in options)
            {
                if (obj.name == channel.name)
                {
                    obj.GetComponent<ChannelStructure>().OnSelect(true);
                }
                else
                {
                    obj.GetComponent<ChannelStructure>().OnSelect(false);
                }
            }
        }
    }

    #endregion
    

	public void show()
	{
        m_ChatGroupObj.SetActive(true);
		// Position is reset because hide moves the panel away rather than deactivating it.
		m_ChatGroupObj.transform.localPosition = Vector3.zero;
	}

	public void hide()
	{
        // Stays active while hidden, parked at 99999, 99999; the channel list is closed so it is
        // not open on return.
        m_ChatGroupObj.transform.localPosition = new Vector3(99999, 99999, 0);
        m_ChannelList.gameObject.SetActive(false);
	}

	public void Update(float dt)
	{
        // Once the box is up, timing pauses until ChatDelayEvent clears the flag, so it shows once
        // per stall.
        if(!Chat_Return_MessageBox){
            if (Chat_Return_Count > 0)
            {
                Chat_Return_Time_Now += dt;
                if (Chat_Return_Time_Now >= Chat_Return_Time_Max)
                {
                    MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
                    string ChatDelay = StringTable_AMFConfig.instance.GetString(30144);

                    msgBoxUI.ShowChatWindow(ChatDelay, MessageBoxType.BOX_OK, ChatDelayEvent, null, null, null, false);

                    Chat_Return_MessageBox = true;
                }
            }
            else
            {
                // ChatReset also zeroes the timer, so the 5 s is measured from the most recent
                // echo.
                Chat_Return_Time_Now = 0;
            }
        }	
		
		if (Chat_DelayChat_SaveList.Count > 0)
        {
            Chat_SendTime_Now += dt;
            if (Chat_SendTime_Now >= Chat_SendTime_Max)
            {
                // Leftover time is dropped, so at 60 fps (dt about 0.0167) a message goes out
                // roughly every sixth or seventh frame.
                Chat_SendTime_Now = 0;   
                Chat_PublicAndGroup(Chat_DelayChat_SaveList[0]);
                Chat_DelayChat_SaveList.RemoveAt(0);
            }
        }
        if (Group_DelayChat_SaveList.Count > 0)
        {
            Group_SendTime_Now += dt;
            if (Group_SendTime_Now >= Group_SendTime_Max)
            {
                Group_SendTime_Now = 0;
                // Up to five group messages per tick: 12 queued take three ticks, sending 5, 5 and
                // 2.
                int listCount = Group_DelayChat_SaveList.Count > 5 ? 5 : Group_DelayChat_SaveList.Count;

                for (int i = 0; i < listCount; i++)
                {
                    Chat_PublicAndGroup(Group_DelayChat_SaveList[0]);
                    Group_DelayChat_SaveList.RemoveAt(0);
                }
            }
        }
    }


	/// <summary>
	/// OK callback of the delay box: clears the count so older pending messages no longer trigger
	/// it.
	/// </summary>
	private void ChatDelayEvent(object obj){
        Chat_Return_MessageBox = false;				
        Chat_Return_Count = 0;
        Chat_Return_Time_Now = 0;
	}

	public void ChatReset(){
		Chat_Return_Time_Now = 0;	
		// Floored at 0, so extra echoes cannot drive the count negative.
		Chat_Return_Count--;

		if (Chat_Return_Count < 0) {
			Chat_Return_Count = 0;
		}
	}
	
	public void Chat_PublicAndGroup(ChatMessage cm)
	{
		// Own messages are recognised by nickname, and each one lowers the watchdog count before
		// it is shown.
		if (cm.name == User.instance.userData.NickName)
		{
			ChatReset();
		}
        
		if (cm.channel < 900)
		{			
            if (cm.name == User.instance.userData.NickName)
            {
			    // Own public messages are shown through SendChatMsg as Client, not as incoming
			    // server messages.
			    m_ChatWindow.m_PublicChannel_ChatRoom.SendChatMsg(cm.words, chatType.Client);

            }else if(cm.isAnnouncement){				
				string chat = SetChatMsgContent(cm.announcementInfo);
				string announcement_name = StringTable_AMFConfig.instance.GetString(21801);
				// Announcements are shown under a fixed sender name from the string table and a
				// fixed face.
				string announcement_face = "head_GM00";
                m_ChatWindow.m_PublicChannel_ChatRoom.GetPlayerMessageFromServer(announcement_name, chat, "Player", announcement_face);
			}else{
                m_ChatWindow.m_PublicChannel_ChatRoom.GetPlayerMessageFromServer(cm.name, cm.words, "Player", cm.facephoto);

            }
		}
		else
		{
            chatType chatType;
            if (cm.name != User.instance.userData.NickName)
            {
                chatType = chatType.Player;
            }else{
                chatType = chatType.Client;
            }

            // Every group message is stored in the group lists first; only one for Groups_id_now
            // is also drawn in the group chat room below.
            m_ChatWindow.m_GroupsGroup.AddMessageToGroups(cm, chatType);			
            //如果現在就顯示在對話 直接顯示對話訊息			
            if (m_ChatWindow.m_PrivateChatGroup.m_PrivateChatList.activeSelf)
            {
                // When the private chat list is visible it is refreshed so the new message appears
                // at once.
                m_ChatWindow.ChatRoomClick(null);
            }

            m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();

            //在背景收到訊息
            ChatRemindInBackground(cm.name);


            if (cm.channel == User.instance.chatRoomData.Groups_id_now)
            {				
                if (cm.name == User.instance.userData.NickName)
                {
                    m_ChatWindow.m_Groups_ChatRoom.SendChatMsg(cm.words, chatType.Client);
                }
                else
                {
                    m_ChatWindow.m_Groups_ChatRoom.GetPlayerMessageFromServer(cm.name, cm.words, "Player", cm.facephoto);
                }
			}
		}   
	}


    /// <summary>
    /// //在背景收到訊息
    /// </summary>
    /// <param name="chatPlayerName">收到的人</param>
    private void ChatRemindInBackground(string chatPlayerName)
    {
		if (chatPlayerName != User.instance.userData.NickName)
		{
		}
    }

	public string SetChatMsgContent(ChannelAnnouncementInfo info){
		// Plain announcements return their text as is; the others are built from a string table
		// template.
		if (!info.isUseStringTable()) {
			return info.getWords();
		}

		string wordStr = string.Empty;

		int stringId = info.getstringTableId();
		string playerName = User.NickNameDefaultFormat(info.getName(), 35);
		string gameName = StringTable_AMFConfig.instance.GetString(info.getGameId());
		string bulletin = StringTable_AMFConfig.instance.GetString(stringId);

		// A missing template yields an empty string, as does any string ID other than the two
		// cases below.
		if (string.IsNullOrEmpty(bulletin)) {
			return wordStr;
		}


		switch (stringId) {
		
		case 6010001:
		{
			//公告單國型態： Name已取得二個以上成就[Medal_name]，暢跑到Score分！
			string subMessage = StringTable_AMFConfig.instance.GetString(info.getMedalId());
			string score = info.getScore();
					
			// Template arguments in order: player name, game name, medal name, score.
			wordStr = string.Format(bulletin, playerName, gameName, subMessage, score);
			break;
		}

		case 6010005://SBulletin_BuyItem
		{
			string hallType = StringTable_AMFConfig.instance.GetString(info.getHallType());
			SSimpleItem item = info.getSimpleItem();
			ItemData itemData = ItemBoxController.Instance.GetItem(item.getItemId());
			string Name = ItemBoxController.Instance.getItemName(item);
			string Count = item.getCount().ToString();

			// For class 7 the count is appended to the name, e.g. a count of 500 gives NameX500.
			if (itemData.classId == 7) {//金幣
				Name = Name + "X" + Count;
			}

			// Template arguments in order: player name, game name, hall type, item name.
			wordStr = string.Format(bulletin, playerName, gameName, hallType, Name);
			break;
		}

		}

		return wordStr;
	}
}
