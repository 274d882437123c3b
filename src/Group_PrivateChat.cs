using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chat tab of the chat window: the list of the player's private and group chats (unread and
/// pinned ones first, with a search by name), and the private chat room with one other player,
/// with its paged history and read marks. It keeps every private conversation, and on its first
/// update it reads the chats kept on the device (SQLiteManager) back into the private, group and
/// customer-service conversations. The chat tab's badge counts the unread lines and the pending
/// group invitations.
/// </summary>
public class Group_PrivateChat
{
    /// <summary>
    /// The conversation that the service's lines are kept under on the device.
    /// </summary>
    private const string ServiceChatID = "CustomerService";

    /// <summary>
    /// The lines of the conversation open in the room, which its rows read their read marks from.
    /// </summary>
    public static List<PrivateChatData> current_privatechatdata = new List<PrivateChatData>();

    private GameObject m_ChatWindowObj;
    private ChatWindow m_ChatWindow;

    public GameObject m_PrivateChatList;
    public GameObject m_PrivateChatRoom;
    public Infinity chatlist_inf;
    /// <summary>
    /// The names of the chat list's rows (players and groups), in row order.
    /// </summary>
    public List<string> Allchatlist = new List<string>();
    /// <summary>
    /// The same while the list shows a search.
    /// </summary>
    public List<string> SearchChatList = new List<string>();

    public List<PrivateChatPlayer> m_PrivateChatPlayerList = new List<PrivateChatPlayer>();
    /// <summary>
    /// The other player of the room.
    /// </summary>
    public string m_strPlayerName = string.Empty;

    private GameObject m_GroupsListBtn;
    private InputField m_SearchChat;
    private GameObject m_ReturnBtn;
    private Text m_PlayerName;
    private Scrollbar m_scrollbar;
    private ScrollRectCopy m_scrollcopy;
    private RectTransform m_PrivateChatPrefab;

    /// <summary>
    /// The index of the newest line above the drawn page; LoadOld draws down from it.
    /// </summary>
    private int nextindex;
    private bool isNoOldChat;
    private bool m_isChatLogLoaded;

    public Group_PrivateChat(GameObject chatWindow)
    {
        m_ChatWindowObj = chatWindow;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        init();
    }

    private void init()
    {
        string path = "GroupMask/Group/";
        m_PrivateChatList = m_ChatWindowObj.transform.Find(path + "Group_PrivateChatList").gameObject;
        m_GroupsListBtn = m_PrivateChatList.transform.Find("GroupsListBtn").gameObject;
        m_SearchChat = m_PrivateChatList.transform.Find("SearchChat").GetComponent<InputField>();
        chatlist_inf = m_PrivateChatList.transform.Find("Container/Layout").GetComponent<Infinity>();

        m_PrivateChatRoom = m_ChatWindowObj.transform.Find(path + "Group_PrivateChatRoom").gameObject;
        m_ReturnBtn = m_PrivateChatRoom.transform.Find("Back").gameObject;
        m_PlayerName = m_PrivateChatRoom.transform.Find("PlayerName").GetComponent<Text>();
        m_scrollbar = m_PrivateChatRoom.transform.Find("PrivateChatRoomUI/ChatContainer/Scrollbar").GetComponent<Scrollbar>();
        m_scrollcopy = m_PrivateChatRoom.transform.Find("PrivateChatRoomUI/ChatContainer/ChatRoomLayout").GetComponent<ScrollRectCopy>();

        m_PrivateChatPrefab = (ResourceCenter.instance.getResource("FramePrivateChat", ".prefab", "Prefabs/ChatRoom/") as GameObject).GetComponent<RectTransform>();

        EventTriggerListener.Get(m_GroupsListBtn).onClick += m_ChatWindow.OpenGroupsListPage;
        ButtonEffectSoundListener.SetButtonSound(m_GroupsListBtn, EffectSound.UI_Page, EffectSound.None);
        EventTriggerListener.Get(m_ReturnBtn).onClick += m_ChatWindow.ChatRoomClick;
        ButtonEffectSoundListener.SetButtonSound(m_ReturnBtn, EffectSound.UI_Page, EffectSound.None);
        m_SearchChat.onValueChange.AddListener(SearchChat);
    }

