/*
 * Drives the chat window's friend panel, which has three pages: a friend page with two collapsible
 * infinite scrolls (friends and pending requests), a blacklist page on a separate scroll, and a
 * player search page whose result rows are instantiated directly under the friend panel. The
 * constructor must run first, since init resolves every child object by fixed path and hooks up
 * the buttons and search bars. The data lives in the friendList, admittedList and ignoreList of
 * User.instance.chatRoomData. MessageQueueHandle receives server messages and changes those lists,
 * and then refreshes the visible views through UpdateFriendList, InitBlackListScroll or Reload.
 * m_NowPageType and isSearching decide which of those refreshes actually run.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Group_Friend
{
    /// <summary>
    /// Stored in m_NowPageType by OpenPage. Handlers compare against it to decide whether a data
    /// change should rebuild the visible list.
    /// </summary>
    public enum PageType
    {
        FRIEND,         //好友列表
        BLACKFRIEND,    //黑名单
        SEARCHPLAYER,   //玩家搜索
    }

    /// <summary>
    /// Selects which of the two friend-page scrolls InitFriendScroll fills, and which data list and
    /// prefab it uses.
    /// </summary>
    public enum FriendListType
    {
        Friend,         //好友列表
        WaitAdd,        //待通过
    }
    #region 變數

    /// <summary>
    /// Root passed to the constructor. Every lookup in init starts from its "GroupMask/Group/"
    /// child path.
    /// </summary>
    public GameObject          m_ChatWindowObj;
    private ChatWindow         m_ChatWindow;
    private GameObject         m_GroupFriendObj;           //聊天窗口好友群组   
    private GameObject         m_AddFriendBtn;             //添加好友按鈕
    private GameObject         m_BlackFriendListBtn;       //查詢黑名單按鈕
    private GameObject         m_ReturnBtn;                //翻頁返回好友列表按鈕
    private GameObject         m_SearchPlayerBtn;          //玩家搜索按鈕
    private Transform          m_FriendPanel;              //好友列表的panel對象
    private GameObject         m_TitleRemindObj;           //好友待通過提示圖標對象
    private Text               m_TitleRemindCount;         //好友待通過提示次數
    private InputField         m_FriendSearchBar;          //好搜索框
    private InputField         m_BlackFriendSearchBar;     //黑名單搜索框
    private InputField         m_PlayerSearchBar;          //玩家搜索框

    /// <summary>
    /// Written only by OpenPage. Until the first OpenPage call it holds the enum default, FRIEND.
    /// </summary>
    private PageType           m_NowPageType;

    private GameObject         m_Title_Friend;             //好友列表標題
    private GameObject         m_Title_WaitAdd;            //待通过列表标题
    private GameObject         m_Arrow_Friend;             //好友列表箭頭
    private GameObject         m_Arrow_WaitAdd;            //待通过列表箭头

    /// <summary>
    /// Euler angles for a collapsed list's arrow (180 degrees about Z). An open list's arrow is set
    /// back to zero rotation.
    /// </summary>
    private Vector3            m_CloseListArrowRotation = new Vector3(0, 0, 180); //箭頭旋轉度數
   
    private GameObject         m_FriendPrefab;                     //FrameFriend prefab
    private GameObject         m_WaitAddFriendPrefab;              //FrameWaitAdd prefab
    private GameObject         m_BlackFriendPrefab;                //黑名单 prefab
    private GameObject         m_SearchPlayerPrefab;               //玩家搜索 prefab

    /// <summary>
    /// Number of new pending requests shown on the ChatWindow badge. UpdateWaitAddCount caps it at
    /// 999, and show() resets it to 0.
    /// </summary>
    private int                m_WaitFriend_NewCount;              //好友待通过列表新的个数

    /// <summary>
    /// Static, so every instance shares it. ResetScrollGridSize compares it with "HOR" and "VER" in
    /// addition to the device orientation.
    /// </summary>
    public static string Direction = "HOR";                        //聊天室横竖屏参数 既 HOR VER
    /// <summary>
    /// Open flags for the two collapsible lists. The arrow handlers read them to toggle. OpenPage
    /// sets both to true, and CloseAllScrollGird sets both to false.
    /// </summary>
    private bool               m_isFriendListOpen = true;
    private bool               m_isWaitAddListOpen = true;
    /// <summary>
    /// Set by UpdateSearchPlayerList once result rows exist and cleared by ClearFriendObjList.
    /// MessageQueueHandle checks it to refresh result rows after a social change.
    /// </summary>
    private bool               m_isSearchPlayerPage;
    /// <summary>
    /// Rows instantiated outside the infinite scrolls, parented straight to m_FriendPanel: search
    /// results and rows made by UpdateFriendData. ClearFriendObjList destroys them and replaces the
    /// list.
    /// </summary>
    private List<GameObject>   m_FriendObjList = new List<GameObject>();


    //Scroll  
    public ScrollRect m_ScrollRect;
    /// <summary>
    /// The single scroll used by the blacklist page. m_content is its row container, and
    /// m_scrollgrid is its object, which OpenPage shows only on BLACKFRIEND.
    /// </summary>
    private InfiniteScroll m_scroll;
    private Scrollbar m_scrollbar;
    private GameObject m_content;
    private GameObject m_scrollgrid;
    /// <summary>
    /// SlideDetecter2 components collected from the friend scroll rows (slides) and the pending
    /// scroll rows (waitslides) in InitFriendScroll. InitFriendListPos and InstantBack walk them.
    /// </summary>
    List<SlideDetecter2> slides=new List<SlideDetecter2>();
    List<SlideDetecter2> waitslides = new List<SlideDetecter2>();
    private InfiniteScroll Friendscroll;        //好友列表的滚
    private GameObject Friendscroll_content;    //好友列表的滚content
    private Scrollbar Friendscrollbar;          //好友列表的滚动条

    private InfiniteScroll WaitAddscroll;        //待通过列表的滚
    private GameObject WaitAddscroll_content;    //待通过列表的滚content
    private Scrollbar WaitAddscrollbar;          //待通过列表的滚动条

    //位置參數
    float y_onlyone_horizon    = -278.25f;            //只有一個scrollgrid(綫條以上),橫屏,(布局y值)
    float height_onlyone_horizon = 540.5f;           //只有一個scrollgrid(綫條以上),橫屏,(布局高度)

    float y_second_horizon = -308.25f;               //兩個scrollgrid(綫條在中間),橫屏,(布局y值)
    float height_second_horizon = 472.5f;            //兩個scrollgrid(綫條在中間),橫屏,(布局高度)
   
    float y_onlyone_vertical = -278.25f;                //只有一個scrollgrid(綫條以上),豎屏,(布局y值)
    float height_onlyone_vertical = 1094.5f;            //只有一個scrollgrid(綫條以上),豎屏,(布局高度)

    float y_second_vertical = -308.25f;                 //兩個scrollgrid(綫條在中間),豎屏,(布局y值)
    float height_second_vertical = 1032.5f;             //兩個scrollgrid(綫條在中間),豎屏,(布局高度)

    /// <summary>
    /// Set by ShowSearch and cleared by ShowAll and OpenPage. While it is true, UpdateFriendList
    /// and InitFriendScroll return early, so a rebuild cannot overwrite the filtered results.
    /// </summary>
    bool isSearching;//true 表示搜索模式
    #endregion

    /// <summary>
    /// The ChatWindow is fetched before init because init reads that window's remind badge objects.
    /// </summary>
    public Group_Friend(GameObject chatWindow)
    {
        m_ChatWindowObj = chatWindow;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        init();
    }
    #region init

    /// <summary>
    /// Resolves every object by hard-coded child path. Unity's Transform.Find returns null for a
    /// missing path, so a renamed child makes the following .gameObject or GetComponent access
    /// throw.
    /// </summary>
    void init()
    {
        string assignPath = "GroupMask/Group/";
        m_GroupFriendObj = m_ChatWindowObj.transform.Find(assignPath+"Group_FriendList").gameObject;

        m_AddFriendBtn = m_GroupFriendObj.transform.Find("FunctionBar/AddFriend").gameObject;
        m_BlackFriendListBtn = m_GroupFriendObj.transform.Find("FunctionBar/BlackList").gameObject;
        m_ReturnBtn = m_GroupFriendObj.transform.Find("FunctionBar/Back").gameObject;
        m_FriendPanel = m_GroupFriendObj.transform.Find("FriendList/Layout/Panel");

        m_Title_Friend = m_FriendPanel.Find("Title_Friend").gameObject;
        m_Title_WaitAdd= m_FriendPanel.Find("Title_WaitAdd").gameObject;
        m_Arrow_Friend = m_Title_Friend.transform.Find("Arrow").gameObject;
        m_Arrow_WaitAdd=  m_Title_WaitAdd.transform.Find("Arrow").gameObject;
        m_ScrollRect=m_GroupFriendObj.transform.Find("FriendList/Layout").GetComponent<ScrollRect>();
        m_FriendSearchBar = m_GroupFriendObj.transform.Find("FunctionBar/SearchFriend").GetComponent<InputField>();
        m_BlackFriendSearchBar = m_GroupFriendObj.transform.Find("FunctionBar/SearchBlackFriend").GetComponent<InputField>();
        // The remind badge belongs to ChatWindow and is only referenced here. It starts hidden
        // until UpdateWaitAddCount decides otherwise.
        m_TitleRemindCount = m_ChatWindow.m_FriendRemindCount;
        m_TitleRemindObj = m_ChatWindow.m_FriendRemind;
        m_TitleRemindObj.SetActive(false);

        //scroll        
        m_scroll = m_GroupFriendObj.transform.Find("FriendList/Layout/ScrollGrid").GetComponent<InfiniteScroll>();
        m_scrollbar = m_GroupFriendObj.transform.Find("FriendList/Layout/ScrollGrid/Scrollbar").GetComponent<Scrollbar>();
        m_content = m_scroll.transform.Find("Viewport/Content").gameObject;
        m_scrollgrid = m_scroll.gameObject;

        Friendscroll = m_FriendPanel.Find("Friend_ScrollGrid").GetComponent<InfiniteScroll>();
        Friendscroll_content = Friendscroll.transform.Find("Viewport/Content").gameObject;
        Friendscrollbar = Friendscroll.transform.Find("Scrollbar").GetComponent<Scrollbar>();

        WaitAddscroll = m_FriendPanel.Find("WaitAdd_ScrollGrid").GetComponent<InfiniteScroll>();
        WaitAddscroll_content = WaitAddscroll.transform.Find("Viewport/Content").gameObject;
        WaitAddscrollbar = WaitAddscroll.transform.Find("Scrollbar").GetComponent<Scrollbar>();
        

        //按鈕事件
        EventTriggerListener.Get(m_BlackFriendListBtn).onClick += OpenBlackFriendPage;
        ButtonEffectSoundListener.SetButtonSound(m_BlackFriendListBtn, EffectSound.UI_Page, EffectSound.None);

        EventTriggerListener.Get(m_ReturnBtn).onClick += OpenFriendListPage;
        ButtonEffectSoundListener.SetButtonSound(m_ReturnBtn, EffectSound.UI_Page, EffectSound.None);

        EventTriggerListener.Get(m_AddFriendBtn).onClick += OpenSearchPlayerPage;
        ButtonEffectSoundListener.SetButtonSound(m_AddFriendBtn, EffectSound.UI_Page, EffectSound.None);

        EventTriggerListener.Get(m_Arrow_Friend).onClick += FriendListArrowClick;
        ButtonEffectSoundListener.SetButtonSound(m_Arrow_Friend, EffectSound.UI_Pick, EffectSound.None);

        EventTriggerListener.Get(m_Arrow_WaitAdd).onClick += WaitAddListArrowClick;
        ButtonEffectSoundListener.SetButtonSound(m_Arrow_WaitAdd, EffectSound.UI_Pick, EffectSound.None);

        // Must run before any OpenPage call, because OpenPage toggles m_SearchPlayerBtn and
        // m_PlayerSearchBar.
        InitSearchPlayerPage();
        //prefab
        m_FriendPrefab =ResourceCenter.instance.getResource("FrameFriend", ".prefab", "Prefabs/ChatRoom/") as GameObject;
        m_WaitAddFriendPrefab= ResourceCenter.instance.getResource("FrameWaitAddFriend", ".prefab", "Prefabs/ChatRoom/") as GameObject;
        m_BlackFriendPrefab= ResourceCenter.instance.getResource("FrameBlackFriend", ".prefab", "Prefabs/ChatRoom/") as GameObject;
        m_SearchPlayerPrefab = ResourceCenter.instance.getResource("FrameFriendSearch", ".prefab", "Prefabs/ChatRoom/") as GameObject;

        // Adds one per pending request, so the badge starts at the admittedList count. For
        // example, 3 pending entries make the badge read "3".
        foreach (var item in User.instance.chatRoomData.admittedList)
        {
            m_WaitFriend_NewCount += 1;
        }
        UpdateWaitAddCount();

        // The friend and blacklist bars filter as the user types. The player bar instead waits for
        // its button (SearchPlayer).
        m_FriendSearchBar.onValueChange.AddListener(SearchFriend);
        m_BlackFriendSearchBar.onValueChange.AddListener(SearchBlackFriend);
    }

    //初始玩家搜索页面
    private void InitSearchPlayerPage()
    {
        m_SearchPlayerBtn = m_GroupFriendObj.transform.Find("FunctionBar/SearchPlayerBtn").gameObject;
        m_PlayerSearchBar = m_GroupFriendObj.transform.Find("FunctionBar/SearchPlayer").GetComponent<InputField>();
        EventTriggerListener.Get(m_SearchPlayerBtn).onClick += SearchPlayer;
        ButtonEffectSoundListener.SetButtonSound(m_SearchPlayerBtn, EffectSound.UI_Pick, EffectSound.None);

    }
    #endregion

    #region 页面比较基础呈现
    /// <summary>
    /// Clears the new-request count and hides the badge, builds the friend page, activates the
    /// panel, and then expands the friend scroll. OpenScrollGrid skips that last step when
    /// friendList is empty.
    /// </summary>
    public void show()
    {
        m_WaitFriend_NewCount = 0;
        UpdateWaitAddCount();
        // OpenFriendListPage ends by collapsing both lists, so the OpenScrollGrid call below is
        // what leaves the friend list expanded.
        OpenFriendListPage(null);
        m_GroupFriendObj.SetActive(true);
        OpenScrollGrid(Friendscroll);
    }
    public void hide()
    {
        m_GroupFriendObj.SetActive(false);
    }
    public bool isShow()
    {
        return m_GroupFriendObj.activeSelf;
    }

    public PageType GetNowPageType()
    {
        return m_NowPageType;
    }

    //恢复初始位置
    public void InitFriendListPos()
    {
        // Acts only on the friend and player search pages. For each visible scroll it calls
        // InitPos on every collected detector that is non-null and active. GetComponent yields
        // null for rows without a SlideDetecter2, and hidden recycled rows are skipped.
        if (m_NowPageType == PageType.FRIEND || m_NowPageType == PageType.SEARCHPLAYER)
        {
            if (Friendscroll.gameObject.activeSelf)
            {
                for (int i = 0; i < slides.Count; i++)
                {
                    if (slides[i] != null)
                    {
                        if (slides[i].gameObject.activeSelf)
                        {
                            slides[i].InitPos();
                        }
                    }
                }
            }
            if (WaitAddscroll.gameObject.activeSelf)
            {
                for (int i = 0; i < waitslides.Count; i++)
                {
                    if (waitslides[i] != null)
                    {
                        if (waitslides[i].gameObject.activeSelf)
                        {
                            waitslides[i].InitPos();
                        }
                    }
                }
            }
        }
    }

    public void InstantBack()
    {
        // Same walk as InitFriendListPos, but calls InstantBack on each detector. Reload and
        // DeleteFriend also call this, and on the blacklist page the page check makes it do
        // nothing.
        if (m_NowPageType == PageType.FRIEND || m_NowPageType == PageType.SEARCHPLAYER)
        {
            if (Friendscroll.gameObject.activeSelf)
            {
                for (int i = 0; i < slides.Count; i++)
                {
                    if (slides[i] != null)
                    {
                        if (slides[i].gameObject.activeSelf)
                        {
                            slides[i].InstantBack();
                        }
                    }

                }
            }
            if (WaitAddscroll.gameObject.activeSelf)
            {
                for (int i = 0; i < waitslides.Count; i++)
                {
                    if (waitslides[i] != null)
                    {
                        if (waitslides[i].gameObject.activeSelf)
                        {
                            waitslides[i].InstantBack();
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region  ScrollInit
    /// <summary>
    /// 初始化好友列表无限滚动
    /// </summary>
    /// <param name="type">类型</param>
    private void InitFriendScroll(FriendListType type)
    {
        // Skipped while a filter is active, so the filtered data given to the rows stays in place.
        if (isSearching)
            return ;
        InfiniteScroll scroll;//初始化的滚动
        GameObject content;//content，滚动布局
        bool UI = false;//当前无数据是否展示默认的UI
        int length = 0;//当前数据长度
        GameObject model = null;//当前滚动的模型

        // Picks the scroll, its content, the data length and the row prefab. The default branch
        // matches the Friend case.
        switch (type)
        {
            case FriendListType.Friend:
                scroll = Friendscroll;
                content = Friendscroll_content;
                if (User.instance.chatRoomData.friendList != null && User.instance.chatRoomData.friendList.Count > 0)
                    UI = false;
                length = User.instance.chatRoomData.friendList.Count;
                model = m_FriendPrefab;
                break;
            case FriendListType.WaitAdd:
                scroll = WaitAddscroll;
                content = WaitAddscroll_content;
                if (User.instance.chatRoomData.admittedList != null && User.instance.chatRoomData.admittedList.Count > 0)
                    UI = false;
                length = User.instance.chatRoomData.admittedList.Count;
                model = m_WaitAddFriendPrefab;
                break;
            default:
                scroll = Friendscroll;
                content = Friendscroll_content;
                if (User.instance.chatRoomData.friendList != null && User.instance.chatRoomData.friendList.Count > 0)
                    UI = false;
                length = User.instance.chatRoomData.friendList.Count;
                model = m_FriendPrefab;
                break;
        }

        // Detectors are collected again below, so clearing first keeps repeated rebuilds from
        // piling up duplicate entries.
        if (scroll == Friendscroll && slides != null)
        {
            slides.Clear();
        }
        if(scroll == WaitAddscroll && waitslides != null)
        {
            waitslides.Clear();
        }
        

        if (!UI)
        {
            // Rows are created only on the first call for this scroll. Later calls reuse the
            // existing rows and only change the item total.
            if (!scroll.isInited)
            {
                //初始化
                scroll.Init(model.transform as RectTransform, 10, length);
                scroll.CreateItems();
            }

            //添加SlideDetecter2
            foreach (Transform child in content.transform)
            {
                if (type == FriendListType.Friend)
                {
                    child.GetComponent<FrameFriend>().InitData(User.instance.chatRoomData.friendList);
                    slides.Add(child.GetComponent<SlideDetecter2>());
                }
                else if (type == FriendListType.WaitAdd)
                {
                    child.GetComponent<FrameWaitAddFriend>().InitData(User.instance.chatRoomData.admittedList);
                    waitslides.Add(child.GetComponent<SlideDetecter2>());
                }
                    
            }

            // The new total is set before ReloadAllItemData so the reload works with the current
            // list length.
            scroll.UpdateItemTotal(length);
            m_content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            scroll.ReloadAllItemData();
            InstantBack();


            // An empty list leaves its scroll hidden. For example, with admittedList empty,
            // WaitAddscroll is deactivated even if it had been expanded.
            if (length <= 0)
            {
                scroll.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 展开滚动动
    /// </summary>
    /// <param name="scroll"></param>
    private void OpenScrollGrid(InfiniteScroll scroll)
    {
        // Refuses to expand an empty list: the method returns before touching the arrow, flag or
        // activation. For a scroll that is neither of the two, neither branch runs and it is
        // simply activated.
        if (scroll==Friendscroll)
        {
            if (User.instance.chatRoomData.friendList.Count <= 0) return;
            m_Arrow_Friend.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_isFriendListOpen = true;
        }
        else if(scroll == WaitAddscroll)
        {
            if (User.instance.chatRoomData.admittedList.Count <= 0) return;
            m_Arrow_WaitAdd.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_isWaitAddListOpen = true;
        }
        scroll.gameObject.SetActive(true);
        ResetAllScrollGridSize();
    }

    /// <summary>
    /// 关闭所有滚动
    /// </summary>
    private void CloseAllScrollGird()
    {
        // Resets both scrollbars to 1, hides both grids, rotates both arrows to the closed angle
        // and clears both open flags. The two lists are always collapsed together.
        Friendscrollbar.value = 1f;
        Friendscroll.gameObject.SetActive(false);
        m_Arrow_Friend.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
        m_isFriendListOpen = false;

        WaitAddscrollbar.value = 1f;
        WaitAddscroll.gameObject.SetActive(false);
        m_Arrow_WaitAdd.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
        m_isWaitAddListOpen = false;   
    }


    /// <summary>
    /// 重设所有滚动布局
    /// </summary>
    /// <param name="grid"></param>
    private void ResetScrollGridSize(GameObject grid)
    {
        // Places one grid and sizes it from the ChatWindow static layout values. An inactive grid
        // keeps y 0 and height 0, which becomes preferredHeight 100 after the padding below.
        float startYpos = 0;    //起始y轴坐标
        float height = 0;       //高度

        //横屏
        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight || Direction == "HOR")
        {
            if (grid == Friendscroll.gameObject &&Friendscroll.gameObject.activeSelf)
            {
                startYpos = ChatWindow.y_onlyone_horizon;
                height = ChatWindow.height_onlyone_horizon;
            }

            // The pending list sits lower and shorter ("second" values) when the friend title is
            // shown above it. Without that title it takes the single-grid position.
            if (grid == WaitAddscroll.gameObject && WaitAddscroll.gameObject.activeSelf)
            {
                if (m_Title_Friend.activeSelf)
                {
                    startYpos = ChatWindow.y_second_horizon;
                    height = ChatWindow.height_second_horizon;
                }
                else
                {
                    startYpos = ChatWindow.y_onlyone_horizon;
                    height = ChatWindow.height_onlyone_horizon;
                }
            }
        }

        //竖屏
        if (Input.deviceOrientation == DeviceOrientation.Portrait || Direction == "VER")
        {
            if (grid == Friendscroll.gameObject && Friendscroll.gameObject.activeSelf)
            {
                startYpos = ChatWindow.y_onlyone_vertical;
                height = ChatWindow.height_onlyone_vertical;
            }

            if (grid == WaitAddscroll.gameObject && WaitAddscroll.gameObject.activeSelf)
            {
                if (m_Title_Friend.activeSelf)
                {
                    startYpos = ChatWindow.y_second_vertical;
                    height = ChatWindow.height_second_vertical;
                }
                else
                {
                    startYpos = ChatWindow.y_onlyone_vertical;
                    height = ChatWindow.height_onlyone_vertical;
                }
            }
        }

        // Adds 100 to every computed height. For example, a landscape friend grid gets
        // ChatWindow.height_onlyone_horizon + 100.
        height = height + 100f;
        grid.transform.localPosition = new Vector3(grid.transform.localPosition.x, startYpos, grid.transform.localPosition.z);
        // Requires a LayoutElement on the grid; if it is missing, this line throws.
        grid.GetComponent<LayoutElement>().preferredHeight = height;
    }

    /// <summary>
    /// 重设所有滚动动布局
    /// </summary>
    public void ResetAllScrollGridSize()
    {
        // The friend grid is sized first, then the pending grid. Each grid's own result depends
        // only on its active state and on the friend title.
        ResetScrollGridSize(Friendscroll.gameObject);
        ResetScrollGridSize(WaitAddscroll.gameObject);
    }

    #endregion

    #region 搜索

    /// <summary>
    /// 显示黑名单列表
    /// </summary>
    private void ShowblackAll()
    {
        // Activates every blacklist row and hands it the full ignoreList, then resets the item
        // total and scrollbar to show the unfiltered list.
        foreach (Transform child in m_content.transform)
        {
            child.gameObject.SetActive(true);
            child.GetComponent<FrameBlackFriend>().InitData(User.instance.chatRoomData.ignoreList);
        }
        m_scroll.UpdateItemTotal(User.instance.chatRoomData.ignoreList.Count);
        m_scroll.ReloadAllItemData();
        m_scrollbar.value = 1f;
    }


    /// <summary>
    /// 显示好友列表
    /// </summary>
    private void ShowAll()
    {
        // isSearching is cleared before UpdateFriendList because that method returns early while a
        // filter is active.
        CloseAllScrollGird();
        isSearching = false;
        UpdateFriendList();
        OpenScrollGrid(Friendscroll);
        ResetAllScrollGridSize();
    }


    /// <summary>
    /// 在好友列表搜索好友
    /// </summary>
    /// <param name="value"></param>
    private void SearchFriend(string value)
    {
        // Ignored on the player search page. An empty string restores the full lists, and any
        // other text filters them.
        if (m_NowPageType == PageType.SEARCHPLAYER)
            return;
        if (string.IsNullOrEmpty(value))
        {
            ShowAll();
        }
        else
        {
            ShowSearch(value);
        }
         
    }

    /// <summary>
    /// 搜索对应名字的数据
    /// </summary>
    /// <param name="value">搜索词</param>
    private void ShowSearch(string value)
    {
        // Filters friends and pending requests by string.Contains, which is ordinal and
        // case-sensitive. For example, "Al" matches "Alice" but not "alice". Each title is shown
        // only when its filtered list has entries.
        CloseAllScrollGird();
        isSearching = true;
        List<PlayerSocialData> list = new List<PlayerSocialData>();
        for (int i = 0; i < User.instance.chatRoomData.friendList.Count; i++)
        {
            if (User.instance.chatRoomData.friendList[i].name.Contains(value))
            {
                list.Add(User.instance.chatRoomData.friendList[i]);
            }
        }

        if(list.Count>0)
            m_Title_Friend.SetActive(true);
        else
            m_Title_Friend.SetActive(false);


        List<PlayerSocialData> list1 = new List<PlayerSocialData>();
        for (int i = 0; i < User.instance.chatRoomData.admittedList.Count; i++)
        {
            if (User.instance.chatRoomData.admittedList[i].name.Contains(value))
            {
                list1.Add(User.instance.chatRoomData.admittedList[i]);
            }
        }

        if (list1.Count > 0)
            m_Title_WaitAdd.SetActive(true);
        else
            m_Title_WaitAdd.SetActive(false);
            

        // Each friend row receives the filtered list instead of the full one. The grids were just
        // collapsed by CloseAllScrollGird and stay collapsed here until an arrow is clicked.
        foreach (Transform child in Friendscroll_content.transform)
        {
            child.GetComponent<FrameFriend>().InitData(list);
        }
        Friendscroll.UpdateItemTotal(list.Count);
        Friendscroll.ReloadAllItemData();
        Friendscrollbar.value = 1f;


        foreach (Transform child in WaitAddscroll_content.transform)
        {
            child.GetComponent<FrameWaitAddFriend>().InitData(list1);
        }
        WaitAddscroll.UpdateItemTotal(list1.Count);
        WaitAddscroll.ReloadAllItemData();
        WaitAddscrollbar.value = 1f;
        ResetAllScrollGridSize();
    }

    /// <summary>
    /// 黑名单搜索
    /// </summary>
    /// <param name="value"></param>
    private void SearchBlackFriend(string value)
    {
        // The blacklist counterpart of SearchFriend. It works on m_scroll: empty text restores the
        // full ignoreList, otherwise the rows get the Contains matches.
        if (m_NowPageType == PageType.SEARCHPLAYER)
            return;
        if (string.IsNullOrEmpty(value))
        {
            ShowblackAll();
        }
        else
        {
            List<PlayerSocialData> list = new List<PlayerSocialData>();
            for (int i = 0; i < User.instance.chatRoomData.ignoreList.Count; i++)
            {
                if (User.instance.chatRoomData.ignoreList[i].name.Contains(value))
                {
                    list.Add(User.instance.chatRoomData.ignoreList[i]);
                }
            }
            foreach (Transform child in m_content.transform)
            {
                child.GetComponent<FrameBlackFriend>().InitData(list);
            }
            m_scroll.UpdateItemTotal(list.Count);
            m_scroll.ReloadAllItemData();
            m_scrollbar.value = 1f;
        }

    }
    #endregion

    #region ================Methods==============

     /// <summary>
     /// 打开选择页面
     /// </summary>
     /// <param name="type">页面类型</param>
    private void OpenPage(PageType type)
    {
        // Hides every function-bar control, both titles and the blacklist grid, and empties all
        // three search bars. It then resets the open flags and the search mode, and re-enables
        // only the controls for the chosen page.
        m_NowPageType = type;
        m_ReturnBtn.SetActive(false);
        m_AddFriendBtn.SetActive(false);
        m_BlackFriendListBtn.SetActive(false);
        m_FriendSearchBar.gameObject.SetActive(false);
        m_Title_Friend.SetActive(false);
        m_Title_WaitAdd.SetActive(false);
        m_BlackFriendSearchBar.gameObject.SetActive(false);
        m_PlayerSearchBar.gameObject.SetActive(false);
        m_SearchPlayerBtn.SetActive(false);

        m_scrollgrid.SetActive(false);

        m_FriendSearchBar.text = string.Empty;
        m_BlackFriendSearchBar.text = string.Empty;
        m_PlayerSearchBar.text = string.Empty;


        m_isFriendListOpen = true;
        m_isWaitAddListOpen = true;
        isSearching = false;

        switch (type)
        {
            case PageType.FRIEND:
                m_AddFriendBtn.SetActive(true);
                m_BlackFriendListBtn.SetActive(true);
                m_FriendSearchBar.gameObject.SetActive(true);
                break;
            case PageType.BLACKFRIEND:
                m_ReturnBtn.SetActive(true);
                m_BlackFriendSearchBar.gameObject.SetActive(true);
                m_scrollgrid.SetActive(true);
                break;
            case PageType.SEARCHPLAYER:
                m_ReturnBtn.SetActive(true);
                m_PlayerSearchBar.gameObject.SetActive(true);
                m_SearchPlayerBtn.SetActive(true);
                // The player search page also collapses both friend lists.
                CloseAllScrollGird();
                break;
        }
        
    }
    #endregion


    #region ====================UpdateFriendList========================



    /// <summary>
    /// 更新好友列表页面
    /// </summary>
    public void UpdateFriendList()
    {
        // Returns while a filter is active. Otherwise it destroys the loose rows, shows each title
        // only when its list is non-empty, and rebuilds the friend scroll and then the pending
        // scroll.
        if (isSearching)
            return;
        ClearFriendObjList();
        if (User.instance.chatRoomData.friendList.Count > 0)
            m_Title_Friend.SetActive(true);
        else
            m_Title_Friend.SetActive(false);
        if (User.instance.chatRoomData.admittedList.Count > 0)
            m_Title_WaitAdd.SetActive(true);
        else
            m_Title_WaitAdd.SetActive(false);

        InitFriendScroll(FriendListType.Friend);
        InitFriendScroll(FriendListType.WaitAdd);

    }


    /// <summary>
    /// 更新更新好友数据（type 1）
    /// </summary>
    /// <param name="friendData">朋友社交数据</param>
    private void UpdateFriendData(PlayerSocialData friendData)
    {
        // Looks for an existing loose row with this friend's name. If any row lacks a FrameFriend,
        // the method returns without adding anything. A new row is inserted at sibling index 1 of
        // the friend panel.
        bool exist = false;
        foreach (GameObject item in m_FriendObjList)
        {
            if (item.GetComponent<FrameFriend>() == null)
                return;
            if (item.GetComponent<FrameFriend>().CheckFriendName(friendData.name))
            {
                exist = true;
                break;
            }
        }

        if (!exist)
        {
            GameObject obj = GameObject.Instantiate(m_FriendPrefab);
            obj.GetComponent<FrameFriend>().InitFriendData(friendData.name, friendData.facephoto);
            obj.transform.SetParent(m_FriendPanel, false);
            obj.transform.localScale = Vector3.one;
            obj.transform.SetSiblingIndex(1);
            m_FriendObjList.Add(obj);
        }

    }

    /// <summary>
    /// 刷新置顶
    /// </summary>
    /// <param name="name">好友昵称</param>
    private void SequenceToFirst(string name)
    {
        // Moves the first entry with this name to the front. For example, [A, B, C] with "C"
        // becomes [C, A, B]. A missing name leaves the list as it was.
        if (User.instance.chatRoomData.friendList.Count <= 0)
            return;
        for (int i = 0; i < User.instance.chatRoomData.friendList.Count; i++)
        {
            if (User.instance.chatRoomData.friendList[i].name == name)
            {
                PlayerSocialData psdata = User.instance.chatRoomData.friendList[i];
                User.instance.chatRoomData.friendList.RemoveAt(i);
                User.instance.chatRoomData.friendList.Insert(0, psdata);
                break;
            }
        }
    }


    /// <summary>
    /// 添加好友
    /// </summary>
    private void AddFriend(string name, bool isOnline, bool isTureFriend, string facephoto)
    {
        // Appends only when CheckIsFriend reports the name as unknown, but moves the entry to the
        // front either way. The view is rebuilt only on the friend page.
        PlayerSocialData psData = new PlayerSocialData(name, isOnline, isTureFriend, facephoto);
        if (!User.instance.chatRoomData.CheckIsFriend(name))
        {
            User.instance.chatRoomData.friendList.Add(psData);
        }
        SequenceToFirst(name);//刷新置顶

        switch (m_NowPageType)
        {
            case PageType.FRIEND:
                UpdateFriendList();
                break;
            case PageType.SEARCHPLAYER:
                break;
        }
    }

    /// <summary>
    /// Destroys the matching loose row, then removes the data entry. Each foreach breaks right
    /// after its Remove, because a List enumerator throws if iteration continues after a change.
    /// </summary>
    private void DeleteFriend(string friendName)
    {
        foreach (GameObject item in m_FriendObjList)
        {
            if (item.GetComponent<FrameFriend>() != null && item.GetComponent<FrameFriend>().CheckFriendName(friendName))
            {
                m_FriendObjList.Remove(item);
                GameObject.Destroy(item);
                break;
            }
        }

        foreach (PlayerSocialData friend in User.instance.chatRoomData.friendList)
        {
            if (friend.name == friendName)
            {
                User.instance.chatRoomData.friendList.Remove(friend);
                // While filtering, the matching entry is also removed from FrameFriend.friendlist,
                // and the friend scroll is reloaded from that list's new count.
                if (isSearching)
                {
                    for (int i = 0; i < FrameFriend.friendlist.Count; i++)
                    {
                        if (FrameFriend.friendlist[i].name == friendName)
                        {
                            FrameFriend.friendlist.RemoveAt(i);
                            Friendscroll.UpdateItemTotal(FrameFriend.friendlist.Count);
                            Friendscroll.ReloadAllItemData();
                        }
                    }
                }
                break;
            }
        }
        InstantBack();
    }

    #endregion

    #region ====================BlackFriendList========================
    /// <summary>
    /// 并且更新黑名单列表数据
    /// </summary>
    private void UpdateBlackFriendList()
    {

        // Rebuilds only when the panel is visible on the blacklist page. Otherwise the data change
        // waits until the page is next opened.
        if (m_GroupFriendObj.activeSelf && m_NowPageType == PageType.BLACKFRIEND)
        {
            
            InitBlackListScroll();
            
        }
    }

    /// <summary>
    /// 初始化黑名单无限滚动
    /// </summary>
    private void InitBlackListScroll()
    {
        // On the first call with a non-empty ignoreList, rows are created and filled. Later calls
        // go through ShowblackAll. An empty ignoreList only reloads the existing rows.
        if (User.instance.chatRoomData.ignoreList != null && User.instance.chatRoomData.ignoreList.Count > 0)
        {
            if (!m_scroll.isInited)
            {
                int length = User.instance.chatRoomData.ignoreList.Count;
                //初始化
                m_scroll.Init(m_BlackFriendPrefab.transform as RectTransform, 10, length);
                m_scroll.CreateItems();
                foreach (Transform child in m_content.transform)
                {
                    child.gameObject.SetActive(true);
                    child.GetComponent<FrameBlackFriend>().InitData(User.instance.chatRoomData.ignoreList);
                }
                m_content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                m_scroll.ReloadAllItemData();
            }
            else
            {
                ShowblackAll();
            }
        }
        else
        {
            m_scroll.ReloadAllItemData();
        }
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    public void Reload()
    {
        // Refreshes the blacklist scroll from the current ignoreList count. The InstantBack call
        // acts only on the friend or player search pages.
        m_scroll.UpdateItemTotal(User.instance.chatRoomData.ignoreList.Count);
        m_scroll.ReloadAllItemData();
        InstantBack();
    }

    #endregion

    #region ====================SearchPlayerList========================
    /// <summary>
    /// 更新搜索列表
    /// </summary>
    /// <param name="playerInfolist"></param>
    public void UpdateSearchPlayerList(List<ChatSearchResponse> playerInfolist)
    {

        // Replaces previous result rows. The player's own nickname is skipped, so a search that
        // finds only oneself leaves the list empty.
        ClearFriendObjList();
        foreach (var item in playerInfolist)
        {
            if (item.name != User.instance.userData.NickName)
            {
                GameObject obj = GameObject.Instantiate(m_SearchPlayerPrefab);
                obj.GetComponent<FrameFriendSearch>().InitPlayerData(item.name, item.facePhoto);
                obj.transform.SetParent(m_FriendPanel, false);
                obj.transform.localScale = Vector3.one;
                m_FriendObjList.Add(obj);
            }
        }
        // With no rows, a system message box shows the string table entry instead.
        // m_isSearchPlayerPage is still set afterwards.
        if (m_FriendObjList.Count == 0)
        {
            MessageBoxUI tmpBox = UIManager.instance.GetUI<MessageBoxUI>();
            tmpBox.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010307), MessageBoxType.BOX_OK, null, null, null, null, false, null, true, 7f, 548);
        }
        m_isSearchPlayerPage = true;
    }


    #endregion

    #region ====================WaitAddFriendList========================
    /// <summary>
    /// 增加黑名单好友
    /// </summary>
    private void AddBlackFriend(string add_name, bool add_isTargetOnline, bool add_isTureFriend,string a_facephoto)
    {
        // Appends to ignoreList without checking for duplicates.
        PlayerSocialData psData = new PlayerSocialData(add_name, add_isTargetOnline, add_isTureFriend, a_facephoto);
        User.instance.chatRoomData.ignoreList.Add(psData);
    }


    /// <summary>
	/// 删除添加黑名单好友
	/// </summary>
    private void DeleteBlackFriend(string delete_name)
    {
        User.instance.chatRoomData.DeleteBlackFriend(delete_name);
    }



    /// <summary>
    /// 更新待通过好友列表
    /// </summary>
    /// <param name="name">名字</param>
    /// <param name="facephoto">头像</param>
    private void NewWaitAddFriend(string name, string facephoto)
    {
        // A name that is already pending is ignored, so the badge count is not raised twice for
        // the same request.
        foreach (PlayerSocialData item in User.instance.chatRoomData.admittedList)
        {
            if (item.name == name)
                return;
        }
        PlayerSocialData PSData = new PlayerSocialData(name, false, false, facephoto);
        User.instance.chatRoomData.admittedList.Add(PSData);
        // Each new request adds one to the badge. The friend page is rebuilt only when it is the
        // current page.
        m_WaitFriend_NewCount += 1;
        UpdateWaitAddCount();
        if (m_NowPageType == PageType.FRIEND)
        {
            UpdateFriendList();
        }
    }

    /// <summary>
    /// 删除准通过列表中的好友
    /// </summary>
    /// <param name="name">名字</param>
    private void DeleteWaitAddFriend(string name)
    {
        // Removes the loose row and the data entry for this name. The pending scroll is reloaded
        // only outside search mode, so filtered rows are not overwritten.
        foreach (GameObject item in m_FriendObjList)
        {
            if (item.GetComponent<FrameWaitAddFriend>() != null && item.GetComponent<FrameWaitAddFriend>().CheckFriendName(name))
            {
                m_FriendObjList.Remove(item);
                GameObject.Destroy(item);
                break;
            }
        }

        foreach (PlayerSocialData data in User.instance.chatRoomData.admittedList)
        {
            if (data.name == name)
            {
                User.instance.chatRoomData.admittedList.Remove(data);
                if (!isSearching)
                {
                    WaitAddscroll.UpdateItemTotal(User.instance.chatRoomData.admittedList.Count);
                    WaitAddscroll.ReloadAllItemData();
                }
                break;
            }
        }

        // Once no requests remain, the title, scroll and badge are hidden directly and the count
        // is zeroed without going through UpdateWaitAddCount.
        if (User.instance.chatRoomData.admittedList.Count == 0)
        {
            m_Title_WaitAdd.SetActive(false);
            WaitAddscroll.gameObject.SetActive(false);
            m_TitleRemindObj.SetActive(false);
            m_WaitFriend_NewCount = 0;
        }

    }
    #endregion



    #region  ButtonEvent

    /// <summary>
    /// (点击按钮事件) 打开好友列表
    /// </summary>
    private void OpenFriendListPage(GameObject obj)
    {
        // The obj parameter exists only to match the click listener signature. OpenPage hides the
        // titles, UpdateFriendList shows them again from the data, and both lists end up
        // collapsed.
        OpenPage(PageType.FRIEND);
        UpdateFriendList();
        CloseAllScrollGird();
    }

    /// <summary>
    /// (点击按钮事件)打开黑名单列表
    /// </summary>
    private void OpenBlackFriendPage(GameObject obj)
    {
        // OpenPage must set BLACKFRIEND before UpdateBlackFriendList runs, because that method
        // checks the page type.
        m_Title_Friend.SetActive(false);
        m_Title_WaitAdd.SetActive(false);
        CloseAllScrollGird();
        OpenPage(PageType.BLACKFRIEND);
        UpdateBlackFriendList();
    }

    /// <summary>
    /// (点击按钮事件)打开玩家搜索页面
    /// </summary>
    private void OpenSearchPlayerPage(GameObject obj)
    {
        OpenPage(PageType.SEARCHPLAYER);
    }

    /// <summary>
    /// 好友列表箭头点击
    /// </summary>
    /// <param name="obj"></param>
    private void FriendListArrowClick(GameObject obj)
    {
        // Closing collapses both lists and resets every friend row's position. Opening first
        // collapses both and then expands only the friend list, so at most one list is expanded at
        // a time.
        if (m_isFriendListOpen)//关闭
        {
            m_isFriendListOpen = false;
            m_Arrow_Friend.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
            CloseAllScrollGird();

            //收回好友位置
            foreach (Transform child in Friendscroll_content.transform)
            {
                child.GetComponent<FrameFriend>().Initpos();
            }
        }
        else//开启
        {
            m_isFriendListOpen = true;
            m_Arrow_Friend.transform.localRotation = Quaternion.Euler(Vector3.zero);
            CloseAllScrollGird();
            // If friendList is empty, OpenScrollGrid returns early, so the flag stays false from
            // CloseAllScrollGird and the arrow stays closed.
            OpenScrollGrid(Friendscroll);
            ResetScrollGridSize(Friendscroll.gameObject);
            
        }
    }

    /// <summary>
    /// 待通过列表箭头点击
    /// </summary>
    /// <param name="obj"></param>
    private void WaitAddListArrowClick(GameObject obj)
    {
        // Mirrors FriendListArrowClick for the pending list. OpenScrollGrid leaves it collapsed
        // when admittedList is empty.
        if (m_isWaitAddListOpen)//关闭
        {
            m_isWaitAddListOpen = false;
            m_Arrow_WaitAdd.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
            CloseAllScrollGird();

            //收回好友位置
            foreach (Transform child in WaitAddscroll_content.transform)
            {
                child.GetComponent<FrameWaitAddFriend>().Initpos();
            }
        }
        else//开启
        {
            m_isWaitAddListOpen = true;
            m_Arrow_WaitAdd.transform.localRotation = Quaternion.Euler(Vector3.zero);

            CloseAllScrollGird();
            OpenScrollGrid(WaitAddscroll);

            ResetScrollGridSize(WaitAddscroll.gameObject);
        }
    }

    private void SearchPlayer(GameObject obj)
    {
        // Empty text sends no request. A non-empty query is passed to
        // ChatWindow.Search_PlayerList.
        if (!string.IsNullOrEmpty(m_PlayerSearchBar.text))
        {
            m_ChatWindow.Search_PlayerList(m_PlayerSearchBar.text);
        }
    }
    #endregion


    #region ========更新提醒为数=========

    /// <summary>
    /// 更新待通过数量
    /// </summary>
    private void UpdateWaitAddCount()
    {
        // Counts over 999 show "999+" and are clamped to 999. For example, 1200 shows "999+" and
        // is stored as 999; the next call then shows "999" unless new requests push it past 999
        // again.
        if (m_WaitFriend_NewCount > 999)
        {
            m_TitleRemindCount.text = "999+";
            m_WaitFriend_NewCount = 999;
        }
        else
        {
            m_TitleRemindCount.text = "" + m_WaitFriend_NewCount;
        }

        // The badge is visible only for a positive count. The ChatWindow then resizes it to the
        // text and updates the overall chat reminder.
        if (m_WaitFriend_NewCount > 0)
            m_TitleRemindObj.SetActive(true);
        else
            m_TitleRemindObj.SetActive(false);
        m_ChatWindow.ModifyRectSizeByTextLength(m_TitleRemindObj, m_TitleRemindCount);
        m_ChatWindow.UpdateAllChatRemind();
    }

    /// <summary>
    /// 清除好友数据
    /// </summary>
    private void ClearFriendObjList()
    {
        // Destroys every loose row and starts a new list. It also clears m_isSearchPlayerPage,
        // because any search results were among those rows.
        foreach (GameObject obj in m_FriendObjList)
        {
            GameObject.Destroy(obj);
        }
        m_FriendObjList = new List<GameObject>();
        m_isSearchPlayerPage = false;
    }
    #endregion

    #region ==朋友狀態改變操作==

    /// <summary>
    /// Dispatches on socialType (0 friend, 1 blacklist, 2 pending) and then on operationType (0
    /// add, 1 delete). Other values fall through with no effect.
    /// </summary>
    private void SocialChangeOperate(SocialMessage response)
    {
        //0是社交好友 1是黑名单 2 社交准朋友(进入社交好友 就是准好友中删除 添加到好友中去)
        switch (response.socialType)
        {
            case 0:
                if (response.operationType == 0) //在好友列表
                {
                    AddFriend(response.targetName, response.isTargetOnline, response.isTureFriend, response.facephoto);
                }
                else if (response.operationType == 1)
                {
                    DeleteFriend(response.targetName);
                }

                // The player list group is refreshed for the affected name whenever it is active,
                // whichever page this panel shows.
                if (m_ChatWindow.m_PlayerListGroup.isActive())
                {
                    m_ChatWindow.m_PlayerListGroup.UpdatePlayerList(response.targetName);
                }

                // A friend change seen on the friend page rebuilds the list and zeroes the
                // new-request count. The badge text is left for the next UpdateWaitAddCount.
                if (isShow() && m_NowPageType == PageType.FRIEND)
                {
                    UpdateFriendList();
                    m_WaitFriend_NewCount = 0;
                }
                    

                break;
            case 1:
                MessageBoxUI tmpBox = UIManager.instance.GetUI<MessageBoxUI>();
                //0添加1删除
                if (response.operationType == 0)
                {
                    AddBlackFriend(response.targetName, response.isTargetOnline, response.isTureFriend, response.facephoto);
                    UpdateBlackFriendList();
                }
                else if (response.operationType == 1)
                {
                    DeleteBlackFriend(response.targetName);
                }

                if (m_ChatWindow.m_PlayerListGroup.isActive())
                {
                    m_ChatWindow.m_PlayerListGroup.UpdatePlayerList(response.targetName);
                }

                // A visible blacklist page is reloaded after either an add or a delete.
                if (isShow() && m_NowPageType == PageType.BLACKFRIEND)
                    Reload();

                break;
            case 2:
                // The name always leaves the pending list. Operation 0 then adds it as a friend,
                // so an accepted request moves across and any other operation simply drops it.
                DeleteWaitAddFriend(response.targetName);
                if (response.operationType == 0)//添加为社交好友
                    AddFriend(response.targetName, response.isTargetOnline, response.isTureFriend, response.facephoto);
                break;
        }
    }
    #endregion

    #region UnityLinker_UpdateMessage

    /// <summary>
    /// Routes the four social messages. Every handler casts gea.data with as, so a payload of the
    /// wrong type becomes null here.
    /// </summary>
    public void MessageQueueHandle(GameEventArgs gea)
    {
        switch ((MessageTypeID)gea.messageId)
        {
            case MessageTypeID.S_GET_SOCIAL_LIST://登入時社交列表的回傳 
                SocialDataListResponse slResponse = gea.data as SocialDataListResponse;
                // Replaces all three lists, wrapping friendList in an EventList. The pending count
                // is added to the existing badge count rather than replacing it.
                User.instance.chatRoomData.friendList = new EventList<PlayerSocialData>(slResponse.friendList);
                User.instance.chatRoomData.ignoreList = slResponse.ignoreList;
                User.instance.chatRoomData.admittedList = slResponse.admittedList;
                
                m_WaitFriend_NewCount += User.instance.chatRoomData.admittedList.Count;
                UpdateWaitAddCount();
                        
                break;
            case MessageTypeID.S_SOCIAL_ADMITTED://有朋友加自己好友
                PlayerSocialData response = gea.data as PlayerSocialData;
                NewWaitAddFriend(response.name, response.facephoto);
                break;
            case MessageTypeID.S_SOCIAL_CHANGE:
                SocialMessage response1 = gea.data as SocialMessage;
                // The change is applied only when the error code check reports success. Visible
                // search result rows then refresh their state, because a row's player may just
                // have changed status.
                if (MessageErrorCodeManager.instance.CheckReturnSucess(response1.errorCode.ToString(), MessageBoxPos.Chat))
                {
                    SocialChangeOperate(response1);
                    if (m_isSearchPlayerPage && m_FriendObjList.Count > 0)
                    {
                        foreach (GameObject PSData in m_FriendObjList)
                        {
                            if (PSData != null && PSData.GetComponent<FrameFriendSearch>() != null)
                            {
                                PSData.GetComponent<FrameFriendSearch>().UpdatePlayerState();
                            }
                        }
                    }
                }
                break;
            case MessageTypeID.S_SOCIAL_IS_ONLINE:
                var response4 = gea.data as PlayerSocialData;
                var friends = User.instance.chatRoomData.friendList;
                // Updates the online flag of the first friend with a matching name. An unknown
                // name is ignored, and no view is refreshed here.
                var targetSocialData = friends.Where(socialData => socialData.name == response4.name).Take(1).FirstOrDefault();
                if (targetSocialData != null)
                {
                    targetSocialData.isOnline = response4.isOnline;
                }
                break;
        }
    }

    #endregion
}
