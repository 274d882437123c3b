using System.Collections.Generic;
using Http;
using Led;
using LitJson;
using UnityEngine;
using UnityEngine.UI;


public class Group_OnlineService
{
    #region 宣告
    public GameObject m_gChatWindow;
    private ChatWindow m_ChatWindow;
    public GameObject m_gGroup_OnlineService;
    public PrivateChatPlayer customer = new PrivateChatPlayer();
    GameObject centertext;

    Scrollbar m_scrollbar;

    bool m_isServicing;
    ScrollRectCopy m_scrollcopy;

    GameObject m_titleRemindobj;
    Text m_titleRemindcount;

    uint newmessagecount;
    List<ChatMessage> offlinelist = new List<ChatMessage>();
    List<PrivateChatData> Messagelist = new List<PrivateChatData>();
    int nextindex;
    bool isNoOldChat;
    #endregion

    public Group_OnlineService(GameObject main_chatWindow_go)
    {
        this.m_gChatWindow = main_chatWindow_go;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        init_Setting();
    }

    public bool isServicing
    {
        get
        {
            return m_isServicing;
        }

        set
        {
            m_isServicing = value;
        }
    }

    private void init_Setting()
    {
        string tmp_String = "GroupMask/Group/";
        this.m_gGroup_OnlineService = this.m_gChatWindow.transform.Find(tmp_String + "Group_OnlineService").gameObject;

        this.centertext = this.m_gChatWindow.transform.Find(tmp_String + "Group_OnlineService/Group_Center/Text").gameObject;

        m_scrollbar = m_gChatWindow.transform.Find(tmp_String + "Group_OnlineService/ChatRoomUI/ChatContainer/Scrollbar").gameObject.GetComponent<Scrollbar>();

        this.m_scrollcopy = this.m_gChatWindow.transform.Find(tmp_String + "Group_OnlineService/ChatRoomUI/ChatContainer/ChatRoomLayout").gameObject.GetComponent<ScrollRectCopy>();

        this.m_titleRemindobj = m_ChatWindow.m_CustomRemind;
        this.m_titleRemindcount = m_ChatWindow.m_CustomRemindCount;
        // Requests offline messages once at construction. The reply comes back through
        // MessageQueueHandle, which fills offlinelist and sets the badge.
        MessageHandler.instance.send(MessageTypeID.C_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE, null, null, false, ModuleIDType.CHAT_ONLY, TimeoutState.TIMEOUT_NONE, 0);
    }

    public void show()
    {
        this.m_gGroup_OnlineService.SetActive(true);
    }

    public void hide()
    {
        this.m_gGroup_OnlineService.SetActive(false);
    }

    public void SetServiceName(string sname)
    {
        this.centertext.GetComponent<Text>().text = User.NickNameFormat(sname, "#83e0f1", 18);
    }

    public void UpdateNewChatCount()
    {
        m_titleRemindobj.SetActive(false);
        if (customer.NewMessageCount > 0)
        {
            m_titleRemindobj.SetActive(true);
            // Counts above 999 are capped in the badge text.
            if (customer.NewMessageCount > 999)
            {
                m_titleRemindcount.text = "999+";
            }
            else
            {
                m_titleRemindcount.text = customer.NewMessageCount.ToString();
            }
        }
        //無新訊息
    }

    public void ClearRedCount()
    {
        // Runs only while the badge is visible, so a repeated call does not send another
        // channel-open status to the server.
        if (customer.NewMessageCount > 0 && m_titleRemindobj.activeSelf)
        {
            m_titleRemindobj.SetActive(false);
            customer.NewMessageCount = 0;
            m_titleRemindcount.text = "0";
            MessageHandler.instance.send(MessageTypeID.C_CHANNEL_OPEN_STATUS, new ChannelStatusMessage(0, "CUSTOMER_SERVICE", true), null, false, ModuleIDType.CHAT_ONLY, TimeoutState.TIMEOUT_NONE, 0);
            m_ChatWindow.UpdateAllChatRemind();
        }
    }

    public void ShowServiceChat(bool isNewMessage, bool isLoadOldChat)
    {
        // A full redraw: the offline messages are merged into the history first, so they are
        // counted in the paging, and only the newest showchatmax entries are drawn.
        if (isNewMessage == false && isLoadOldChat == true)
        {
            // The screen is cleared only when there is something to draw, so an empty history
            // leaves the current content in place.
            if (offlinelist.Count > 0 || customer.Sender_Message_All.Count > 0)
            {
                m_ChatWindow.m_CustomerService_ChatRoom.ClearTotalScreenChat();
            }
            if (offlinelist.Count > 0)
                AddOfflineMessage(offlinelist);
            if (customer.Sender_Message_All.Count > ChatWindow.showchatmax)
            {
                // nextindex points at the newest message not yet drawn, one below the first shown
                // one. Example: 50 messages and showchatmax 20 draw indexes 30..49 and leave
                // nextindex at 29.
                nextindex = customer.Sender_Message_All.Count - ChatWindow.showchatmax - 1;
                for (int i = customer.Sender_Message_All.Count - ChatWindow.showchatmax; i < customer.Sender_Message_All.Count; i++)
                {
                    m_ChatWindow.m_CustomerService_ChatRoom.Auto_SendChatMsg(customer, i, true, false);
                }
                isNoOldChat = false;
            }
            else
            {
                for (int i = 0; i < customer.Sender_Message_All.Count; i++)
                {
                    m_ChatWindow.m_CustomerService_ChatRoom.Auto_SendChatMsg(customer, i, true, false);
                }
                isNoOldChat = true;
            }
            ClearRedCount();
        } 

        // Appends only the last message. The unread count is zeroed only while the chat window is
        // open.
        if (isNewMessage == true && isLoadOldChat == false)
        {
            Messagelist = customer.Sender_Message_All;
            int i = customer.Sender_Message_All.Count - 1;
            m_ChatWindow.m_CustomerService_ChatRoom.Auto_SendChatMsg(customer, i, false, false);
            if (ChatWindow.isOpen)
            {
                customer.NewMessageCount = 0;
            }
        }
    }