    public void show()
    {
        m_PrivateChatRoom.SetActive(false);
        m_PrivateChatList.SetActive(true);
        ShowAllChatList();
        UpdateNewChatCount();
    }

    /// <summary>
    /// Clearing the search text rebuilds the whole list through the search listener.
    /// </summary>
    public void hide()
    {
        m_PrivateChatList.SetActive(false);
        m_PrivateChatRoom.SetActive(false);
        m_SearchChat.text = string.Empty;
    }

    public bool isActive()
    {
        return m_PrivateChatList.activeSelf;
    }

    public void Update()
    {
        if (!m_isChatLogLoaded)
        {
            LoadChatLog();
        }
    }

    #region Chat list

    /// <summary>
    /// Rebuilds the chat list: the private chats, newest first, then the group chats; chats with
    /// unread lines go to the top, and pinned chats above them, the last pinned first.
    /// </summary>
    public void ShowAllChatList()
    {
        chatlist_inf.Clear();
        Allchatlist.Clear();
        SearchChatList.Clear();

        List<PushPinInfo> pushPins = SQLiteDynamic<PushPinInfo>.Select(new PushPinInfo { UserID = User.instance.userData.NickName });
        pushPins.Sort((a, b) => a.PushPinTime.CompareTo(b.PushPinTime));

        foreach (PrivateChatPlayer player in SortedPlayers())
        {
            bool isPushPin = pushPins.Exists(pin => pin.PushPinID == player.Sender_Name);
            AddChatRow(player, isPushPin, Allchatlist);
        }
        m_ChatWindow.m_GroupsGroup.ShowAllGroupsChatList();

        foreach (PushPinInfo pin in pushPins)
        {
            int index = Allchatlist.IndexOf(pin.PushPinID);
            if (index > 0)
            {
                chatlist_inf.SetAsFirst(chatlist_inf.list[index]);
                Allchatlist.RemoveAt(index);
                Allchatlist.Insert(0, pin.PushPinID);
            }
        }
    }

    /// <summary>
    /// The chats whose name contains the search text, unread first.
    /// </summary>
    private void ShowSearch(string value)
    {
        chatlist_inf.Clear();
        SearchChatList.Clear();
        foreach (PrivateChatPlayer player in SortedPlayers())
        {
            if (player.Sender_Name.Contains(value))
            {
                AddChatRow(player, false, SearchChatList);
            }
        }
        m_ChatWindow.m_GroupsGroup.showsearch(value);
    }

