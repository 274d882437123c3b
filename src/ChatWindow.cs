/*
 * Drives the slide-out chat panel. It finds its child widgets by path, wires clicks on the tabs,
 * the switch button and the sticker preview, and shows or hides four ChatRoomUI rooms and seven
 * Group_* page helpers as the tabs change. HandleEvent puts server events into a static concurrent
 * queue, and Update takes one per frame: each event goes first to the groups, private-chat, friend
 * and online-service helpers, then to this class's own switch. Opening and closing move the panel
 * by a fixed offset with a 0.25 s tween, and m_isMoving blocks orientation changes until a timer
 * calls MoveOver. The Enter hot key is rebound on each page change so that it presses the send
 * button of the room now showing.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ChatWindow : UIBase {

    #region Members
    /// <summary>
    /// Static, so every ChatWindow instance shares it. ConcurrentQueue lets HandleEvent enqueue
    /// while MessageQueueHandle dequeues in Update without a lock.
    /// </summary>
    static ConcurrentQueue<GameEventArgs> m_MsgQ = new ConcurrentQueue<GameEventArgs>();
    /// <summary>
    /// init looks up the four rooms under GroupMask/Group/. SendSticker uses m_stickerroom to pick
    /// one of them, and RegisterHotKeyEnter picks whichever is active.
    /// </summary>
    [HideInInspector]
    public ChatRoomUI m_PublicChannel_ChatRoom;    
    [HideInInspector]
    public ChatRoomUI m_Private_ChatRoom;
    [HideInInspector]
    public ChatRoomUI m_Groups_ChatRoom;
    [HideInInspector]
    public ChatRoomUI m_CustomerService_ChatRoom;
    private GameObject m_gChatWindow;
    private GameObject m_PublicChannelTag;
    private GameObject m_PublicChannelFocus;
    private GameObject m_ChatRoomTag;
    private GameObject m_ChatRoomFocus;
    private GameObject m_FriendListTag;
    private GameObject m_FriendListFocus;
    private GameObject m_CustomerServiceTag;
    private GameObject m_CustomerServiceFocus;
    private GameObject m_Mask;
    [HideInInspector]
    public GameObject m_ChatRemind;
    [HideInInspector]
    public GameObject m_FriendRemind;
    [HideInInspector]
    public GameObject m_CustomRemind;
    [HideInInspector]
    public Text m_ChatRemindCount;
    [HideInInspector]
    public Text m_FriendRemindCount;
    [HideInInspector]
    public Text m_CustomRemindCount;
    private GameObject m_GroupMaskObj;
    private GameObject m_GroupObj;
    private GameObject m_SwitchBthGroupObj;
    private Image m_GroupMaskImg;
    private Mask m_GroupMaskMask;
    /// <summary>
    /// m_OpenPos is used two ways: OpenChatWindow and CloseChatWindow add and subtract it as an
    /// offset, while SetTurnType assigns it as an absolute position. For example, a Group at (0,0)
    /// slides to (855,0) on open and back to (0,0) on close.
    /// </summary>
    private Vector3 m_ClosePos = new Vector3(0, 0);
    private Vector3 m_OpenPos = new Vector3(855f, 0);
    /// <summary>
    /// The portrait pair works like the landscape one. m_OpenPos_Por is also the offset that Open
    /// and Close apply in portrait, so the panel shifts by -277 in x and 1000 in y, not only
    /// vertically.
    /// </summary>
    private Vector3 m_ClosePos_Por = new Vector3(-277f, 280f);
    private Vector3 m_OpenPos_Por = new Vector3(-277f, 1000f);
    private Vector3 m_ClosePos_VR = new Vector3(277f, -280f);
    private Vector3 m_OpenPos_VR = new Vector3(277f, -1000f);
    public static float y_onlyone_horizon = -278.25f;
    public static float height_onlyone_horizon = 440.5f;
    public static float y_second_horizon = -308.25f;
    public static float height_second_horizon = 372.5f;
    public static float y_third_horizon = -339.25f;
    public static float height_third_horizon = 310.5f;

    public static float y_onlyone_vertical = -278.25f;
    public static float height_onlyone_vertical = 964.5f;
    public static float y_second_vertical = -308.25f;
    public static float height_second_vertical = 902.5f;
    public static float y_third_vertical = -339.25f;
    public static float height_third_vertical = 840.5f;


    /// <summary>
    /// One-shot gate for OpenChatWindow. SwitchBtnDragOn clears it on every press, SwitchBtnDragOff
    /// sets it back unless the press dragged and ended over the button, and a refused open sets it
    /// to true again so the next click works.
    /// </summary>
    private bool m_CanOpenWindow = true;
    /// <summary>
    /// Invoked after the latest public messages have been loaded into the public room, if anything
    /// has subscribed.
    /// </summary>
    public System.Action ChangeChannelCallBack;

    /// <summary>
    /// Listener name that RefreshRoomScreen reports as closed, with channel 0, when no group
    /// channel is open. It is emptied after that report.
    /// </summary>
    public string m_OpenChatListener = string.Empty;
    /// <summary>
    /// Set by OpenChatWindow and CloseChatWindow. The message handler reads it to pick between the
    /// in-window and closed-window sounds and to decide whether RemindChatWindow gets a copy of the
    /// message.
    /// </summary>
    public static bool isOpen = false;

    private static bool m_ChatSound = true;

    private GameObject m_SwitchBtn_Open;
    private GameObject m_SwitchBtn_Close;
    private GameObject m_SwitchBtn_Close_Vertical;

    private GameObject m_AllChatRemind;
    private Text m_AllChatRemindCount;

    public static int showchatmax = 30; //傳入一次性顯示筆數 //ex:傳入50筆Data　須顯示前30筆資料　
    public static float loadinterval = 0.1f;//每筆資料間 loading 時間
    public static int eachload = 10;//接到傳入的data 一定要顯示的數量(多出來的會因loadding時間而被clear洗掉)


    /// <summary>
    /// Room that SendSticker posts into. SetPreviewImage sets it, and init starts it at PUBLIC.
    /// </summary>
    private ChatRoomType m_stickerroom;
    [HideInInspector]
    public GameObject Sticker_preview;
    private GameObject Preview_close_btn;
    [HideInInspector]
    public GameObject Preview_Image;
    private GameObject Preview_mask;

    [HideInInspector]
    public Group_PlayerInformation m_PlayerInformationGroup;
    [HideInInspector]
    public Group_Friend m_FriendGroup;
    [HideInInspector]
    public Group_PrivateChat m_PrivateChatGroup;
    [HideInInspector]
    public Group_PlayerList m_PlayerListGroup;
    [HideInInspector]
    public Group_Chat m_ChatGroup;
    [HideInInspector]
    public Group_OnlineService m_OnlineServiceGroup;
    [HideInInspector]
    public Group_Groups m_GroupsGroup;

    /// <summary>
    /// Id of the group channel whose chat room is open, or 0 when none is. RefreshRoomScreen
    /// reports it as closed to the server and resets it.
    /// </summary>
    [HideInInspector]
    public int m_OpenChatChannelID = 0;

    /// <summary>
    /// m_NowTurnType follows SetTurnType. m_OpenTurnType records the orientation at open time, so
    /// CloseChatWindow subtracts the same offset that was added even if the device has turned in
    /// between.
    /// </summary>
    MobileTurnType m_NowTurnType = MobileTurnType.LANDSCAPE;
    MobileTurnType m_OpenTurnType = MobileTurnType.LANDSCAPE;

    /// <summary>
    /// Drag state of the open button. CanDrag is true from press to release, and Draging becomes
    /// true only once a landscape drag event has moved the button.
    /// </summary>
    bool m_SwitchBtnCanDrag = false;
    bool m_SwitchBtnDraging = false;
    float m_SwitchBtnStartPosY;

    /// <summary>
    /// True while the 0.25 s open or close tween runs. SetTurnType ignores calls during this time
    /// and MoveOver clears it.
    /// </summary>
    bool m_isMoving = false;

    /// <summary>
    /// Set by an official broadcast of kind RUSH and cleared by DRAW. S_OFFICIALDRAW_RESPONSE is
    /// ignored while it is false.
    /// </summary>
    bool isRushRedMoney;
    #endregion

    /// <summary>
    /// Registers the window on the chat layer through the base constructor.
    /// </summary>
    public ChatWindow() : base(Layer.Chat) {

    }

    public bool IsTurnLandScape() {
        return m_NowTurnType == MobileTurnType.LANDSCAPE;
    }

    #region Chat Logic
    //聊天設定 聲音開關
    public static bool ChatSound {
        // Backed by the PlayerPrefs key, not by the m_ChatSound field. A missing key reads as 1,
        // so sound stays on until the setter stores 0; any stored value of 1 or more counts as on.
        get {
            return PlayerPrefs.GetInt("SERVER_NOTIFY_CHAT", 1) >= 1 ? true : false;
        }
        set {
            int int_value = value == true ? 1 : 0;
            PlayerPrefs.SetInt("SERVER_NOTIFY_CHAT", int_value);
        }
    }
    #endregion

    /// <summary>
    /// Order matters here. The listeners are registered first, then every widget lookup, and the
    /// Group_* helpers are built before ChannelPageClick, because RefreshRoomScreen inside it calls
    /// hide on each helper.
    /// </summary>
    public override void init() {
        string str = "GroupMask/Group/";

        addAllEventListener();

        // ui
        m_gChatWindow = UIGameObject;
        //room
        m_PublicChannel_ChatRoom = m_gChatWindow.transform.Find(str + "Group_Chat/ChatRoomUI").GetComponent<ChatRoomUI>();
        m_Private_ChatRoom = m_gChatWindow.transform.Find(str + "Group_PrivateChatRoom/PrivateChatRoomUI").GetComponent<ChatRoomUI>();
        m_Groups_ChatRoom = m_gChatWindow.transform.Find(str + "Group_GroupsChatRoom/GroupsChatRoomUI").GetComponent<ChatRoomUI>();
        m_CustomerService_ChatRoom=m_gChatWindow.transform.Find(str+"Group_OnlineService/ChatRoomUI").GetComponent<ChatRoomUI>();

        m_GroupMaskObj = m_gChatWindow.transform.Find("GroupMask").gameObject;
        m_GroupObj = m_GroupMaskObj.transform.Find("Group").gameObject;
        m_SwitchBthGroupObj = m_gChatWindow.transform.Find("SwitchBtn").gameObject;
        m_GroupMaskImg = m_GroupMaskObj.GetComponent<Image>();
        m_GroupMaskMask = m_GroupMaskObj.GetComponent<Mask>();
        // The Image and the Mask on GroupMask follow the same UIManager flag, so clipping of the
        // sliding content is switched on or off as one unit.
        m_GroupMaskImg.enabled = UIManager.instance.m_IsMask;
        m_GroupMaskMask.enabled = UIManager.instance.m_IsMask;

        m_PublicChannelTag = m_gChatWindow.transform.Find(str + "Titles/Channel").gameObject;
        m_ChatRoomTag = m_gChatWindow.transform.Find(str + "Titles/Chat").gameObject;
        m_FriendListTag = m_gChatWindow.transform.Find(str + "Titles/Friend").gameObject;
        m_CustomerServiceTag = m_gChatWindow.transform.Find(str + "Titles/Service").gameObject;
        m_PublicChannelFocus = m_PublicChannelTag.transform.Find("Tab/focus").gameObject;
        m_ChatRoomFocus = m_ChatRoomTag.transform.Find("Tab/focus").gameObject;
        m_FriendListFocus = m_FriendListTag.transform.Find("Tab/focus").gameObject;
        m_CustomerServiceFocus=m_CustomerServiceTag.transform.Find("Tab/focus").gameObject;

        m_Mask = m_gChatWindow.transform.Find(str + "Mask").gameObject;

        Sticker_preview = m_gChatWindow.transform.Find(str + "StickerPreview").gameObject;
        Preview_mask = Sticker_preview.transform.Find("Preview_mask").gameObject;
        Preview_close_btn = Sticker_preview.transform.Find("Close_btn").gameObject;
        Preview_Image = Sticker_preview.transform.Find("Preview_Image").gameObject;

        m_ChatRemind = m_gChatWindow.transform.Find(str+"Titles/ChatRemind").gameObject;
        m_FriendRemind = m_gChatWindow.transform.Find(str + "Titles/FriendRemind").gameObject;
        m_CustomRemind = m_gChatWindow.transform.Find(str + "Titles/CustomRemind").gameObject;
        m_ChatRemindCount = m_ChatRemind.transform.Find("Text").GetComponent<Text>();
        m_FriendRemindCount = m_FriendRemind.transform.Find("Text").GetComponent<Text>();
        m_CustomRemindCount = m_CustomRemind.transform.Find("Text").GetComponent<Text>();

        m_SwitchBtn_Open = m_gChatWindow.transform.Find("SwitchBtn/Open").gameObject;
        m_SwitchBtn_Close = m_gChatWindow.transform.Find("SwitchBtn/Close").gameObject;
        m_SwitchBtn_Close_Vertical = m_gChatWindow.transform.Find("SwitchBtn/Close_Vertical").gameObject;

        m_AllChatRemind = m_gChatWindow.transform.Find("SwitchBtn/AllChatRemind").gameObject;
        m_AllChatRemindCount = m_AllChatRemind.transform.Find("Text").GetComponent<Text>();

        // The open button has both click and press, release and drag handlers. The click opens the
        // window only if SwitchBtnDragOff has already run for that press; otherwise the false left
        // by SwitchBtnDragOn swallows the click.
        EventTriggerListener.Get(m_SwitchBtn_Open).onClick += OpenChatWindow;
        ButtonEffectSoundListener.SetButtonSound(m_SwitchBtn_Open, EffectSound.UI_Pick);
        EventTriggerListener.Get(m_SwitchBtn_Open).onDown += SwitchBtnDragOn;
        EventTriggerListener.Get(m_SwitchBtn_Open).onUp += SwitchBtnDragOff;
        EventTriggerListener.Get(m_SwitchBtn_Open).onDrag += SwitchBtnDraging;

        // Landscape and portrait each have their own close button, and both lead to
        // CloseChatWindow, which hides both.
        EventTriggerListener.Get(m_SwitchBtn_Close).onClick += CloseChatWindow;
        ButtonEffectSoundListener.SetButtonSound(m_SwitchBtn_Close, EffectSound.UI_Pick);
        EventTriggerListener.Get(m_SwitchBtn_Close_Vertical).onClick += CloseChatWindow;
        ButtonEffectSoundListener.SetButtonSound(m_SwitchBtn_Close_Vertical, EffectSound.UI_Pick);

        // Each tab first clears every page through RefreshRoomScreen and then shows its own page.
        EventTriggerListener.Get(m_PublicChannelTag).onClick += ChannelPageClick;
        ButtonEffectSoundListener.SetButtonSound(m_PublicChannelTag, EffectSound.UI_Page);
        EventTriggerListener.Get(m_ChatRoomTag).onClick += ChatRoomClick;
        ButtonEffectSoundListener.SetButtonSound(m_ChatRoomTag, EffectSound.UI_Page);
        EventTriggerListener.Get(m_FriendListTag).onClick += OpenFriendListPage;
        ButtonEffectSoundListener.SetButtonSound(m_FriendListTag, EffectSound.UI_Page);
        EventTriggerListener.Get(m_CustomerServiceTag).onClick += CustomerServiceClick;
        ButtonEffectSoundListener.SetButtonSound(m_CustomerServiceTag, EffectSound.UI_Page);

        // Clicking the close button or the dimmed mask hides the preview. Clicking the image sends
        // the sticker whose file name SetPreviewImage stored as the image object's name.
        EventTriggerListener.Get(Preview_close_btn).onClick += ClosePreview;
        ButtonEffectSoundListener.SetButtonSound(m_FriendListTag, EffectSound.UI_Page);
        EventTriggerListener.Get(Preview_mask).onClick += ClosePreview;
        ButtonEffectSoundListener.SetButtonSound(m_FriendListTag, EffectSound.UI_Page);
        EventTriggerListener.Get(Preview_Image).onClick += SendSticker;
        ButtonEffectSoundListener.SetButtonSound(m_FriendListTag, EffectSound.UI_Page);

        // Every helper receives the window root and finds its own sub-objects under it.
        m_FriendGroup = new Group_Friend(m_gChatWindow);
        m_PlayerInformationGroup = new Group_PlayerInformation(m_gChatWindow);
        m_PrivateChatGroup = new Group_PrivateChat(m_gChatWindow);
        m_PlayerListGroup = new Group_PlayerList(m_gChatWindow);
        m_ChatGroup = new Group_Chat(m_gChatWindow);
        m_OnlineServiceGroup=new Group_OnlineService(m_gChatWindow);
        m_GroupsGroup = new Group_Groups(m_gChatWindow);

        // Asks the server for recent public messages. The reply is handled later in the
        // S_GET_PUBLIC_LATEST_MESSAGES_RESPONSE case, once Update dequeues it.
        m_PublicChannel_ChatRoom.GetPublicLatestMessages();
        m_stickerroom = ChatRoomType.PUBLIC;
        // Selects the public tab. isOpen is still false at start-up, so no Enter binding is made
        // here.
        ChannelPageClick(null);

        // The window starts closed. m_ClosePos is (0,0), so later open and close offsets are
        // measured from the origin.
        UIGameObject.GetComponent<RectTransform>().localPosition = m_ClosePos;
        m_CustomRemind.SetActive(false);

        // Tab toggles the window. A visible open button means the window is closed, so the press
        // opens it; otherwise it closes it.
        HotKeyManager.MainHotKey[HotKeyManager.HotKey.Tab] = () => {
            if (m_SwitchBtn_Open.activeSelf) {
                OpenChatWindow(null);
                AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false);
            } else {
                CloseChatWindow(null);
                AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false);
            }
        };
    }

    /// <summary>
    /// Each time the UI is shown, stored chat records are loaded again from the local database.
    /// </summary>
    public override void showUI() {
        base.showUI();

        // 加入讀資料筆數
        SQLiteManager.Instance.GetChatData();
    }

    /// <summary>
    /// Turns off all four focus markers, then turns on the one for the chosen tab. isServicing is
    /// cleared for every tab except customer service, and for that tab this method leaves it
    /// unchanged.
    /// </summary>
    public void ChatRoomTitleFocus(ChatTagType type) {
        m_PublicChannelFocus.SetActive(false);
        m_ChatRoomFocus.SetActive(false);
        m_FriendListFocus.SetActive(false);
        m_CustomerServiceFocus.SetActive(false);
        switch (type) {
            case ChatTagType.PUBLICCHANNEL:
                m_PublicChannelFocus.SetActive(true);
                m_OnlineServiceGroup.isServicing=false;
                break;
            case ChatTagType.CHAT:
                m_ChatRoomFocus.SetActive(true);
                m_OnlineServiceGroup.isServicing=false;
                break;
            case ChatTagType.FRIENDLIST:
                m_FriendListFocus.SetActive(true);
                m_OnlineServiceGroup.isServicing=false;
                break;
            case ChatTagType.CUSTOMERSERVICE:
                m_CustomerServiceFocus.SetActive(true);
                break;
        }
    }

    public void SetTurnType(MobileTurnType type) {
        // A turn that arrives during the 0.25 s tween is dropped, not delayed, so the caller must
        // send it again after MoveOver.
        if (m_isMoving) return;
        if (m_NowTurnType == type) return;
        m_NowTurnType = type;

        // Positions here are absolute, chosen by whether the mask is active, which it is only
        // while the window is open. Portrait also rotates the panel by 90 degrees. For example, a
        // portrait turn while closed gives position (-277,280).
        switch (type) {
            case MobileTurnType.LANDSCAPE:
                if (m_Mask.activeSelf) {
                    UIGameObject.transform.localPosition = m_OpenPos;
                } else {
                    UIGameObject.transform.localPosition = m_ClosePos;
                }
                UIGameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                break;
            case MobileTurnType.PORTRAIT:
                if (m_Mask.activeSelf) {
                    UIGameObject.transform.localPosition = m_OpenPos_Por;
                    m_SwitchBtn_Close_Vertical.SetActive(true);
                    m_SwitchBtn_Open.SetActive(false);
                } else {
                    UIGameObject.transform.localPosition = m_ClosePos_Por;
                }
                UIGameObject.transform.localRotation = Quaternion.Euler(0, 0, 90);
                break;
        }

        // Only direct children of the window root are checked. Each TurnChatUI found is
        // initialised and then given the new orientation.
        for (int i = 0; i < m_gChatWindow.transform.childCount; i++) {
            TurnChatUI TurnCom = m_gChatWindow.transform.GetChild(i).GetComponent<TurnChatUI>();
            if (TurnCom != null) {
                TurnCom.Init();
                TurnCom.SetTurnType(m_NowTurnType);
            }
        }

        // After half a second, UpdateChatTurnType forces the open or closed state that matches the
        // new orientation.
        TimerManager.instance.addEvent(0.5f, UpdateChatTurnType);
    }

    /// <summary>
    /// Landscape closes an open window, and portrait opens a closed one, so in portrait the chat is
    /// always shown open. The null checks cover a timer that fires when m_Mask is gone.
    /// </summary>
    private void UpdateChatTurnType (object obj) {
        if (m_NowTurnType == MobileTurnType.LANDSCAPE) {        //橫顯示
            if (m_Mask != null && m_Mask.activeSelf) {          //打開中
                CloseChatWindow(null);
            }
        } else if (m_NowTurnType == MobileTurnType.PORTRAIT) {  //豎顯示
            if (m_Mask != null && !m_Mask.activeSelf) {         //關閉中
                OpenChatWindow(null);
            }
        }
    }

    /// <summary>
    /// Shows the public channel page and scrolls its room to the bottom. The Enter binding is made
    /// only while the window is open; when closed, OpenChatWindow binds Enter later through
    /// RegisterHotKeyEnter.
    /// </summary>
    public void ChannelPageClick(GameObject obj) {
        RefreshRoomScreen();
        ChatRoomTitleFocus(ChatTagType.PUBLICCHANNEL);
        m_ChatGroup.show();
        if (m_PublicChannel_ChatRoom != null) {
            // UpdateNowChannel runs only when a current channel id has been stored, that is, when
            // it is not -1.
            if (User.instance.chatRoomData.channel_id_now != -1) {
                m_ChatGroup.UpdateNowChannel();
            }
        }
        m_PublicChannel_ChatRoom.JumpToBottom();
        if (!isOpen) {
            return;
        }
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = () => {
            m_PublicChannel_ChatRoom.SendBtnClicker();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false);
        };
    }

    /// <summary>
    /// Private chat tab. Enter is bound at once to the private room's send button, even while the
    /// window is closed.
    /// </summary>
    public void ChatRoomClick(GameObject obj) {
        RefreshRoomScreen();
        ChatRoomTitleFocus(ChatTagType.CHAT);
        m_PrivateChatGroup.show();

        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = () => {
            m_Private_ChatRoom.SendBtnClicker();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false);
        };
    }

    /// <summary>
    /// The friend list has no text input, so Enter is unbound.
    /// </summary>
    public void OpenFriendListPage(GameObject obj) {
        RefreshRoomScreen();
        ChatRoomTitleFocus(ChatTagType.FRIENDLIST);
        m_FriendGroup.show();

        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
    }
    /// <summary>
    /// Sums the three tab badges into the badge on the switch button. For example, "3", "12" and
    /// "0" give "15", and a total of 0 hides the badge. Any badge that already shows "999+"
    /// short-circuits to "999+". Every count text must be numeric or "999+", because other text
    /// makes Convert.ToInt32 throw.
    /// </summary>
    public void UpdateAllChatRemind() {
        m_AllChatRemind.SetActive(true);
        if (m_ChatRemindCount.text == "999+" || m_FriendRemindCount.text == "999+" || m_CustomRemindCount.text == "999+") {
            m_AllChatRemindCount.text = "999+";
        } else {
            int counter = (Convert.ToInt32(m_ChatRemindCount.text) +
                Convert.ToInt32(m_FriendRemindCount.text) +
                Convert.ToInt32(m_CustomRemindCount.text));
            // A total above 999, such as 600 + 500, is shown as "999+" so the text never grows
            // past four characters.
            if (counter > 999) {
                m_AllChatRemindCount.text = "999+";
            } else if (counter >0) {
                m_AllChatRemindCount.text = counter.ToString();
            } else {
                m_AllChatRemind.SetActive(false);
            }
        }
        // Resizes the badge even when it was just hidden, so its width always matches the latest
        // text.
        ModifyRectSizeByTextLength(m_AllChatRemind, m_AllChatRemindCount);
    }

    /// <summary>
    /// Hides the sticker preview if it is visible and does nothing otherwise.
    /// </summary>
    public void ClosePreview (GameObject obj) {
        if (Sticker_preview.activeInHierarchy) {
            Sticker_preview.SetActive(false);
        }    
    }
    /// <summary>
    /// Wraps the object name in brackets, so an object named s01 is sent as "[s01]" to the room
    /// chosen by m_stickerroom. The preview always closes afterwards, including when m_stickerroom
    /// matches no case.
    /// </summary>
    private void SendSticker(GameObject go) {
        string StickerName = "["+go.name+"]";
        switch (m_stickerroom) {
            case ChatRoomType.PUBLIC:
                m_PublicChannel_ChatRoom.StickerClick(StickerName);
                break;
            case ChatRoomType.PRIVATE:
                m_Private_ChatRoom.StickerClick(StickerName);
                break;
            case ChatRoomType.GROUPS:
                m_Groups_ChatRoom.StickerClick(StickerName);
                break;
            case ChatRoomType.SERVICE:
                m_CustomerService_ChatRoom.StickerClick(StickerName);
                break;
        }
        
        ClosePreview(null);
    }
    /// <summary>
    /// Reads the '/'-separated history and drops empty entries, names that StickerManager does not
    /// recognise once bracketed, and names that contain "theme". An empty stored string splits to
    /// one empty element, so the result is an empty list, not null.
    /// </summary>
    public static List<string> LoadStickerHistory () {
        List<string> list = new List<string>();
        string datastring = PlayerPrefs.GetString("StickerHistory", string.Empty);
        var data= datastring.Split('/');
        list.AddRange(data);
        // Remove(temp) deletes the first equal entry. That entry is the one at i, because any
        // earlier copy met the same test and was already removed. i-- then checks the element that
        // slid into slot i.
        for (int i = 0; i < list.Count; i++) {
            string temp = list[i];
            if (list[i] == string.Empty || !StickerManager.IsSticker("[" + list[i] + "]") || list[i].Contains("theme")) {
                list.Remove(temp);
                i--;
            }
        }
        return list;
    }

    /// <summary>
    /// Moves the sticker to the front of the history. For example, [a,b,c] with b saved becomes
    /// [b,a,c], and a new name d gives [d,a,b,c].
    /// </summary>
    public void SaveStickerHistory (string stickerfilename) {
        List<string> list = LoadStickerHistory();
        // Only the first match is removed. LoadStickerHistory keeps duplicates, so a second copy
        // of the same name would stay in the list.
        for (int i = 0; i < list.Count; i++) {
            if (list[i] == stickerfilename) {
                list.RemoveAt(i);
                break;
            }
        }
        // After the insert the list is capped at 20. For example, 21 entries leads to
        // RemoveRange(20, 1), which drops the oldest.
        list.Insert(0, stickerfilename);
        if (list.Count > 20)
            list.RemoveRange(20, list.Count - 20);
        string datastring = string.Empty;
        // Names that are not stickers are left out. If the first one is left out, the string
        // begins with '/', which splits into an empty element that LoadStickerHistory drops on the
        // next read.
        for (int i = 0; i < list.Count; i++) {
            if (!StickerManager.IsSticker("[" + list[i] + "]"))
                continue;
            if (i == 0) {
                datastring += list[i];
            } else {
                datastring = datastring + "/" + list[i];
            }
        }
        if (datastring.StartsWith("/"))
            datastring.Substring(1);
        PlayerPrefs.SetString("StickerHistory", datastring);
    }

    /// <summary>
    /// Tapping the same sticker twice sends it. The first tap opens the preview with the sprite; a
    /// second tap with the same file name while the preview is visible calls SendSticker. A
    /// different name only swaps the image and the target room.
    /// </summary>
    public void SetPreviewImage (Sprite pre, string stickerfilename, ChatRoomType type) {
        bool isSend = false;
        // The match is tested before the name is overwritten below. Otherwise every tap would look
        // like a repeat.
        if (Preview_Image.name == stickerfilename) {
            isSend = true;
        }

        Preview_Image.GetComponent<Image>().sprite = pre;
        Preview_Image.GetComponent<Image>().SetNativeSize();

        m_stickerroom = type;
        Preview_Image.name = stickerfilename;
        if (!Sticker_preview.activeInHierarchy) {
            Sticker_preview.SetActive(true);
        } else if (isSend) {
            SendSticker(Preview_Image);
        }

    }

    /// <summary>
    /// EnterCustomService runs before JumpToBottom, so the scroll lands on whatever entering the
    /// service adds.
    /// </summary>
    private void CustomerServiceClick(GameObject obj) {
        RefreshRoomScreen();
        ChatRoomTitleFocus(ChatTagType.CUSTOMERSERVICE);
        m_OnlineServiceGroup.show();
        m_CustomerService_ChatRoom.EnterCustomService();
        
        m_CustomerService_ChatRoom.JumpToBottom();
        
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = () => {
            m_CustomerService_ChatRoom.SendBtnClicker();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false);
        };
    }

    /// <summary>
    /// Open按鈕拖動開始
    /// </summary>
    /// <param name="obj"></param>
    void SwitchBtnDragOn(GameObject obj) {
        // Each press clears m_CanOpenWindow and starts a fresh drag. SwitchBtnDragOff decides
        // whether the coming click may open the window.
        m_SwitchBtnCanDrag = true;
        m_SwitchBtnDraging = false;
        m_CanOpenWindow = false;
        m_SwitchBtnStartPosY = Input.mousePosition.y;
    }

    /// <summary>
    /// Open按鈕拖動中
    /// </summary>
    /// <param name="go"></param>
    void SwitchBtnDraging(PointerEventData go) {
        // Drags the open button's parent vertically, and only in landscape. In portrait the press
        // neither moves it nor sets m_SwitchBtnDraging, so the release does not suppress the
        // click.
        if (m_SwitchBtnCanDrag) {
            RectTransform rect = m_SwitchBtn_Open.transform.parent.GetComponent<RectTransform>();
            if (m_NowTurnType == MobileTurnType.LANDSCAPE) {
                m_SwitchBtnDraging = true;

                // pos_Y is measured in pixels from the screen centre and clamped so the whole rect
                // stays on screen. Screen.height / 2 is integer division, so a height of 1081 uses
                // 540.
                float pos_Y = Input.mousePosition.y - Screen.height / 2;
                
                //最大限制
                if (pos_Y + rect.rect.height / 2 > Screen.height / 2) {
                    pos_Y = Screen.height / 2 - rect.rect.height / 2;
                }

                //最小限制
                if (pos_Y - rect.rect.height / 2 < -Screen.height / 2) {
                    pos_Y = -(Screen.height / 2 - rect.rect.height / 2);
                }

                // The clamped value is divided by the half height, giving a value from -1 to 1.
                // For example, a height of 1080, a rect height of 100 and a pointer at 1060 give
                // pos_Y 520, which is clamped to 490 and stored as y ≈ 0.907.
                rect.position = new Vector3(rect.position.x, pos_Y / (Screen.height / 2), rect.position.z);
            }
        }
    }

    /// <summary>
    /// Open按鈕拖動結束
    /// </summary>
    /// <param name="obj"></param>
    private void SwitchBtnDragOff(GameObject obj) {
        // Runs on release of the open button and settles the m_CanOpenWindow value that the click
        // handler reads.
        m_SwitchBtnCanDrag = false;

        RectTransform rect = obj.GetComponent<RectTransform>();
        // The pointer is tested in screen space against the button's rect. Only a press that
        // actually dragged and ended inside the rect keeps the next click suppressed.
        Canvas canvas = rect.GetComponentInParent<Canvas>();
        // RectangleContainsScreenPoint takes a null camera for an overlay canvas, and also here
        // when no parent canvas is found; other render modes use the canvas's world camera.
        Camera cam = (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay) ? null : canvas.worldCamera;
        // A drag that ends over the button leaves the click blocked. A plain tap, or a drag
        // released outside the button, sets the gate back to true so the click can open the
        // window.
        if (m_SwitchBtnDraging && RectTransformUtility.RectangleContainsScreenPoint(rect, Input.mousePosition, cam)) {
            m_CanOpenWindow = false;
        } else {
            m_CanOpenWindow = true;
        }
        m_SwitchBtnDraging = false;
    }

    /// <summary>
    /// Opens the panel unless the drag gate blocks this click; a blocked click only re-arms the
    /// gate. Open and close must alternate, because both tweens move relative to the current local
    /// position.
    /// </summary>
    public void OpenChatWindow(GameObject obj) {
        if (!m_CanOpenWindow) {
            m_CanOpenWindow = true;
            return;
        }
        HotKeyManager.ChatInput = true;
        RegisterHotKeyEnter();

        // Recorded so that CloseChatWindow reverses the same offset if the orientation changes
        // while the window is open.
        m_OpenTurnType = m_NowTurnType;
        Vector3 v3 = new Vector3();
        switch (m_NowTurnType) {
            case MobileTurnType.LANDSCAPE:
                m_SwitchBtn_Close.SetActive(true);
                m_SwitchBtn_Close_Vertical.SetActive(false);
                v3 = m_OpenPos;
                break;
            case MobileTurnType.PORTRAIT:
                m_SwitchBtn_Close_Vertical.SetActive(true);
                v3 = m_OpenPos_Por;
                break;
        }

        // The content group and the switch-button group both slide by the same offset over 0.25 s
        // with linear easing. In landscape, (0,0) becomes (855,0); in portrait it becomes
        // (-277,1000).
        m_GroupObj.transform.DOLocalMove(m_GroupObj.transform.localPosition + v3, 0.25f).SetEase(Ease.Linear);
        m_SwitchBthGroupObj.transform.DOLocalMove(m_SwitchBthGroupObj.transform.localPosition + v3, 0.25f).SetEase(Ease.Linear);

        m_SwitchBtn_Open.SetActive(false);
        m_Mask.SetActive(true);
        m_isMoving = true;
        TimerManager.instance.addEvent(0.25f, MoveOver);
        isOpen = true;

        // If the customer service page is on screen when the window opens, its unread count is
        // cleared.
        if (m_OnlineServiceGroup.m_gGroup_OnlineService.activeInHierarchy) {
            m_OnlineServiceGroup.ClearRedCount();
        }
        UIManager.instance.GetUI<RemindChatWindow>().ResetUI();
    }

    /// <summary>
    /// One Enter binding that checks the rooms in order: private, then groups, then customer
    /// service, falling back to public. The first room that is active and enabled gets the send.
    /// </summary>
    void RegisterHotKeyEnter() {
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = () => {
            if (m_Private_ChatRoom.isActiveAndEnabled) {
                m_Private_ChatRoom.SendBtnClicker();
            } else if (m_Groups_ChatRoom.isActiveAndEnabled) {
                m_Groups_ChatRoom.SendBtnClicker();
            } else if(m_CustomerService_ChatRoom.isActiveAndEnabled){
                m_CustomerService_ChatRoom.SendBtnClicker();
            }else {
                m_PublicChannel_ChatRoom.SendBtnClicker();
            }
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false);
        };
    }
    /// <summary>
    /// Subtracts the same offset OpenChatWindow added, chosen by the orientation at open time.
    /// </summary>
    private void CloseChatWindow(GameObject obj) {
        // If m_OpenTurnType matches neither case, v3 stays zero and the tween leaves the panel in
        // place, although the buttons and flags still change.
        Vector3 v3 = new Vector3();
        switch (m_OpenTurnType) {
            case MobileTurnType.LANDSCAPE:
                v3 = m_OpenPos;
                break;
            case MobileTurnType.PORTRAIT:
                v3 = m_OpenPos_Por;
                break;
        }
        
        m_GroupObj.transform.DOLocalMove(m_GroupObj.transform.localPosition - v3, 0.25f).SetEase(Ease.Linear);
        m_SwitchBthGroupObj.transform.DOLocalMove(m_SwitchBthGroupObj.transform.localPosition - v3, 0.25f).SetEase(Ease.Linear);

        m_SwitchBtn_Close.SetActive(false);
        m_SwitchBtn_Close_Vertical.SetActive(false);
        m_SwitchBtn_Open.SetActive(true);
        m_Mask.SetActive(false);
        // The player information panel is hidden on close, so it is not still open when the window
        // comes back.
        m_PlayerInformationGroup.m_PlayerInformation.SetActive(false);
        m_isMoving = true;
        TimerManager.instance.addEvent(0.25f, MoveOver);
        isOpen = false;

        // Releases chat input and removes the Enter binding that OpenChatWindow made.
        HotKeyManager.ChatInput = false;
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
    }
    /// <summary>
    /// The timer fires 0.25 s after the tween starts, which matches the tween's length, so
    /// SetTurnType can run again.
    /// </summary>
    private void MoveOver (object obj) { //為了要讓 MaskClick 可以正常關閉window加入的判斷
        m_isMoving = false;
    }
    /// <summary>
    /// Shows the group list without changing the Enter binding, so Enter keeps whatever the
    /// previous page bound.
    /// </summary>
    public void OpenGroupsListPage(GameObject obj) {
        RefreshRoomScreen();
        m_GroupsGroup.m_GroupsList.SetActive(true);
        m_GroupsGroup.ShowGroupsList();
    }

    public void OpenGroupsChatRoom(int channel_id,long createTime=0L) {
        // Clearing first means any previously open group channel is reported as closed before the
        // new one is reported as open.
        RefreshRoomScreen();
        m_GroupsGroup.m_GroupsChatRoom.SetActive(true);
        m_GroupsGroup.showAllGroupsChat_Message(channel_id,false,true,createTime);
        m_Groups_ChatRoom.JumpToBottom();

        m_OpenChatChannelID = channel_id;
        // After the room is shown, the new channel is reported open, its stored messages are
        // marked read, and its group red packets are requested. The reply fills the room in the
        // S_CUSTOM_HONBODATA_GROUPID case.
        MessageHandler.instance.send(MessageTypeID.C_CHANNEL_OPEN_STATUS, new ChannelStatusMessage(channel_id, string.Empty, true));
        SQLiteManager.Instance.GroupsChatRead(channel_id.ToString());
        // 取一次群組紅包
        MessageHandler.instance.send(MessageTypeID.C_CUSTOM_HONBODATA_GROUPID, new HonboCustomHonboByGroupidRequest(channel_id), null, false, ModuleIDType.HONBO);

        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = () => {
            m_Groups_ChatRoom.SendBtnClicker();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false);
        };

    }

    /// <summary>
    /// Hides every page and reports the open chat as closed to the server. The group channel id
    /// wins: with id 905 set, (905,"",false) is sent and the id reset, and the listener name stays
    /// for a later call.
    /// </summary>
    public void RefreshRoomScreen() {
        m_ChatGroup.hide();
        m_PrivateChatGroup.hide();
        m_FriendGroup.hide();
        m_OnlineServiceGroup.m_gGroup_OnlineService.SetActive(false);
        m_PlayerListGroup.hide();
        m_PlayerInformationGroup.m_PlayerInformation.SetActive(false);
        m_GroupsGroup.hide();
        if (m_OpenChatChannelID>0) {
            MessageHandler.instance.send(MessageTypeID.C_CHANNEL_OPEN_STATUS, new ChannelStatusMessage(m_OpenChatChannelID, string.Empty, false));
            m_OpenChatChannelID = 0;
        } else if (m_OpenChatListener!=string.Empty) {
            MessageHandler.instance.send(MessageTypeID.C_CHANNEL_OPEN_STATUS, new ChannelStatusMessage(0, m_OpenChatListener, false));
            m_OpenChatListener = string.Empty;
        }
        // Resets the group room's input position and the public room's emotion container on every
        // page change, whichever page comes next.
        m_Groups_ChatRoom.InputContainerPosReset();
        m_PublicChannel_ChatRoom.CheckEmotionContainer();
    }

    /// <summary>
    /// The three helpers tick every frame, even while the rooms are missing. Only the queue drain
    /// waits for the public and private rooms to exist.
    /// </summary>
    public override void Update(float dt) {
        m_ChatGroup.Update(dt);
        m_PrivateChatGroup.Update();
        m_GroupsGroup.Update();
        // MessageQueueHandle takes one event per frame, so five queued events need five frames.
        if (m_PublicChannel_ChatRoom == null || m_Private_ChatRoom == null) {
            return;
        }
        //Connect Queue
        MessageQueueHandle();
    }

    private void GetAllChannelList() {
        MessageHandler.instance.send(MessageTypeID.C_CHANNEL_ALL_INFO, null);
    }

    private void LinkToChannel() {
        MessageHandler.instance.send(MessageTypeID.C_CHANNEL_JOIN, null);
    }

    public void ChangeChannel(int changechannel_id, string changechannel_password) {
        MessageHandler.instance.send(MessageTypeID.C_CHANNEL_CHANGE, new ChatMessage(changechannel_id, changechannel_password));
    }

    public void SendMessageToServer(string send_Word) {
        // A count of 0 marks the first send of a run, so the shared timer is reset before the
        // count rises to 1 and measures from that first send.
        if (m_PublicChannel_ChatRoom.m_TalkProhibit_NowCount == 0) {
            m_PublicChannel_ChatRoom.m_TalkProhibit_NowTime = 0f;
        }
        m_PublicChannel_ChatRoom.m_TalkProhibit_NowCount++;

        // Group chat sends share this counter, through SendServer_GroupsChat.
        m_ChatGroup.Chat_Return_Count++;
        MessageHandler.instance.send(MessageTypeID.C_CHANNEL_CHAT, new ChatMessage(User.instance.chatRoomData.channel_id_now, send_Word, User.instance.chatRoomData.channel_password_now, User.instance.userData.NickName, User.instance.userData.FacePhoto));
    }

    public void GetChatPlayerList() {
        MessageHandler.instance.send(MessageTypeID.C_CHANNEL_PLAYER_LIST, new ChatMessage(User.instance.chatRoomData.channel_id_now));
    }

    /// <summary>
    /// Sends a private line to target_name along with the sender's name, current channel and face
    /// photo. The reply comes back as S_PRIVATE_CHAT.
    /// </summary>
    public void PrivateChat(string sender_word, string target_name) {
        MessageHandler.instance.send(MessageTypeID.C_PRIVATE_CHAT, new ChatMessage(User.instance.userData.NickName, sender_word, target_name, User.instance.chatRoomData.channel_id_now,User.instance.userData.FacePhoto));
    }

    public void SendServer_GetAllFriendList() {
        MessageHandler.instance.send(MessageTypeID.C_GET_SOCIAL_LIST, null);
    }

    /// <summary>
    /// These social senders differ only in the two leading integers, (0,0), (0,1), (1,0), (1,1) and
    /// (2,0), plus whether a face photo is sent. All of them use C_SOCIAL_CHANGE.
    /// </summary>
    public void SendServer_AddFriend(string m_name, string a_facephoto) {
        MessageHandler.instance.send(MessageTypeID.C_SOCIAL_CHANGE, new SocialMessage(0, 0, m_name, a_facephoto)); ;
    }

    public void SendServer_DeleteFriend(string m_name) {
        MessageHandler.instance.send(MessageTypeID.C_SOCIAL_CHANGE, new SocialMessage(0, 1, m_name, string.Empty)); ;
    }

    /// <summary>
    /// Refuses to list a current friend and shows string 30122 in the chat message box instead of
    /// sending a request.
    /// </summary>
    public void SendServer_AddBlackFriend(string m_name) {
        if (User.instance.chatRoomData.CheckIsFriend(m_name)) {
            MessageBoxUI msg = UIManager.instance.GetUI<MessageBoxUI>();
            msg.ShowChatWindow(StringTable_AMFConfig.instance.GetString(30122), MessageBoxType.BOX_OK);
        } else {
            MessageHandler.instance.send(MessageTypeID.C_SOCIAL_CHANGE, new SocialMessage(1, 0, m_name, string.Empty));
        }
    }

    public void SendServer_DeleteBlackFriend(string m_name) {
        MessageHandler.instance.send(MessageTypeID.C_SOCIAL_CHANGE, new SocialMessage(1, 1, m_name, string.Empty));
    }

    public void SendServer_Initiative_AddWaitFriend(string m_name, string a_facephoto) {
        MessageHandler.instance.send(MessageTypeID.C_SOCIAL_CHANGE, new SocialMessage(2, 0, m_name, a_facephoto));
    }

    public void Search_Player_GetInformation(string player_name) {
        MessageHandler.instance.send(MessageTypeID.C_SEARCH_PLAYER_INFO, new ChatSearchRequest(player_name));
    }

    /// <summary>
    /// Unlike the other senders, this one passes the raw name string as the payload, with no
    /// wrapper message.
    /// </summary>
    public void Search_PlayerList(string player_name) {
        MessageHandler.instance.send(MessageTypeID.C_SEARCH_PLAYER_LIST, player_name);
    }

    /// <summary>
    /// The title text is set before the join request, so it already shows the group name when the
    /// join reply is handled.
    /// </summary>
    public void SendServer_JOIN_Groups(int m_groups_id, string m_password, string m_groups_name, bool isINVITE) {
        m_GroupsGroup.m_GroupsChatRoom_Text.text = m_groups_name;
        MessageHandler.instance.send(MessageTypeID.C_JOIN_GROUP, new GroupMessage(m_groups_id, m_password, isINVITE));
    }

    /// <summary>
    /// Sends the line with TimeoutState.NONE, then stores it locally with "CustomerService" as the
    /// listener and adds it to the service view as a client message, without waiting for a reply.
    /// </summary>
    public void SendServiceChat(string msg) {
        ChatServiceRequest request = new ChatServiceRequest();
        request.setMsg(msg);
        MessageHandler.instance.send(MessageTypeID.C_SERVICE_SYS_REQUEST, request,null,false,ModuleIDType.CHAT_ONLY,TimeoutState.NONE);

        ChatMsg send_msg = new ChatMsg();
        send_msg.Content = msg;
        ChatMessage m_saveChatData = new ChatMessage(User.instance.userData.NickName, msg, "CustomerService", 0, "head3");
        SQLiteManager.Instance.SaveChatData(m_saveChatData, false, true);
        m_OnlineServiceGroup.customer.AddSender_Message(chatType.Client, msg);
        m_OnlineServiceGroup.ShowServiceChat(true,false);
    }

    /// <summary>
    /// Linear scan of the player's groups by channel id. It returns false when the list is empty.
    /// </summary>
    public bool CheckGroupJoin(int check_id) {
        foreach (ChannelInfo saveInfo in User.instance.chatRoomData.m_PlayerGroupList) {
            if (saveInfo.channelID == check_id) {
                return true;
            }
        }
        return false;
    }

    public void SendServer_GroupsChat(string sender_word) {
        m_ChatGroup.Chat_Return_Count++;
        ChatMessage tmpChatMessage = new ChatMessage(User.instance.chatRoomData.Groups_id_now, sender_word, string.Empty, User.instance.userData.NickName, User.instance.userData.FacePhoto);
        // The group's creation time is looked up by the current group id and attached to each
        // group message.
        tmpChatMessage.groupCreateTime = User.instance.chatRoomData.GetPlayerGroupChannelInfo(User.instance.chatRoomData.Groups_id_now).createTime;
        MessageHandler.instance.send(MessageTypeID.C_CHANNEL_CHAT, tmpChatMessage);
    }

    /// <summary>
    /// Widens the badge as its text grows: 1, 2, 3 or 4 characters give widths 30, 40, 50 or 60 at
    /// a fixed height of 30. "999+" has 4 characters and gets 60. Empty text or five or more
    /// characters leaves the size unchanged.
    /// </summary>
    public void ModifyRectSizeByTextLength(GameObject obj, Text str) {
        int[] img_length = new int[] { 30, 40, 50, 60 };
        switch (str.text.Length) {
            case 1:
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(img_length[0], 30);
                break;
            case 2:
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(img_length[1], 30);
                break;
            case 3:
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(img_length[2], 30);
                break;
            case 4:
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(img_length[3], 30);
                break;
        }
    }

    #region Message Handle

    /// <summary>
    /// Only enqueues the event and reports it handled. All processing is deferred to Update on the
    /// main loop.
    /// </summary>
    public override bool HandleEvent(GameEventArgs evt) {
        m_MsgQ.Enqueue(evt);
        return true;
    }

    void MessageQueueHandle() {

        // Returns when the queue is empty. With a single consumer, the TryDequeue below then has
        // an item to take.
        if (m_MsgQ.Count == 0) {
            return;
        }

        GameEventArgs gea = null;
        m_MsgQ.TryDequeue(out gea);

        // Every event goes to all four helpers before the switch, including ids that this class
        // also handles, so the helpers must ignore ids they do not use.
        m_GroupsGroup.MessageQueueHandle(gea);
        m_PrivateChatGroup.MessageQueueHandle(gea);
        m_FriendGroup.MessageQueueHandle(gea);
        m_OnlineServiceGroup.MessageQueueHandle(gea);

        switch ((MessageTypeID)gea.messageId) {
            case MessageTypeID.S_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE:

                break;
            // On success, stores the joined channel's id and password, enters it in the public
            // room, and asks for its player list.
            case MessageTypeID.S_CHANNEL_JOIN:
                ChatMessage m_join = gea.data as ChatMessage;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_join.errorCode.ToString(), MessageBoxPos.Chat)) {
                    User.instance.chatRoomData.channel_id_now = m_join.channel;
                    User.instance.chatRoomData.channel_password_now = m_join.password;

                    m_PublicChannel_ChatRoom.EnterChannel();
                    GetChatPlayerList();
                }
                break;
            // Two paths. A batch goes to the delay lists, which the chat group drains later, and a
            // lone message is shown at once; sounds and closed-window reminders follow.
            case MessageTypeID.S_CHANNEL_CHAT:
                ChatMessageResponse m_chat_response = gea.data as ChatMessageResponse;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_chat_response.errorCode.ToString(), MessageBoxPos.Chat)) {
                    bool isSaveData = false;
                    //refresh message to public chatroom.
                    if (m_chat_response.chatMessageList.Count > 1 || m_ChatGroup.Chat_DelayChat_SaveList.Count > 0 || m_ChatGroup.Group_DelayChat_SaveList.Count > 0) {
                        // The batch path also takes a single message while earlier ones are still
                        // waiting in either delay list, so it queues behind them. Channels below
                        // 900 go to the public list. Other channels are saved locally and go to
                        // the group list, and a sound is flagged when the sender is someone else.
                        foreach (ChatMessage MessageList in m_chat_response.chatMessageList) {
                            if (MessageList.channel < 900) {
                                m_ChatGroup.Chat_DelayChat_SaveList.Add(MessageList);
                            } else {
                                SQLiteManager.Instance.SaveChatData(MessageList, true);
                                m_ChatGroup.Group_DelayChat_SaveList.Add(MessageList);
                                if (MessageList.name != User.instance.userData.NickName) {
                                    isSaveData = true;
                                } else {
                                    isSaveData = false;
                                }
                            }
                            // Sound choice: silence when the window is open and the group room for
                            // the current group is showing, the in-window sound when the window is
                            // open otherwise, and the new-message sound when it is closed.
                            if (isSaveData && ChatSound) {
                            if (isOpen && //打開中
                                        m_Groups_ChatRoom.gameObject.activeInHierarchy && //正在群聊室
                                        m_chat_response.chatMessageList[0].channel == User.instance.chatRoomData.Groups_id_now) //目前團隊戰隊
                                    continue;
                            if (isOpen) {//打開中    不在群聊室 或 不是目前聊天的大廳 以外戰隊
                                if (!m_Groups_ChatRoom.gameObject.activeInHierarchy || m_chat_response.chatMessageList[0].channel != User.instance.chatRoomData.Groups_id_now) {
                                    AudioManager.instance.EffectSound_Play(EffectSound.Play_event_msgic, true);
                                    continue;
                                }
                            }
                            if (!isOpen) {//關閉中
                                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_newmsg, true);
                            }
                        }
                        }
                    } else if (m_chat_response.chatMessageList.Count == 1) {
                        // A lone message is shown at once through Chat_PublicAndGroup, and
                        // channels above 900 are also saved locally.
                        m_ChatGroup.Chat_PublicAndGroup(m_chat_response.chatMessageList[0]);
                        if (m_chat_response.chatMessageList[0].channel > 900) {
                            SQLiteManager.Instance.SaveChatData(m_chat_response.chatMessageList[0], true);
                            if (m_chat_response.chatMessageList[0].name != User.instance.userData.NickName) {
                                isSaveData = true;
                            } else {
                                isSaveData = false;
                            }
                        }
                        if (isSaveData && ChatSound) {
                            if (isOpen && //打開中
                                    m_Groups_ChatRoom.gameObject.activeInHierarchy && //正在群聊室
                                    m_chat_response.chatMessageList[0].channel == User.instance.chatRoomData.Groups_id_now) //目前團隊戰隊
                                return;
                            // The returns in this block happen only while isOpen is true, so the
                            // reminder step they skip, which needs a closed window, would have
                            // done nothing anyway.
                            if (isOpen) {//打開中    不在群聊室 或 不是目前聊天的大廳 以外戰隊
                                if (!m_Groups_ChatRoom.gameObject.activeInHierarchy || m_chat_response.chatMessageList[0].channel != User.instance.chatRoomData.Groups_id_now) {
                                    AudioManager.instance.EffectSound_Play(EffectSound.Play_event_msgic, true);
                                    return;
                                }
                            }
                            if (!isOpen) {//關閉中
                                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_newmsg, true);
                            }
                        }
                    }

                    // While the window is closed, each message is copied to the reminder popup, as
                    // PUBLIC for channels below 900 and as GROUPS otherwise.
                    if (!isOpen) {
                        foreach (ChatMessage chat in m_chat_response.chatMessageList) {
                            if(chat.channel<900)
                            UIManager.instance.ShowUI<RemindChatWindow>().ReceiverMessage(chat.listeners, chat.name, chat.words, ChatRoomType.PUBLIC);
                            else
                            UIManager.instance.ShowUI<RemindChatWindow>().ReceiverMessage(chat.listeners, chat.name, chat.words, ChatRoomType.GROUPS);
                        }
                    }
                } else if (m_chat_response.errorCode == 21) {
                    // A failed reply with either of these two error codes resets the chat group's
                    // state; other errors stop at CheckReturnSucess.
                    m_ChatGroup.ChatReset();
                } else if (m_chat_response.errorCode == 160022) {
                    m_ChatGroup.ChatReset();
                }
                break;
            // On success, records the new channel, enters it and asks for its player list.
            case MessageTypeID.S_CHANNEL_CHANGE:
                ChatMessage m_change = gea.data as ChatMessage;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_change.errorCode.ToString(), MessageBoxPos.Chat)) {
                    User.instance.chatRoomData.channel_id_now = m_change.channel;
                    m_PublicChannel_ChatRoom.EnterChannel();

                    GetChatPlayerList();
                }
                // Runs whether or not the change succeeded, so the public page is shown again
                // either way.
                ChannelPageClick(null);
                break;
            // Replaces the stored list. update_player_info stays inert until this has run at least
            // once.
            case MessageTypeID.S_CHANNEL_PLAYER_LIST:
                ChatPlayerListResponse m_list = gea.data as ChatPlayerListResponse;
                User.instance.chatRoomData.playerDataList = m_list.playerList;
                break;
            case MessageTypeID.S_CREATE_OWN_CHANNEL:
                break;
            case MessageTypeID.S_TIMER_UPDATE_PLAYER_INFO:
                update_player_info(gea);
                break;
            // Handles one private line and keeps per-peer history, the open list and the open room
            // in step. Saving happens only when the reply succeeds.
            case MessageTypeID.S_PRIVATE_CHAT:
                ChatMessage m_privatechat = gea.data as ChatMessage;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_privatechat.errorCode.ToString(), MessageBoxPos.Chat)) {
                    SQLiteManager.Instance.SaveChatData(m_privatechat, false);

                    bool isNewPlayer = true;
                    string saveString = m_privatechat.name;
                    chatType m_chattype = chatType.ServerChat_PrivateChat;

                    // saveString is always the peer. If "A" sends to "B", "A" sees the entry under
                    // "B" with type Client and no sound. When "B" sends, "A" files it under "B"
                    // and hears a sound unless the room with "B" is showing.
                    if (m_privatechat.name == User.instance.userData.NickName) {             //Client自已發訊息
                        saveString = m_privatechat.listeners;
                        m_chattype = chatType.Client;
                    } else { //他人發訊息
                        if (ChatSound) {
                            if (isOpen) {//打開中 不在私聊室 或 Sender不在Listener的對話窗
                                if (!m_Private_ChatRoom.gameObject.activeInHierarchy || m_PrivateChatGroup.m_strPlayerName != m_privatechat.name) {
                                    AudioManager.instance.EffectSound_Play(EffectSound.Play_event_msgic, true);
                                }
                            } else {//關閉中
                                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_newmsg, true);
                            }
                        }
                    }

                    // Appends to the peer's existing history if one exists. Otherwise a new
                    // PrivateChatPlayer is created below.
                    foreach (PrivateChatPlayer tmpPP in m_PrivateChatGroup.m_PrivateChatPlayerList) {
                        if (tmpPP.Sender_Name == saveString) {
                            isNewPlayer = false;
                            tmpPP.AddSender_Message(m_chattype, m_privatechat.words);
                            break;
                        }
                    }

                    if (isNewPlayer) {
                        PrivateChatPlayer m_PCP = new PrivateChatPlayer();
                        m_PCP.Sender_Name = saveString;
                        // For an own message, the face comes from Now_Private_FacePhoto, which
                        // S_PRIVATE_SEARCH_PLAYER fills before a chat with a new peer is entered.
                        if (m_privatechat.name == User.instance.userData.NickName) {
                            m_PCP.Sender_Facephoto = User.instance.chatRoomData.Now_Private_FacePhoto;
                        } else {
                            m_PCP.Sender_Facephoto = m_privatechat.facephoto;
                        }
                        m_PCP.AddSender_Message(m_chattype, m_privatechat.words);
                        m_PrivateChatGroup.m_PrivateChatPlayerList.Add(m_PCP);
                    }
                    if (m_PrivateChatGroup.m_PrivateChatList.activeSelf) {
                        m_PrivateChatGroup.AddChatToList(saveString, m_privatechat.words,m_privatechat.facephoto);
                    }
                    // The open room is redrawn only when the line belongs to the peer on screen or
                    // was sent by this client.
                    if (m_PrivateChatGroup.m_PrivateChatRoom.activeSelf) {//如果私密聊天室有開
                        if (saveString == m_PrivateChatGroup.m_strPlayerName || m_chattype == chatType.Client) { //新增訊息是現在視窗的或別人發訊
                            m_PrivateChatGroup.showAllPrivateChat_Message(true,false);
                        }
                    }
                    // The unread count is updated for every private line, whichever page is
                    // showing.
                    m_PrivateChatGroup.UpdateNewChatCount();
                    if (!isOpen) {
                        UIManager.instance.ShowUI<RemindChatWindow>().ReceiverMessage(m_privatechat.listeners, m_privatechat.name, m_privatechat.words, ChatRoomType.PRIVATE);;
                    }
                }
                break;
            case MessageTypeID.S_TIMER_UPDATE_CHANNEL_ALL_INFO:
                ChatChannelDataMessage m_channel_data_list = gea.data as ChatChannelDataMessage;
                // Entries are sorted by channel id before being copied into a dictionary, then
                // split: ids below 900 update channel info and options, and other ids update group
                // member counts.
                Dictionary<int, ChannelInfo> dict = m_channel_data_list.channelData
                   .OrderBy(Data => Data.Key)
                   .ToDictionary(keyvalue => keyvalue.Key, keyvalue => keyvalue.Value);
                // The public group list is rebuilt from scratch on every update, so groups missing
                // from this message disappear from it.
                User.instance.chatRoomData.m_PublicGroupList = new List<ChannelInfo>();
                foreach (KeyValuePair<int, ChannelInfo> keyvalue in dict) {
                    if (keyvalue.Key < 900) {
                        ChannelInfo saveData = keyvalue.Value;
                        User.instance.chatRoomData.UpdateChannelInfo(saveData);
                        m_ChatGroup.UpdateChannelOption(saveData.channelID);
                    } else {
                        int tmpkey = keyvalue.Key;
                        ChannelInfo saveData = keyvalue.Value;
                        m_GroupsGroup.Update_GroupsMemberCount(tmpkey, saveData.length);
                        User.instance.chatRoomData.m_PublicGroupList.Add(saveData);
                        // Any of the player's own groups with the same id is replaced with the
                        // fresh ChannelInfo, keeping its slot in the list.
                        for (int i = 0; i < User.instance.chatRoomData.m_PlayerGroupList.Count; i++) {
                            if (User.instance.chatRoomData.m_PlayerGroupList[i].channelID == tmpkey) {
                                User.instance.chatRoomData.m_PlayerGroupList[i] = keyvalue.Value;
                            }
                        }
                    }
                }
                break;
            case MessageTypeID.S_OWN_CHANNEL_CLOSE:

                ChatMessage m_close = gea.data as ChatMessage;
                // Only a player who does not own the channel sees string 30143 and is sent back
                // through LinkToChannel, which sends a join request with no payload.
                if (!User.instance.chatRoomData.Channel_Owner) {
                    MessageBoxUI msg = UIManager.instance.GetUI<MessageBoxUI>();
                    string str = StringTable_AMFConfig.instance.GetString(30143);
                    msg.ShowChatWindow(str, MessageBoxType.BOX_OK);
                    LinkToChannel();
                }
                break;
            case MessageTypeID.S_PRIVATE_SEARCH_PLAYER:

                ChatMessage m_prisearch = gea.data as ChatMessage;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_prisearch.errorCode.ToString(), MessageBoxPos.Chat)) {
                    // The face photo is stored before the room opens, so the first own message to
                    // this peer can use it when a new history entry is created.
                    User.instance.chatRoomData.Now_Private_FacePhoto = m_prisearch.facephoto;
                    m_PrivateChatGroup.EnterPrivateChatRoom_ByList(m_prisearch.listeners);
                }
                break;
            // On success, fills the player info panel with the returned name, level, vip, parsed
            // gold and face photo.
            case MessageTypeID.S_SEARCH_PLAYER_INFO:
                ChatSearchResponse searchresponse = gea.data as ChatSearchResponse;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(searchresponse.errorCode.ToString(), MessageBoxPos.Chat)) {
                    m_PlayerInformationGroup.SetPlayerInfo(searchresponse.name, searchresponse.level, searchresponse.vip, CoinConversion.Parse(searchresponse.goldCoin), searchresponse.facePhoto);
                }
                break;
            case MessageTypeID.S_SEARCH_PLAYER_LIST:
                SearchPlayerListResponse m_searchlist = gea.data as SearchPlayerListResponse;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_searchlist.errorCode.ToString(), MessageBoxPos.Chat)) {
                    m_FriendGroup.UpdateSearchPlayerList(m_searchlist.playerInfolist);
                }
                break;
            // A read receipt is always saved locally on success. The UI is updated only when the
            // private room with that same nickname is open.
            case MessageTypeID.S_CHAT_READ_TIME:
                ChatReadTimeInfo rti = gea.data as ChatReadTimeInfo;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(rti.errorCode.ToString(), MessageBoxPos.Chat)) {
                    SQLiteManager.Instance.ChatReadByOther(rti.nickName, rti.readTime);
                    if (m_PrivateChatGroup.m_PrivateChatRoom.activeSelf && m_PrivateChatGroup.m_strPlayerName == rti.nickName) { //InChatroom
                        m_PrivateChatGroup.UpdateChatRead(rti.readTime);
                        m_Private_ChatRoom.UpdateChatRead(rti.readTime);
                    }
                }
                break;
            // Passes the built red packet to the group room so it can be shown.
            case MessageTypeID.S_BUILDHOBOGIFT_RESPONSE:

                HonboBuildResponse m_buildhobo = gea.data as HonboBuildResponse;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_buildhobo.getErrorCode().ToString(), MessageBoxPos.Chat)) {
                    m_Groups_ChatRoom.SetRedMoneyInfo(m_buildhobo);
                }
                break;
            // A successful draw plays the coin sound, then updates the packet's remaining count
            // and records the winner and amount in the group page.
            case MessageTypeID.S_CUSTOMLUCKDRAW_RESPONSE:

                HonboCustomLuckyDrawResponse m_customhobo = gea.data as HonboCustomLuckyDrawResponse;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_customhobo.getErrorCode().ToString(), MessageBoxPos.Chat)) {
                    AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin);

                    m_Groups_ChatRoom.UpdateRedMoneyRemainCount(m_customhobo.getHonboid(), m_customhobo.getHonbocount());
                    m_GroupsGroup.GetRedMoney(m_customhobo.getGroupid(), m_customhobo.getNickname(), m_customhobo.getMoney());
                }
                break;
            case MessageTypeID.S_OFFICIALDRAW_RESPONSE:
                // Replies that arrive after a DRAW broadcast, or before any RUSH broadcast, are
                // dropped with a return that ends this event's handling.
                if (!isRushRedMoney) {
                    return;
                }
                HonboOfficialDrawResponse m_officialhobo = gea.data as HonboOfficialDrawResponse;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_officialhobo.getErrorCode().ToString(), MessageBoxPos.Chat)) {
                    // A zero or negative amount shows the empty-packet state and stops; the coin
                    // effects below run only for a positive amount.
                    if (m_officialhobo.getMoney() <= 0) {
                        UIManager.instance.GetUI<OfficialRedMoney>().ShowRedMoneyIsZero();
                        return;
                    }
                    MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();
                    // The coin burst, the falling coins and the amount popup all start from the
                    // red-packet panel's transform, and then the panel is hidden. The popup amount
                    // uses "N0" grouping.
                    UIManager.instance.GetUI<MainStageUI>().Coinpool.GetComponent<Coinpool>().Borneffect(UIManager.instance.GetUI<OfficialRedMoney>().UIGameObject.transform);
                    UIManager.instance.GetUI<MainStageUI>().Coinpool.GetComponent<Coinpool>().CoinInit(m_officialhobo.getMoney(), UIManager.instance.GetUI<OfficialRedMoney>().UIGameObject.transform);
                    UIManager.instance.GetUI<MainStageUI>().Coinpool.GetComponent<Coinpool>().moneypopout(m_officialhobo.getMoney().ToString("N0"), UIManager.instance.GetUI<OfficialRedMoney>().UIGameObject.transform, true);
                    UIManager.instance.GetUI<OfficialRedMoney>().hideUI();
                } else {
                    // On a failed draw, the empty-packet state is shown only when
                    // IsUIExistAndActive reports the panel, so a hidden panel is not reopened.
                    if (UIManager.instance.IsUIExistAndActive<OfficialRedMoney>()) {
                        UIManager.instance.GetUI<OfficialRedMoney>().ShowRedMoneyIsZero();
                    }
                }
                break;
            case MessageTypeID.S_OFFICIAL_BROCAST_RESPONSE:
                HonboOfficialActiveBrocastResponse m_officialbrocasthobo = gea.data as HonboOfficialActiveBrocastResponse;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_officialbrocasthobo.getErrorCode().ToString(), MessageBoxPos.Chat)) {
                    // Kind 1 starts the countdown in the public room. Kind 2 opens a packet, whose
                    // sub-kind decides which panel opens and what isRushRedMoney becomes.
                    if (m_officialbrocasthobo.getType() == 1) {
                        m_PublicChannel_ChatRoom.UpdateOfficialRedMoneyCountDown(m_officialbrocasthobo.getStarttime());
                        
                    } else if (m_officialbrocasthobo.getType() == 2) {
                        if (m_officialbrocasthobo.getHonboType() == "RUSH") {
                            OfficialRedMoney.ShowRedMoney(m_officialbrocasthobo.getHonboid(), m_officialbrocasthobo.getHonbosec(), m_officialbrocasthobo.getHonbocount());
                            isRushRedMoney = true;
                        } else if (m_officialbrocasthobo.getHonboType() == "DRAW") {
                            // A DRAW packet opens with fixed arguments 5f and 1 rather than values
                            // from the broadcast.
                            RotteryRedMoney.ShowRedMoney(m_officialbrocasthobo.getHonboid(), 5f, 1);
                            isRushRedMoney = false;
                        }
                    }
                }
                break;
            case MessageTypeID.S_OFFICIAL_BULLET_RESPONSE:
                HonboOfficialBulletResponse m_officialbulletresponse = gea.data as HonboOfficialBulletResponse;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(m_officialbulletresponse.getErrorCode().ToString(), MessageBoxPos.Chat)) {
                    Debuger.LogWarning("-------[" + User.instance.Game2ServerTime + "]----------");
                    List<OfficialDrawData> list = m_officialbulletresponse.getList();
                    for (int i = 0; i < list.Count; i++) {
                        Debuger.LogWarning("紅包: " + i);

                        // Each winner becomes one scrolling bullet: string 6008701 formatted with
                        // the nickname, the money with thousands separators (1234567 gives
                        // "1,234,567") and the raw money.
                        string bullet_string = string.Format(StringTable_AMFConfig.instance.GetString(6008701), list[i].nickname, list[i].money.ToString("#,0"), list[i].money);
                        TextBullet.AddBullet(bullet_string);
                    }
                    Debuger.LogWarning("-------[ 結束 ]----------");
                }
                break;
            case MessageTypeID.S_CUSTOM_HONBODATA_GROUPID:
                //群組紅包
                HonboCustomHonboByGroupidResponse m_customhobobygroupid = gea.data as HonboCustomHonboByGroupidResponse;
                // This case tests the error code against 1 directly instead of calling
                // CheckReturnSucess. Any other code is only logged.
                if (m_customhobobygroupid.getErrorCode() == 1) {
                    List<CustomSimpleData> dataList = m_customhobobygroupid.getData();
                    for (int i = 0; i < dataList.Count; i++) {
                        m_Groups_ChatRoom.SetRedMoneyInfo(dataList[i]);
                    }
                } else {
                    Debuger.Log("群組紅包狀態:" + m_customhobobygroupid.getErrorCode().ToString());
                }
                break;

            // A customer service reply is saved locally with this player as listener and the GM
            // face, then added to the service history as a server message.
            case MessageTypeID.S_SERVICE_SYS_RESPONSE:
                ChatServiceResponse m_saveData = gea.data as ChatServiceResponse;

                string m_leaverName = m_saveData.getName();
                string m_leaverSaveMsg = m_saveData.getMsg();
                ChatMsg receiver_msg = new ChatMsg();
                receiver_msg.Content = m_leaverSaveMsg;
                receiver_msg.UseName = m_leaverName;

                ChatMessage m_saveChatData = new ChatMessage(m_saveData.getName(), m_leaverSaveMsg, User.instance.userData.NickName, 0, "head_GM00");
                SQLiteManager.Instance.SaveChatData(m_saveChatData, false, true);
                m_OnlineServiceGroup.customer.AddSender_Message(chatType.Server, m_leaverSaveMsg, m_saveData.getTime(), true, true, m_leaverName);
                // If the service page is on screen in an open window, the chat is simply redrawn.
                // Otherwise the unread count, the overall badge and a sound are updated, and a
                // visible page in a closed window is redrawn too.
                if (m_OnlineServiceGroup.m_gGroup_OnlineService.activeInHierarchy && isOpen) {
                    m_OnlineServiceGroup.ShowServiceChat(true,false);
                } else {
                    m_OnlineServiceGroup.UpdateNewChatCount();
                    UpdateAllChatRemind();
                    if (isOpen) {
                        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_msgic, true);
                    } else {
                        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_newmsg, true);
                    }
                    if (m_OnlineServiceGroup.m_gGroup_OnlineService.activeInHierarchy && !isOpen) {
                        m_OnlineServiceGroup.ShowServiceChat(true,false);
                    }
                }
                // A closed window also gets a SERVICE reminder popup, whichever branch ran above.
                if (!isOpen) {
                    UIManager.instance.ShowUI<RemindChatWindow>().ReceiverMessage(string.Empty, m_saveData.getName(), m_saveData.getMsg(), ChatRoomType.SERVICE);
                }

                //客服
                break;

            // Fills the public room with the recent history asked for in init. A code other than 1
            // is logged and nothing is shown.
            case MessageTypeID.S_GET_PUBLIC_LATEST_MESSAGES_RESPONSE:
                SGetPublicLatestMessagesResponse response = gea.data as SGetPublicLatestMessagesResponse;
                if (response.getErrorCode() != 1) {
                    Debuger.Log("取得最新30則狀態 :" + response.getErrorCode().ToString());
                    break;
                }
                List<ChatMessage> list_history = response.getLatestMessages();
                foreach (ChatMessage chatHistory in list_history) {
                    ChatMsg chatmsg = new ChatMsg();
                    // Ordinary entries missing words, name or face, or with a nowTime of 0, are
                    // skipped. Announcements get their text from SetChatMsgContent, string 21801
                    // as the name and the GM face.
                    if (!chatHistory.isAnnouncement) {
                        if (chatHistory != null) {
                            if (chatHistory.words == string.Empty
                                || chatHistory.name == string.Empty
                                || chatHistory.facephoto == string.Empty
                                || chatHistory.nowTime == 0) {
                                continue;
                            }
                            chatmsg.Content = chatHistory.words;
                            chatmsg.UseName = chatHistory.name;
                            chatmsg.Facephoto = chatHistory.facephoto;
                        }
                    } else {
                        chatmsg.Content = m_ChatGroup.SetChatMsgContent(chatHistory.announcementInfo);
                        chatmsg.UseName = StringTable_AMFConfig.instance.GetString(21801);
                        chatmsg.Facephoto = "head_GM00";
                    }
                    // Entries whose name equals this player's nickname are drawn as the client's
                    // own lines; all others are drawn as public server chat.
                    chatType type = chatHistory.name == User.instance.userData.NickName ? chatType.Client : chatType.ServerChat_Public;
                    m_PublicChannel_ChatRoom.Auto_OnChatMsg(chatmsg, type, chatHistory.nowTime, true);
                }
                // The subscriber runs after every entry is in the room, and only then does the
                // room jump to the bottom.
                if (ChangeChannelCallBack != null)
                    ChangeChannelCallBack();
                m_PublicChannel_ChatRoom.JumpToBottom();
                break;
        }
    }

    /// <summary>
    /// Unregisters this window from the message ids it listens for.
    /// </summary>
    public void removeAllEventListener() {
        removeEventListener(MessageTypeID.S_CHANNEL_JOIN, this);
        removeEventListener(MessageTypeID.S_CHANNEL_CHAT, this);
        removeEventListener(MessageTypeID.S_CHANNEL_CHANGE, this);
        removeEventListener(MessageTypeID.S_CHANNEL_PLAYER_LIST, this);
        removeEventListener(MessageTypeID.S_PRIVATE_CHAT, this);
        removeEventListener(MessageTypeID.S_TIMER_UPDATE_CHANNEL_ALL_INFO, this);
        removeEventListener(MessageTypeID.S_TIMER_UPDATE_PLAYER_INFO, this);
        removeEventListener(MessageTypeID.S_CREATE_OWN_CHANNEL, this);
        removeEventListener(MessageTypeID.S_GET_SOCIAL_LIST, this);
        removeEventListener(MessageTypeID.S_SOCIAL_CHANGE, this);
        removeEventListener(MessageTypeID.S_SOCIAL_ADMITTED, this);
        removeEventListener(MessageTypeID.S_SOCIAL_IS_ONLINE, this);
        removeEventListener(MessageTypeID.S_OWN_CHANNEL_CLOSE, this);
        removeEventListener(MessageTypeID.S_PRIVATE_SEARCH_PLAYER, this);
        removeEventListener(MessageTypeID.S_SEARCH_PLAYER_INFO, this);
        removeEventListener(MessageTypeID.S_SEARCH_PLAYER_LIST, this);
        removeEventListener(MessageTypeID.S_CREATE_GROUP, this);
        removeEventListener(MessageTypeID.S_JOIN_GROUP, this);
        removeEventListener(MessageTypeID.S_LEAVE_GROUP, this);
        removeEventListener(MessageTypeID.S_GROUP_CLOSE_NOTIFY, this);
        removeEventListener(MessageTypeID.S_INVITE_GROUP, this);
        removeEventListener(MessageTypeID.S_INVITE_INFO, this);
        removeEventListener(MessageTypeID.S_KICK_MEMBER, this);
        removeEventListener(MessageTypeID.S_KICK_LEAVE_GROUP, this);
        removeEventListener(MessageTypeID.S_GET_PRIVATE_CHAT_LIST, this);
        removeEventListener(MessageTypeID.S_GET_PLAYER_GROUP_LIST, this);
        removeEventListener(MessageTypeID.S_GET_PLAYER_GROUP_LIST_ONLY, this);
        removeEventListener(MessageTypeID.S_PRIVATE_ONLINE_OFFLINE_NOTIFY, this);
        removeEventListener(MessageTypeID.S_GET_OFFLINE_MESSAGE_LIST, this);
        removeEventListener(MessageTypeID.S_CANCEL_INVITE_MESSAGE, this);
        removeEventListener(MessageTypeID.S_GROUP_JOIN_LEAVE_NOTIFY, this);
        removeEventListener(MessageTypeID.S_CHAT_READ_TIME, this);
        removeEventListener(MessageTypeID.S_BUILDHOBOGIFT_RESPONSE, this);
        removeEventListener(MessageTypeID.S_CUSTOMLUCKDRAW_RESPONSE, this);
        removeEventListener(MessageTypeID.S_OFFICIALDRAW_RESPONSE, this);
        removeEventListener(MessageTypeID.S_OFFICIAL_BROCAST_RESPONSE, this);
        removeEventListener(MessageTypeID.S_OFFICIAL_BULLET_RESPONSE, this);
        removeEventListener(MessageTypeID.S_CUSTOM_HONBODATA_GROUPID, this);
        removeEventListener(MessageTypeID.S_SERVICE_SYS_RESPONSE, this);
        removeEventListener(MessageTypeID.S_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE, this);
        removeEventListener(MessageTypeID.S_GET_PUBLIC_LATEST_MESSAGES_RESPONSE, this);
    }

    /// <summary>
    /// Registers this window for every id that it or its helpers handle. MessageQueueHandle gives
    /// each queued event to the helpers as well, which is why group, social and offline ids appear
    /// here.
    /// </summary>
    private void addAllEventListener() {
        addEventListener(MessageTypeID.S_CHANNEL_JOIN, this);
        addEventListener(MessageTypeID.S_CHANNEL_CHAT, this);
        addEventListener(MessageTypeID.S_CHANNEL_CHANGE, this);
        addEventListener(MessageTypeID.S_CHANNEL_PLAYER_LIST, this);
        addEventListener(MessageTypeID.S_PRIVATE_CHAT, this);
        addEventListener(MessageTypeID.S_TIMER_UPDATE_CHANNEL_ALL_INFO, this);
        addEventListener(MessageTypeID.S_TIMER_UPDATE_PLAYER_INFO, this);
        addEventListener(MessageTypeID.S_CREATE_OWN_CHANNEL, this);
        addEventListener(MessageTypeID.S_GET_SOCIAL_LIST, this);
        addEventListener(MessageTypeID.S_SOCIAL_CHANGE, this);
        addEventListener(MessageTypeID.S_SOCIAL_ADMITTED, this);
        addEventListener(MessageTypeID.S_SOCIAL_IS_ONLINE, this);
        addEventListener(MessageTypeID.S_OWN_CHANNEL_CLOSE, this);
        addEventListener(MessageTypeID.S_PRIVATE_SEARCH_PLAYER, this);
        addEventListener(MessageTypeID.S_SEARCH_PLAYER_INFO, this);
        addEventListener(MessageTypeID.S_SEARCH_PLAYER_LIST, this);
        addEventListener(MessageTypeID.S_CREATE_GROUP, this);
        addEventListener(MessageTypeID.S_CREATE_GROUP, this);
        addEventListener(MessageTypeID.S_JOIN_GROUP, this);
        addEventListener(MessageTypeID.S_LEAVE_GROUP, this);
        addEventListener(MessageTypeID.S_GROUP_CLOSE_NOTIFY, this);
        addEventListener(MessageTypeID.S_INVITE_GROUP, this);
        addEventListener(MessageTypeID.S_INVITE_INFO, this);
        addEventListener(MessageTypeID.S_KICK_MEMBER, this);
        addEventListener(MessageTypeID.S_KICK_LEAVE_GROUP, this);
        addEventListener(MessageTypeID.S_GET_PRIVATE_CHAT_LIST, this);
        addEventListener(MessageTypeID.S_GET_PLAYER_GROUP_LIST, this);
        addEventListener(MessageTypeID.S_GET_PLAYER_GROUP_LIST_ONLY, this);
        addEventListener(MessageTypeID.S_PRIVATE_ONLINE_OFFLINE_NOTIFY, this);
        addEventListener(MessageTypeID.S_GET_OFFLINE_MESSAGE_LIST, this);
        addEventListener(MessageTypeID.S_CANCEL_INVITE_MESSAGE, this);
        addEventListener(MessageTypeID.S_GET_PLAYER_INVITE_MESSAGE, this);
        addEventListener(MessageTypeID.S_GROUP_JOIN_LEAVE_NOTIFY, this);
        addEventListener(MessageTypeID.S_CHAT_READ_TIME, this);
        addEventListener(MessageTypeID.S_BUILDHOBOGIFT_RESPONSE, this);
        addEventListener(MessageTypeID.S_CUSTOMLUCKDRAW_RESPONSE, this);
        addEventListener(MessageTypeID.S_OFFICIALDRAW_RESPONSE, this);
        addEventListener(MessageTypeID.S_OFFICIAL_BROCAST_RESPONSE, this);
        addEventListener(MessageTypeID.S_OFFICIAL_BULLET_RESPONSE, this);
        addEventListener(MessageTypeID.S_CUSTOM_HONBODATA_GROUPID, this);
        addEventListener(MessageTypeID.S_SERVICE_SYS_RESPONSE, this);
        addEventListener(MessageTypeID.S_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE, this);
        addEventListener(MessageTypeID.S_GET_PUBLIC_LATEST_MESSAGES_RESPONSE, this);
    }

    /// <summary>
    /// Turns the official broadcast and bullet messages on or off together.
    /// </summary>
    public void Set_S_OFFICIAL_BROCAST_RESPONSE(bool enable) {
        if (enable) {
            addEventListener(MessageTypeID.S_OFFICIAL_BROCAST_RESPONSE, this);
            addEventListener(MessageTypeID.S_OFFICIAL_BULLET_RESPONSE, this);
        } else {
            removeEventListener(MessageTypeID.S_OFFICIAL_BROCAST_RESPONSE, this);
            removeEventListener(MessageTypeID.S_OFFICIAL_BULLET_RESPONSE, this);
        }
    }

    /// <summary>
    /// Returns a new list without the entries whose getName equals name. A null or empty input
    /// gives an empty list, never null.
    /// </summary>
    List<PlayerChatData> except_from_playerList(string name, List<PlayerChatData> list_data) {
        List<PlayerChatData> returnlist = new List<PlayerChatData>();
        if (list_data != null && list_data.Count > 0) {
            returnlist = list_data.Where(_tmp => _tmp.getName() != name).ToList();
        }
        return returnlist;
    }

    void update_player_info(GameEventArgs gea) {
        // Skipped until S_CHANNEL_PLAYER_LIST has stored a list, so early timer updates are
        // ignored.
        if (User.instance.chatRoomData.playerDataList == null) {
            return;
        }
        ChatChannelDataMessage m_list = gea.data as ChatChannelDataMessage;
        bool haveplayer = false;
        // The player list page is refreshed with this client left out, and then its search results
        // are refreshed.
        List<PlayerChatData> old_list=except_from_playerList(User.instance.userData.NickName, m_list.playerList);
        m_PlayerListGroup.UpdatePlayerList(old_list);
        m_PlayerListGroup.search_refresh();
        // Checks whether any updated player is in the current group.
        foreach (PlayerChatData player in m_list.playerList) {
            if (player.getChannelID() == User.instance.chatRoomData.Groups_id_now) {
                haveplayer = true;
            }
        }
        // The group member list is fetched again only when it is showing and one of its members
        // appears in this update.
        if (m_GroupsGroup.m_GroupsMemberList.isShow() && haveplayer) {
            m_GroupsGroup.m_GroupsMemberList.GetGroupsMemberList();
        }
    }

    #endregion
}