    void Barcheck(float value)
    {
        // Once no history is left, the listener removes itself, so scrolling no longer triggers
        // loads. AddListenertoScrollBar has to be called again after a later reload.
        if (isNoOldChat)
        {
            m_scrollbar.onValueChanged.RemoveListener(Barcheck);
            return;
        }
        // A value of 1 is the top of the scrollbar. Reaching it stops the scroll momentum first so
        // the view does not keep moving while older lines are added.
        if (m_gGroup_OnlineService.activeSelf && !isNoOldChat && value == 1)
        {
            m_scrollcopy.StopMovement();
            LoadOld();
        }
    }

    public void AddListenertoScrollBar()
    {
        m_scrollbar.onValueChanged.AddListener(Barcheck);
    }
    public void LoadOld()
    {
        // When fewer than eachload older messages are left, this branch draws all of them down to
        // index 0 and marks the history as exhausted. With nextindex equal to eachload the else
        // branch runs instead and stops at index 1.
        if (nextindex < ChatWindow.eachload)
        {
            m_ChatWindow.m_CustomerService_ChatRoom.gameObject.GetComponentInChildren<ChatRoomUI>().inf.ClearUnactive();
            // topbuilding is set while inserting above the existing lines, so the same
            // Auto_SendChatMsg calls add older entries at the top. It has to be cleared again
            // afterwards or later new messages would also go to the top.
            m_ChatWindow.m_CustomerService_ChatRoom.gameObject.GetComponentInChildren<ChatRoomUI>().inf.topbuilding = true;
            for (int i = nextindex; i > -1; i--)
            {
                m_ChatWindow.m_CustomerService_ChatRoom.Auto_SendChatMsg(customer, i, true, true);
            }
            m_ChatWindow.m_CustomerService_ChatRoom.AddFirstTime();
            isNoOldChat = true;
            nextindex = 0;
            m_ChatWindow.m_CustomerService_ChatRoom.gameObject.GetComponentInChildren<ChatRoomUI>().inf.topbuilding = false;
        }
        else
        {
            m_ChatWindow.m_CustomerService_ChatRoom.gameObject.GetComponentInChildren<ChatRoomUI>().inf.ClearUnactive();
            m_ChatWindow.m_CustomerService_ChatRoom.gameObject.GetComponentInChildren<ChatRoomUI>().inf.topbuilding = true;
            // Draws eachload messages going backwards from nextindex toward the top. Example:
            // nextindex 29 and eachload 10 draw 29..20, then nextindex becomes 19.
            for (int i = nextindex; i > nextindex - ChatWindow.eachload; i--)
            {
                m_ChatWindow.m_CustomerService_ChatRoom.Auto_SendChatMsg(customer, i, true, true);
            }
            isNoOldChat = false;
            nextindex -= ChatWindow.eachload;
            m_ChatWindow.m_CustomerService_ChatRoom.gameObject.GetComponentInChildren<ChatRoomUI>().inf.topbuilding = false;

        }

    }

    public void AddOfflineMessage(List<ChatMessage> cmList)
    {
        // Every offline message is both appended to the in-memory history and saved to SQLite.
        // Clearing the list afterwards stops a later redraw from adding the same messages twice.
        foreach (ChatMessage cm in cmList)
        {
            PrivateChatData pcd = new PrivateChatData(chatType.Server, cm.nowTime, cm.words, false, cm.name);
            customer.Sender_Message_All.Add(pcd);
            SQLiteManager.Instance.SaveChatData(cm, false, true);
        }
        offlinelist.Clear();
    }

    public void MessageQueueHandle(GameEventArgs gea)
    {
        MessageTypeID type = (MessageTypeID)gea.messageId;
        switch (type)
        {
            case MessageTypeID.S_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE:
                CustomerSerivceOfflineMessage osm = gea.data as CustomerSerivceOfflineMessage;
                for (int i = 0; i < osm.offlineList.Count; i++)
                {
                    ChatMessage cm = new ChatMessage(osm.offlineList[i].getName(), osm.offlineList[i].getMsg(), User.instance.userData.NickName, 0);
                    cm.nowTime = osm.offlineList[i].getTime();
                    offlinelist.Add(cm);
                }
                // The unread count is set to the number of queued offline messages rather than
                // added to the current count.
                customer.NewMessageCount = offlinelist.Count;
                UpdateNewChatCount();
                break;
        }
    }
}