    private void SearchChat(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            ShowAllChatList();
        }
        else
        {
            ShowSearch(value);
        }
    }

    /// <summary>
    /// Shows a new line in the list: the list is built again, keeping the search.
    /// </summary>
    public void AddChatToList(string senderName, string word, string facephoto)
    {
        SearchChat(m_SearchChat.text);
    }

    private List<PrivateChatPlayer> SortedPlayers()
    {
        List<PrivateChatPlayer> players = m_PrivateChatPlayerList.FindAll(player => player.LastMessage() != null);
        players.Sort((a, b) => b.LastMessage().Send_Time.CompareTo(a.LastMessage().Send_Time));
        return players;
    }

    private void AddChatRow(PrivateChatPlayer player, bool isPushPin, List<string> names)
    {
        PrivateChatPlayer element = player;
        Infinity.CloneData set = chatlist_inf.Add(m_PrivateChatPrefab, (rect) =>
        {
            PrivateChatData last = element.LastMessage();
            FramePrivateChat frame = rect.GetComponent<FramePrivateChat>();
            frame.InitPrivateChat(element.Sender_Name, last.Send_Word, last.Send_Time, element.Sender_Facephoto);
            frame.SetNewMessageCount(element.NewMessageCount);
            frame.SetPushPin(isPushPin);
            rect.localScale = Vector3.one;
            rect.gameObject.SetActive(true);
        }, false, false);
        names.Add(element.Sender_Name);

        if (element.NewMessageCount != 0)
        {
            chatlist_inf.SetAsFirst(set);
            names.Remove(element.Sender_Name);
            names.Insert(0, element.Sender_Name);
        }
    }

    /// <summary>
    /// Forgets the conversation with this player.
    /// </summary>
    public void Chat_Delete(string playerName)
    {
        m_PrivateChatPlayerList.RemoveAll(player => player.Sender_Name == playerName);
        SearchChat(m_SearchChat.text);
        UpdateNewChatCount();
    }

    /// <summary>
    /// Slides every swiped row of the list back.
    /// </summary>
    public void InitChatListPos()
    {
        for (int i = 0; i < chatlist_inf.scrollRect.content.childCount; i++)
        {
            foreach (SlideDetecter2 slide in chatlist_inf.scrollRect.content.GetChild(i).GetComponents<SlideDetecter2>())
            {
                slide.InitPos();
            }
        }
    }

    public void InitPlayerListPos()
    {
        for (int i = 0; i < chatlist_inf.scrollRect.content.childCount; i++)
        {
            foreach (SlideDetecter slide in chatlist_inf.scrollRect.content.GetChild(i).GetComponents<SlideDetecter>())
            {
                slide.InitPos();
            }
        }
    }

    /// <summary>
    /// Shows on the chat tab the unread lines of every private and group chat plus the pending
    /// group invitations. The group open in the room counts as read while the window is open.
    /// </summary>
    public void UpdateNewChatCount()
    {
        int count = 0;
        foreach (PrivateChatPlayer player in m_PrivateChatPlayerList)
        {
            count += player.NewMessageCount;
        }
        Group_Groups groups = m_ChatWindow.m_GroupsGroup;
        if (groups != null)
        {
            foreach (GroupsChatPlayer group in groups.m_GroupsChatPlayerList)
            {
                if (ChatWindow.isOpen && groups.m_GroupsChatRoom.activeSelf && group.m_GroupsID == User.instance.chatRoomData.Groups_id_now)
                {
                    group.m_NewMessageCount = 0;
                }
                count += group.m_NewMessageCount;
            }
        }
        count += User.instance.chatRoomData.m_WaitGroupList.Count;

        m_ChatWindow.m_ChatRemind.SetActive(count > 0);
        m_ChatWindow.m_ChatRemindCount.text = count > 999 ? "999+" : count.ToString();
        m_ChatWindow.ModifyRectSizeByTextLength(m_ChatWindow.m_ChatRemind, m_ChatWindow.m_ChatRemindCount);
        m_ChatWindow.UpdateAllChatRemind();
    }

    #endregion

    #region Private chat room

    /// <summary>
    /// Opens the chat tab's room with this player, from the player's information.
    /// </summary>
    public void PrivareTargetStart(string targetName)
    {
        if (User.instance.chatRoomData.friendList != null && User.instance.chatRoomData.CheckIsFriend(targetName))
        {
            User.instance.chatRoomData.Now_Private_FacePhoto = User.instance.chatRoomData.GetFriendFacePhoto(targetName);
        }
        m_ChatWindow.ChatRoomTitleFocus(ChatTagType.CHAT);
        EnterPrivateChatRoom_ByList(targetName);
    }

    /// <summary>
    /// Opens the room with this player and tells the server that the player reads it, which sends
    /// the lines kept while the player was away and marks the other side's lines read.
    /// </summary>
    public void EnterPrivateChatRoom_ByList(string playerName)
    {
        m_ChatWindow.RefreshRoomScreen();
        m_strPlayerName = playerName;
        m_PlayerName.text = User.NickNameFormat(playerName, "#83e0f1", 24);
        m_PrivateChatRoom.SetActive(true);

        bool isBlack = User.instance.chatRoomData.ignoreList != null && User.instance.chatRoomData.CheckInBlackList(playerName);
        m_ChatWindow.m_Private_ChatRoom.PrivateChatEnabled(isBlack);
        showAllPrivateChat_Message(false, true);
        // The value is moved off 0 first so that setting 0 is a change and scrolls to the newest line.
        m_scrollbar.value = 0.1f;
        m_scrollbar.value = 0;

        m_ChatWindow.m_OpenChatListener = playerName;
        MessageHandler.instance.send(MessageTypeID.C_CHANNEL_OPEN_STATUS, new ChannelStatusMessage(0, playerName, true), null, false, ModuleIDType.CHAT_ONLY);
        UpdateNewChatCount();
    }

    /// <summary>
    /// Fills the room with the conversation of m_strPlayerName: with isLoadOldChat and no new line
    /// it draws the last page again, with isNewMessage alone it appends the newest line. The lines
    /// count as read while the room shows them.
    /// </summary>
    public void showAllPrivateChat_Message(bool isNewMessage, bool isLoadOldChat)
    {
        PrivateChatPlayer player = GetPlayer(m_strPlayerName);
        current_privatechatdata = player != null ? player.Sender_Message_All : new List<PrivateChatData>();
        ChatRoomUI room = m_ChatWindow.m_Private_ChatRoom;

        if (!isNewMessage && isLoadOldChat)
        {
            room.ClearTotalScreenChat();
            if (player != null)
            {
                int count = player.Sender_Message_All.Count;
                if (count > ChatWindow.showchatmax)
                {
                    // Only the newest showchatmax lines are drawn; nextindex is the one just above.
                    nextindex = count - ChatWindow.showchatmax - 1;
                    for (int i = count - ChatWindow.showchatmax; i < count; i++)
                    {
                        room.Auto_SendChatMsg(player, i, true, false);
                    }
                    isNoOldChat = false;
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        room.Auto_SendChatMsg(player, i, true, false);
                    }
                    isNoOldChat = true;
                }
                player.NewMessageCount = 0;
            }
        }

        if (isNewMessage && !isLoadOldChat && player != null && player.Sender_Message_All.Count > 0)
        {
            room.Auto_SendChatMsg(player, player.Sender_Message_All.Count - 1, false, false);
            if (ChatWindow.isOpen)
            {
                player.NewMessageCount = 0;
            }
        }
    }

    /// <summary>
    /// The other player has read the player's lines up to readTime.
    /// </summary>
    public void UpdateChatRead(long readTime)
    {
        foreach (PrivateChatData data in current_privatechatdata)
        {
            if (data.Send_Type == chatType.Client && data.Send_Time <= readTime)
            {
                data.isRead = true;
            }
        }
    }

    /// <summary>
    /// Loads older lines whenever the room is scrolled to its top, until none are left.
    /// </summary>
    public void AddListenertoScrollBar()
    {
        m_scrollbar.onValueChanged.AddListener(Barcheck);
    }

    private void Barcheck(float value)
    {
        if (isNoOldChat)
        {
            m_scrollbar.onValueChanged.RemoveListener(Barcheck);
            return;
        }
        if (m_PrivateChatRoom.activeSelf && value == 1)
        {
            m_scrollcopy.StopMovement();
            LoadOld();
        }
    }

    /// <summary>
    /// Draws the next eachload older lines above the room's lines, or all that are left and the
    /// date of the first.
    /// </summary>
    private void LoadOld()
    {
        PrivateChatPlayer player = GetPlayer(m_strPlayerName);
        if (player == null)
        {
            return;
        }
        ChatRoomUI room = m_ChatWindow.m_Private_ChatRoom;
        room.inf.ClearUnactive();
        room.inf.topbuilding = true;
        if (nextindex < ChatWindow.eachload)
        {
            for (int i = nextindex; i > -1; i--)
            {
                room.Auto_SendChatMsg(player, i, true, true);
            }
            room.AddFirstTime();
            isNoOldChat = true;
            nextindex = 0;
        }
        else
        {
            for (int i = nextindex; i > nextindex - ChatWindow.eachload; i--)
            {
                room.Auto_SendChatMsg(player, i, true, true);
            }
            isNoOldChat = false;
            nextindex -= ChatWindow.eachload;
        }
        room.inf.topbuilding = false;
    }

    #endregion

    #region Conversations

    private PrivateChatPlayer GetPlayer(string playerName)
    {
        return m_PrivateChatPlayerList.Find(player => player.Sender_Name == playerName);
    }

    private PrivateChatPlayer GetOrAddPlayer(string playerName, string facephoto)
    {
        PrivateChatPlayer player = GetPlayer(playerName);
        if (player == null)
        {
            player = new PrivateChatPlayer();
            player.Sender_Name = playerName;
            m_PrivateChatPlayerList.Add(player);
        }
        if (string.IsNullOrEmpty(player.Sender_Facephoto) && !string.IsNullOrEmpty(facephoto))
        {
            player.Sender_Facephoto = facephoto;
        }
        return player;
    }

    /// <summary>
    /// Reads the chats kept on the device into the conversations, oldest first: the service's
    /// lines, a group's lines (kept under the group's id) and the private lines (kept under the
    /// other player's name). Unread group lines count as new.
    /// </summary>
    private void LoadChatLog()
    {
        m_isChatLogLoaded = true;
        string nickName = User.instance.userData.NickName;
        foreach (ChatLogSchema log in SQLiteManager.Instance.GetChatData())
        {
            string id = log.GetID();
            string speaker = log.GetSpeaker();
            bool isMine = speaker == nickName;
            long time;
            long.TryParse(log.GetTime(), out time);
            int groupID;

            if (id == ServiceChatID)
            {
                m_ChatWindow.m_OnlineServiceGroup.customer.AddSender_Message(isMine ? chatType.Client : chatType.Server, log.GetContent(), time, false, log.IsRead(), isMine ? string.Empty : speaker);
            }
            else if (int.TryParse(id, out groupID))
            {
                ChatMessage cm = new ChatMessage(groupID);
                cm.name = speaker;
                cm.words = log.GetContent();
                cm.facephoto = log.GetFace();
                cm.nowTime = time;
                ChannelInfo info = User.instance.chatRoomData.GetGroupInfo(groupID);
                if (info != null)
                {
                    cm.listeners = info.name;
                    cm.password = info.password;
                    cm.groupCreateTime = info.createTime;
                }
                m_ChatWindow.m_GroupsGroup.AddMessageToGroups(cm, isMine ? chatType.Client : chatType.Player, time, !log.IsRead());
            }
            else
            {
                PrivateChatPlayer player = GetOrAddPlayer(id, isMine ? string.Empty : log.GetFace());
                player.AddSender_Message(isMine ? chatType.Client : chatType.ServerChat_PrivateChat, log.GetContent(), time, false, log.IsRead(), string.Empty);
            }
        }
        UpdateNewChatCount();
    }

    /// <summary>
    /// A group chat read from the device before the group list came takes the group's create time
    /// from it, so that the group's new lines join it.
    /// </summary>
    private void UpdateGroupCreateTime()
    {
        foreach (GroupsChatPlayer group in m_ChatWindow.m_GroupsGroup.m_GroupsChatPlayerList)
        {
            if (group.m_createTime == 0)
            {
                ChannelInfo info = User.instance.chatRoomData.GetPlayerGroupChannelInfo(group.m_GroupsID);
                if (info != null)
                {
                    group.m_createTime = info.createTime;
                }
            }
        }
    }

    /// <summary>
    /// The private lines that the server kept while the player was away (channel 0), stored on the
    /// device and added to their conversations; and the create times of group chats once the
    /// group list comes.
    /// </summary>
    public void MessageQueueHandle(GameEventArgs gea)
    {
        switch ((MessageTypeID)gea.messageId)
        {
            case MessageTypeID.S_GET_PLAYER_GROUP_LIST:
            case MessageTypeID.S_GET_PLAYER_GROUP_LIST_ONLY:
                UpdateGroupCreateTime();
                break;

            case MessageTypeID.S_GET_OFFLINE_MESSAGE_LIST:
                {
                    ChatMessageResponse response = gea.data as ChatMessageResponse;
                    if (response.chatMessageList.Count == 0 || response.chatMessageList[0].channel != 0)
                    {
                        break;
                    }
                    string nickName = User.instance.userData.NickName;
                    bool isRoomChanged = false;
                    foreach (ChatMessage cm in response.chatMessageList)
                    {
                        bool isMine = cm.name == nickName;
                        string partner = isMine ? cm.listeners : cm.name;
                        bool isReading = m_PrivateChatRoom.activeSelf && partner == m_strPlayerName;
                        PrivateChatPlayer player = GetOrAddPlayer(partner, isMine ? string.Empty : cm.facephoto);
                        player.AddSender_Message(isMine ? chatType.Client : chatType.ServerChat_PrivateChat, cm.words, cm.nowTime != 0 ? cm.nowTime : User.instance.GameTime, !isReading, false, string.Empty);
                        SQLiteManager.Instance.SaveChatData(cm, false);
                        isRoomChanged |= isReading;
                    }
                    if (isRoomChanged)
                    {
                        showAllPrivateChat_Message(false, true);
                    }
                    if (m_PrivateChatList.activeSelf)
                    {
                        SearchChat(m_SearchChat.text);
                    }
                    UpdateNewChatCount();
                }
                break;
        }
    }

    #endregion
}
