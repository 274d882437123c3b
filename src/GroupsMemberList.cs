/*
 * Runs the chat window's group member panel, which has three collapsible sections: group members,
 * pending invitees, and the owner's friends who are not yet in the group. Each section is an
 * InfiniteScroll whose pooled rows are bound to a data list. show asks the server for the current
 * group's players, and the reply fills those lists through UpdateMemberList. showFromCreateGroup
 * instead fills the friend section with SelectFriend picks for a group that is being created.
 * Arrow clicks collapse every section and reopen one, then recompute grid heights and title
 * offsets; the search field filters the rows, and Confirm gathers the picked friends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The data lists are static, so every instance and any other class share them. Each refresh clears
/// them in place rather than replacing them.
/// </summary>
public class GroupsMemberList
{
    /// <summary>
    /// Remembers which page opened the panel, so that ReturnClick knows where to navigate back to.
    /// </summary>
    public enum OpenListFrom
    {
        CHATROOM,
        GROUPLIST,
        CREATEGROUP
    }

    /// <summary>
    /// Selects the data list, scroll and row initializer that InitScroll uses. Create shares the
    /// friend scroll but takes its count from GroupsMemberListGrid.FriendList instead of
    /// m_FriendList.
    /// </summary>
    public enum ListType
    {
        Member,
        Inviting,
        Friend,
        Create
    }

    GameObject m_ChatWindowObj;
    ChatWindow m_ChatWindow;
    GameObject m_GroupsMemberListObj;
    GameObject m_ReturnBtn;
    GameObject m_ConfirmBtn;
    public ScrollRect m_scrollRect;

    GameObject m_MemberListPanel;
    GameObject m_Title_MemberList;
    GameObject m_Title_InvitingList;
    GameObject m_Title_FriendList;
    GameObject m_Arrow_MemberList;
    GameObject m_Arrow_InvitingList;
    GameObject m_Arrow_FriendList;

    Text m_Title;
    InputField m_SearchMember;
    GameObject m_MemberGridPrefab;

    /// <summary>
    /// Standalone rows built by AddGroupsMemberToList and AddFriendsToList. DeleteAllGroupsMember
    /// destroys them; the pooled rows inside the scroll grids are never listed here.
    /// </summary>
    List<GameObject> m_MemberObjList = new List<GameObject>();
    List<GameObject> m_MemberObjList_Inviting = new List<GameObject>();
    List<GameObject> m_MemberObjList_Friend = new List<GameObject>();

    /// <summary>
    /// Row components, in step with the object lists above. They are cleared together with those
    /// lists.
    /// </summary>
    List<GroupsMemberListGrid> m_MemberGridList = new List<GroupsMemberListGrid>();
    List<GroupsMemberListGrid> m_MemberGridList_Inviting = new List<GroupsMemberListGrid>();
    List<GroupsMemberListGrid> m_MemberGridList_Friend = new List<GroupsMemberListGrid>();

    /// <summary>
    /// The one row whose content is currently slid aside. A click on the panel background slides it
    /// back and forgets it.
    /// </summary>
    GroupsMemberListGrid m_SlidingMember;
    /// <summary>
    /// Set by comparing the local nickname with the owner name from the server. The static copy
    /// lets code outside this instance read the result.
    /// </summary>
    bool m_isOwner;
    public static bool isOwner = false;

    public static List<PlayerChatData> m_MemberList = new List<PlayerChatData>();
    public static List<PlayerChatData> m_InvitingList = new List<PlayerChatData>();
    public static List<PlayerSocialData> m_FriendList = new List<PlayerSocialData>();
    /// <summary>
    /// Names that UpdateByKick strips from m_MemberList. The list is never cleared here, so names
    /// stay for later calls.
    /// </summary>
    public static List<string> kicklist = new List<string>();
    string m_SearchStr = string.Empty;

    /// <summary>
    /// Open flags mirror the arrows: an open arrow has zero rotation, and a closed one is turned by
    /// m_CloseListArrowRotation.
    /// </summary>
    bool m_isMemberListOpen = true;
    bool m_isInvitingListOpen = false;
    bool m_isFriendListOpen = false;

    Vector3 m_CloseListArrowRotation = new Vector3(0f, 0f, 180f);

    /// <summary>
    /// Each section keeps three things: its scroll, the Content object whose children are the
    /// pooled rows, and its scrollbar.
    /// </summary>
    InfiniteScroll Memberscroll;
    GameObject Memberscroll_content;
    Scrollbar Memberscrollbar;

    InfiniteScroll Invitingscroll;
    GameObject Invitingscroll_content;
    Scrollbar Invitingscrollbar;

    InfiniteScroll Friendscroll;
    GameObject Friendscroll_content;
    Scrollbar Friendscrollbar;

    OpenListFrom m_OpenFrom;
    /// <summary>
    /// While true, InitScroll and UpdateByKick return at once, so the filtered rows that ShowSearch
    /// bound are not overwritten by the full lists.
    /// </summary>
    bool isSearching;
    /// <summary>
    /// True from showFromCreateGroup until the next UpdateMemberList. It switches the friend
    /// section to create-mode data and changes how ResetScrollGridSize sizes it.
    /// </summary>
    bool fromCreate = false;
    /// <summary>
    /// The create-group picker's friends with their picks; a search there shows some of them.
    /// </summary>
    List<SelectFriend> m_CreateFriends = new List<SelectFriend>();

    /// <summary>
    /// Forces the landscape ("HOR") or portrait ("VER") layout values in ResetScrollGridSize,
    /// whatever the device orientation reports.
    /// </summary>
    public static string Direction = "HOR";
    /// <summary>
    /// Y position and preferred height for a scroll grid with one, two or three section titles
    /// above it. Each extra title lowers y by about 30 and trims height by 68, then 62. The
    /// vertical values share these y's, but each height is 524 larger.
    /// </summary>
    float y_onlyone_horizon = -278.25f;
    float height_onlyone_horizon = 440.5f;

    float y_second_horizon = -308.25f;
    float height_second_horizon = 372.5f;

    float y_third_horizon = -339.25f;
    float height_third_horizon = 310.5f;

    float y_onlyone_vertical = -278.25f;
    float height_onlyone_vertical = 964.5f;

    float y_second_vertical = -308.25f;
    float height_second_vertical = 902.5f;

    float y_third_vertical = -339.25f;
    float height_third_vertical = 840.5f;

    /// <summary>
    /// init runs here and resolves every child reference, so any other method depends on
    /// construction having finished.
    /// </summary>
    public GroupsMemberList(GameObject chatWindow)
    {
        m_ChatWindowObj = chatWindow;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        init();
    }

    /// <summary>
    /// Looks up children by fixed hierarchy paths. If a path is missing, Transform.Find returns
    /// null and the following .gameObject or GetComponent call throws. Loads the row prefab once
    /// and wires every click and search handler.
    /// </summary>
    void init()
    {
        string path = "GroupMask/Group/";
        m_GroupsMemberListObj = m_ChatWindowObj.transform.Find(path + "Group_GroupsMemberList").gameObject;
        m_ReturnBtn = m_GroupsMemberListObj.transform.Find("FunctionBar/Back").gameObject;
        m_ConfirmBtn = m_GroupsMemberListObj.transform.Find("FunctionBar/ConfirmBtn").gameObject;

        m_MemberListPanel = m_GroupsMemberListObj.transform.Find("MemberList/Layout/Panel").gameObject;
        m_Title_MemberList = m_MemberListPanel.transform.Find("Title_MemberList").gameObject;
        m_Title_InvitingList = m_MemberListPanel.transform.Find("Title_InvitingList").gameObject;
        m_Title_FriendList = m_MemberListPanel.transform.Find("Title_FriendList").gameObject;
        m_Arrow_MemberList = m_Title_MemberList.transform.Find("Arrow").gameObject;
        m_Arrow_InvitingList = m_Title_InvitingList.transform.Find("Arrow").gameObject;
        m_Arrow_FriendList = m_Title_FriendList.transform.Find("Arrow").gameObject;

        m_Title = m_GroupsMemberListObj.transform.Find("FunctionBar/Title").GetComponent<Text>();
        m_SearchMember = m_GroupsMemberListObj.transform.Find("SearchMember").GetComponent<InputField>();
        m_scrollRect = m_GroupsMemberListObj.transform.Find("MemberList/Layout").GetComponent<ScrollRect>();
        // The same prefab is the row template for the InfiniteScroll pools and for the standalone
        // rows in AddGroupsMemberToList.
        m_MemberGridPrefab = ResourceCenter.instance.getResource("GroupsMemberListGrid", ".prefab", "Prefabs/ChatRoom/") as GameObject;

        Memberscroll = m_GroupsMemberListObj.transform.Find("MemberList/Layout/Panel/MemberList_ScrollGrid").GetComponent<InfiniteScroll>();
        Memberscroll_content = Memberscroll.transform.Find("Viewport/Content").gameObject;
        Memberscrollbar = m_MemberListPanel.transform.Find("MemberList_ScrollGrid/Scrollbar").GetComponent<Scrollbar>();

        Invitingscroll = m_GroupsMemberListObj.transform.Find("MemberList/Layout/Panel/InvitingList_ScrollGrid").GetComponent<InfiniteScroll>();
        Invitingscroll_content = Invitingscroll.transform.Find("Viewport/Content").gameObject;
        Invitingscrollbar = m_MemberListPanel.transform.Find("InvitingList_ScrollGrid/Scrollbar").GetComponent<Scrollbar>();

        Friendscroll = m_GroupsMemberListObj.transform.Find("MemberList/Layout/Panel/FriendList_ScrollGrid").GetComponent<InfiniteScroll>();
        Friendscroll_content = Friendscroll.transform.Find("Viewport/Content").gameObject;
        Friendscrollbar = m_MemberListPanel.transform.Find("FriendList_ScrollGrid/Scrollbar").GetComponent<Scrollbar>();

        EventTriggerListener.Get(m_Arrow_MemberList).onClick += MemberListArrowClick;
        ButtonEffectSoundListener.SetButtonSound(m_Arrow_MemberList, EffectSound.UI_Page);

        EventTriggerListener.Get(m_Arrow_InvitingList).onClick += InvitingListArrowClick;
        ButtonEffectSoundListener.SetButtonSound(m_Arrow_InvitingList, EffectSound.UI_Page);

        EventTriggerListener.Get(m_Arrow_FriendList).onClick += FriendListArrowClick;
        ButtonEffectSoundListener.SetButtonSound(m_Arrow_FriendList, EffectSound.UI_Page);

        EventTriggerListener.Get(m_ReturnBtn).onClick += ReturnClick;
        ButtonEffectSoundListener.SetButtonSound(m_ReturnBtn, EffectSound.UI_Page);

        EventTriggerListener.Get(m_ConfirmBtn).onClick += ConfirmClick;
        ButtonEffectSoundListener.SetButtonSound(m_ConfirmBtn, EffectSound.UI_Page);

        // A click anywhere on the panel background slides back any row left open by a swipe.
        EventTriggerListener.Get(m_GroupsMemberListObj).onClick += MemberContentPosInit;
        // onValueChange fires on every keystroke, so each character typed re-runs the filter.
        m_SearchMember.onValueChange.AddListener(SearchMember);
    }

    /// <summary>
    /// DeleteAllGroupsMember (inside GetGroupsMemberList) empties the lists at once. The panel is
    /// shown while the request is still pending, and the sections fill only when GetResponse
    /// arrives. m_OpenFrom is stored for ReturnClick.
    /// </summary>
    public void show(OpenListFrom openFrom)
    {
        m_ChatWindow.RefreshRoomScreen();
        m_OpenFrom = openFrom;
        GetGroupsMemberList();
        m_GroupsMemberListObj.SetActive(true);
    }

    /// <summary>
    /// The names are those already chosen on the create page. Confirm is shown unconditionally
    /// here. The order matters: clearing also hides the inviting and friend titles, collapsing
    /// closes all grids, and only then is the friend section rebuilt.
    /// </summary>
    public void showFromCreateGroup(List<string> m_GroupsMemberNameList)
    {
        fromCreate = true;
        m_ChatWindow.RefreshRoomScreen();
        m_OpenFrom = OpenListFrom.CREATEGROUP;
        m_ConfirmBtn.SetActive(true);
        DeleteAllGroupsMember();
        CloseAllScrollGird();
        UpdateMemberListFromCreateGroups(m_GroupsMemberNameList);
        m_GroupsMemberListObj.SetActive(true);
    }

    /// <summary>
    /// Resetting the search text and the panel offset makes the next opening start unfiltered and
    /// scrolled to the top.
    /// </summary>
    public void hide()
    {
        m_GroupsMemberListObj.SetActive(false);
        m_SearchMember.text = string.Empty;
        m_MemberListPanel.transform.localPosition = Vector3.zero;
    }

    public bool isShow()
    {
        return m_GroupsMemberListObj.activeSelf;
    }

    /// <summary>
    /// Only one slid row is tracked. A later call replaces the earlier row without sliding it back.
    /// </summary>
    public void SetSlidingMember(GroupsMemberListGrid grid)
    {
        m_SlidingMember = grid;
    }

    /// <summary>
    /// The clicked object is ignored. The field is nulled after ContentMoveBack, so a second click
    /// does nothing.
    /// </summary>
    public void MemberContentPosInit(GameObject obj)
    {
        if (m_SlidingMember != null)
        {
            m_SlidingMember.ContentMoveBack();
            m_SlidingMember = null;
        }
    }

    /// <summary>
    /// Clears the rows, then requests the player list of User.instance.chatRoomData.Groups_id_now.
    /// GetResponse receives the S_GROUP_PLAYER_LIST reply.
    /// </summary>
    public void GetGroupsMemberList()
    {
        DeleteAllGroupsMember();
        MessageHandler.instance.send(MessageTypeID.C_GROUP_PLAYER_LIST, MessageTypeID.S_GROUP_PLAYER_LIST, new GroupMessage(User.instance.chatRoomData.Groups_id_now), GetResponse);
    }

    /// <summary>
    /// The reply is cast directly, so any other response type throws InvalidCastException.
    /// </summary>
    void GetResponse(object obj)
    {
        ChatPlayerListResponse m_response_get_group_players = (ChatPlayerListResponse)obj;
        UpdateMemberList(m_response_get_group_players.playerList, m_response_get_group_players.ownerName);
    }

    /// <summary>
    /// Binds one section's pooled rows to its data. It picks the scroll, the content and the item
    /// count by type. On first use it creates the pool from the row prefab; every row then receives
    /// its list. Finally the item total is set, the content is moved back to the top and all items
    /// are reloaded.
    /// </summary>
    void InitScroll(ListType type)
    {
        // During a search the rows already hold filtered lists, and rebinding here would show the
        // full lists again.
        if (isSearching) return;
        InfiniteScroll thisScroll;
        GameObject thisContent;
        bool isEmpty = false;
        int count = 0;
        switch (type)
        {
            case ListType.Member:
                thisScroll = Memberscroll;
                thisContent = Memberscroll_content;
                if (m_MemberList != null && m_MemberList.Count > 0)
                {
                    isEmpty = false;
                }
                count = m_MemberList.Count;
                // Runs before the rows are bound, so the local player becomes item 0 of the shared
                // static list.
                SequenceMyself(m_MemberList);
                break;
            case ListType.Inviting:
                thisScroll = Invitingscroll;
                thisContent = Invitingscroll_content;
                if (m_InvitingList != null && m_InvitingList.Count > 0)
                {
                    isEmpty = false;
                }
                count = m_InvitingList.Count;
                break;
            case ListType.Friend:
                thisScroll = Friendscroll;
                thisContent = Friendscroll_content;
                if (m_FriendList != null && m_FriendList.Count > 0)
                {
                    isEmpty = false;
                }
                count = m_FriendList.Count;
                break;
            // The count comes from GroupsMemberListGrid.FriendList, which ShowSearch and ShowAll
            // swap between a filtered list and the full create-mode list.
            case ListType.Create:
                thisScroll = Friendscroll;
                thisContent = Friendscroll_content;
                if (GroupsMemberListGrid.FriendList != null && GroupsMemberListGrid.FriendList.Count > 0)
                {
                    isEmpty = false;
                }
                count = GroupsMemberListGrid.FriendList.Count;
                break;
            default:
                thisScroll = Memberscroll;
                thisContent = Memberscroll_content;
                count = 0;
                isEmpty = true;
                break;
        }
        if (!isEmpty)
        {
            // The first call builds the pool; later calls reuse the existing children.
            if (!thisScroll.isInited)
            {
                thisScroll.Init((RectTransform)m_MemberGridPrefab.transform, 10, count);
                thisScroll.CreateItems();
                foreach (Transform child in thisContent.transform)
                {
                    if (type == ListType.Member)
                    {
                        child.GetComponent<GroupsMemberListGrid>().InitData(m_MemberList, ListType.Member);
                    }
                    else if (type == ListType.Inviting)
                    {
                        child.GetComponent<GroupsMemberListGrid>().InitData(m_InvitingList, ListType.Inviting);
                    }
                    else if (type == ListType.Friend && !fromCreate)
                    {
                        child.GetComponent<GroupsMemberListGrid>().InitFriendData(m_FriendList, ListType.Friend);
                    }
                    else if (type == ListType.Create)
                    {
                        child.GetComponent<GroupsMemberListGrid>().InitCreateData();
                    }
                    else
                        return;
                }
            }
            else
            {
                foreach (Transform child in thisContent.transform)
                {
                    if (type == ListType.Member)
                    {
                        child.GetComponent<GroupsMemberListGrid>().InitData(m_MemberList, ListType.Member);
                    }
                    else if (type == ListType.Inviting)
                    {
                        child.GetComponent<GroupsMemberListGrid>().InitData(m_InvitingList, ListType.Inviting);
                    }
                    else if (type == ListType.Friend && !fromCreate)
                    {
                        child.GetComponent<GroupsMemberListGrid>().InitFriendData(m_FriendList, ListType.Friend);
                    }
                    else if (type == ListType.Create)
                    {
                        child.GetComponent<GroupsMemberListGrid>().InitCreateData();
                    }
                    else
                        return;
                }
            }
            // The new total is set after the rows hold their list, so the reload asks only for
            // indexes inside that list. A zero anchoredPosition scrolls the content back to its
            // start.
            thisScroll.UpdateItemTotal(count);
            thisContent.GetComponent<RectTransform>().anchoredPosition = new Vector2();
            thisScroll.ReloadAllItemData();
        }
    }

    /// <summary>
    /// Moves the first entry whose name equals the local nickname to index 0; the others keep their
    /// order. For example, [A, Me, B] becomes [Me, A, B]. An empty list, or one without a match, is
    /// left unchanged.
    /// </summary>
    void SequenceMyself(List<PlayerChatData> list)
    {
        if (list.Count <= 0) return;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].getName() == User.instance.userData.NickName)
            {
                PlayerChatData m = list[i];
                list.RemoveAt(i);
                list.Insert(0, m);
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds every section from a server reply. ONLINE and OFFLINE players become members and
    /// INVITED players become invitees; any other status is dropped. Ownership compares the local
    /// nickname with ownerName, and Confirm appears only for the owner. Sections are collapsed, the
    /// member grid is opened, the lists are bound and the titles are placed. Grid sizes are
    /// recomputed last, once every title's visibility is final.
    /// </summary>
    public void UpdateMemberList(List<PlayerChatData> playerList, string ownerName)
    {
        fromCreate = false;
        ClearList();
        // The title text comes from the string table.
        m_Title.text = StringTable_AMFConfig.instance.GetString(1401028);
        m_isOwner = User.instance.userData.NickName == ownerName;
        isOwner = m_isOwner;
        m_ConfirmBtn.SetActive(m_isOwner);
        m_Title_MemberList.SetActive(true);
        List<PlayerChatData> temp = new List<PlayerChatData>();
        foreach (PlayerChatData data in playerList)
        {
            switch ((PlayerChatStatusType)data.getPlayerStatus())
            {
                case PlayerChatStatusType.ONLINE:
                case PlayerChatStatusType.OFFLINE:
                    m_MemberList.Add(data);
                    break;
                case PlayerChatStatusType.INVITED:
                    temp.Add(data);
                    m_InvitingList.Add(data);
                    break;
            }
        }
        CloseAllScrollGird();
        OpenScrollGrid(Memberscroll);

        InitScroll(ListType.Member);
        InitScroll(ListType.Inviting);
        // m_FriendList is refilled only further down, so at this point the friend rows are bound
        // to an empty list. FriendListArrowClick rebinds them when the section is opened.
        InitScroll(ListType.Friend);

        ResetAllPosition();

        if (m_InvitingList.Count > 0)
        {
            m_Title_InvitingList.SetActive(true);
        }

        // Only the owner gets a friend section, since only the owner's Confirm sends invites.
        if (m_isOwner)
        {
            List<PlayerSocialData> m_FriendListRemoveIndex = new List<PlayerSocialData>();
            foreach (PlayerSocialData data in User.instance.chatRoomData.friendList)
            {
                // Checked against the full reply, invitees included, so a friend who already has a
                // pending invite is not offered again.
                if (!CheckInGroup(data.name, playerList))
                {
                    m_FriendListRemoveIndex.Add(data);
                    m_FriendList.Add(data);
                }
            }
            if (m_FriendList.Count > 0)
            {
                m_Title_FriendList.SetActive(true);
                // Placed again after the title is shown, since ResetAllPosition ran before the
                // friend list was known.
                ResetPosition(m_Title_FriendList);
            }
        }
        ResetAllScrollGridSize();
    }

    /// <summary>
    /// Drops every member named in kicklist, then resizes and reloads the member scroll. The
    /// inviting and friend lists are not touched. Returns at once while a search is active.
    /// </summary>
    public void UpdateByKick()
    {
        if (isSearching)
        {
            return;
        }
        for (int i = 0; i < kicklist.Count; i++)
        {
            for (int j = 0; j < m_MemberList.Count; j++)
            {
                if (m_MemberList[j].getName() == kicklist[i])
                {
                    m_MemberList.Remove(m_MemberList[j]);
                }
            }
        }
        Memberscroll.UpdateItemTotal(m_MemberList.Count);
        Memberscroll.ReloadAllItemData();
    }

    /// <summary>
    /// Clears in place, so any reference to these static lists sees them emptied. An empty list is
    /// simply skipped.
    /// </summary>
    void ClearList()
    {
        if (m_MemberList.Count > 0) m_MemberList.Clear();
        if (m_InvitingList.Count > 0) m_InvitingList.Clear();
        if (m_FriendList.Count > 0) m_FriendList.Clear();
    }

    /// <summary>
    /// Sets one grid's y and LayoutElement.preferredHeight according to the orientation and how
    /// many section titles sit above it. The vertical block runs after the horizontal one, so when
    /// both conditions hold the vertical values win. A grid that is inactive, or that matches
    /// neither block, gets y 0 and height 0.
    /// </summary>
    void ResetScrollGridSize(GameObject grid)
    {
        float y = 0;
        float height = 0;

        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight || Direction == "HOR")
        {
            if (grid == Memberscroll.gameObject && Memberscroll.gameObject.activeSelf)
            {
                y = y_onlyone_horizon;
                height = height_onlyone_horizon;
            }
            if (grid == Invitingscroll.gameObject && Invitingscroll.gameObject.activeSelf)
            {
                if (m_Title_MemberList.activeSelf)
                {
                    y = y_second_horizon;
                    height = height_second_horizon;
                }
                else
                {
                    y = y_onlyone_horizon;
                    height = height_onlyone_horizon;
                }
            }
            if (grid == Friendscroll.gameObject && Friendscroll.gameObject.activeSelf)
            {
                // In create mode the member title is hidden, and every later clause needs a
                // visible member title or !fromCreate. The one-title values therefore stand. For
                // example, with landscape layout the result is y -278.25 and height 440.5.
                if (fromCreate)
                {
                    y = y_onlyone_horizon;
                    height = height_onlyone_horizon;
                }
                // Outside create mode, one visible title above the friend grid gives the
                // second-position values. Two visible titles give the third-position values, for
                // example y -339.25 and height 310.5 in landscape. No visible title leaves 0.
                if ((!m_Title_InvitingList.activeSelf && m_Title_MemberList.activeSelf) || (m_Title_InvitingList.activeSelf && !m_Title_MemberList.activeSelf && !fromCreate))
                {
                    y = y_second_horizon;
                    height = height_second_horizon;
                }
                else if (m_Title_InvitingList.activeSelf && m_Title_MemberList.activeSelf && !fromCreate)
                {
                    y = y_third_horizon;
                    height = height_third_horizon;
                }
            }
        }
        if (Input.deviceOrientation == DeviceOrientation.Portrait || Direction == "VER")
        {
            if (grid == Memberscroll.gameObject && Memberscroll.gameObject.activeSelf)
            {
                y = y_onlyone_vertical;
                height = height_onlyone_vertical;
            }
            if (grid == Invitingscroll.gameObject && Invitingscroll.gameObject.activeSelf)
            {
                if (m_Title_MemberList.activeSelf)
                {
                    y = y_second_vertical;
                    height = height_second_vertical;
                }
                else
                {
                    y = y_onlyone_vertical;
                    height = height_onlyone_vertical;
                }
            }
            if (grid == Friendscroll.gameObject && Friendscroll.gameObject.activeSelf)
            {
                if (fromCreate)
                {
                    y = y_onlyone_vertical;
                    height = height_onlyone_vertical;
                }
                if ((!m_Title_InvitingList.activeSelf && m_Title_MemberList.activeSelf) || (m_Title_InvitingList.activeSelf && !m_Title_MemberList.activeSelf && !fromCreate))
                {
                    y = y_second_vertical;
                    height = height_second_vertical;
                }
                else if (m_Title_InvitingList.activeSelf && m_Title_MemberList.activeSelf && !fromCreate)
                {
                    y = y_third_vertical;
                    height = height_third_vertical;
                }
            }
        }
        // Only y changes; x and z are kept.
        grid.transform.localPosition = new Vector3(grid.transform.localPosition.x, y, grid.transform.localPosition.z);
        // Every grid needs a LayoutElement component, or GetComponent returns null and this line
        // throws.
        grid.GetComponent<LayoutElement>().preferredHeight = height;
    }

    public void ResetAllScrollGridSize()
    {
        ResetScrollGridSize(Memberscroll.gameObject);
        ResetScrollGridSize(Invitingscroll.gameObject);
        ResetScrollGridSize(Friendscroll.gameObject);
    }

    /// <summary>
    /// Places the inviting or friend title just below whatever is visible above it. Each active
    /// title above adds 61, and each active grid adds its content height minus 1. For example, a
    /// visible member title and an open member grid whose content is 401 high put the inviting
    /// title at y -461. Any other object is ignored.
    /// </summary>
    void ResetPosition(GameObject go)
    {
        float y = 0;
        float titleY1 = 0;
        float titleY2 = 0;
        float memberscroll_y = 0;
        float invitingscroll_y = 0;
        if (m_Title_MemberList.activeSelf)
        {
            titleY1 = 61;
        }
        if (m_Title_InvitingList.activeSelf)
        {
            titleY2 = 61;
        }
        if (Memberscroll.gameObject.activeSelf)
        {
            memberscroll_y = Memberscroll_content.GetComponent<RectTransform>().sizeDelta.y - 1;
        }
        if (Invitingscroll.gameObject.activeSelf)
        {
            invitingscroll_y = Invitingscroll_content.GetComponent<RectTransform>().sizeDelta.y - 1;
        }

        // The friend title also counts the inviting title and the inviting grid, so its offset is
        // the sum of both sections above it.
        if (go == m_Title_InvitingList)
        {
            y = titleY1 + memberscroll_y;
        }
        else if (go == m_Title_FriendList)
        {
            y = titleY1 + memberscroll_y;
            y += titleY2 + invitingscroll_y;
        }
        else
            return;
        // The offset is negated because the titles stack downward from the panel's top.
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, -y, go.transform.localPosition.z);
    }

    void ResetAllPosition()
    {
        ResetPosition(m_Title_InvitingList);
        ResetPosition(m_Title_FriendList);
    }

    /// <summary>
    /// Creates a standalone row under the panel, outside any scroll pool. For the local player, the
    /// row is moved to the top and the member title is then moved above it, so the title stays
    /// first. The row is tracked in the member or inviting lists so that DeleteAllGroupsMember
    /// destroys it.
    /// </summary>
    void AddGroupsMemberToList(PlayerChatData data, bool isInviting)
    {
        GameObject memberGridObj = GameObject.Instantiate(m_MemberGridPrefab);
        memberGridObj.transform.SetParent(m_MemberListPanel.transform, false);
        memberGridObj.transform.localScale = Vector3.one;
        GroupsMemberListGrid script = memberGridObj.GetComponent<GroupsMemberListGrid>();
        if (data.getName() == User.instance.userData.NickName)
        {
            memberGridObj.transform.SetAsFirstSibling();
            m_Title_MemberList.transform.SetAsFirstSibling();
        }
        script.SetMemberInfo(data.getName(), data.getFacephoto(), m_isOwner, true, true);

        if (!isInviting)
        {
            m_MemberObjList.Add(memberGridObj);
            m_MemberGridList.Add(script);
        }
        else
        {
            m_MemberObjList_Inviting.Add(memberGridObj);
            m_MemberGridList_Inviting.Add(script);
        }
    }

    /// <summary>
    /// Creates a standalone friend row with its initial pick and records a matching SelectFriend in
    /// GroupsMemberListGrid.FriendList.
    /// </summary>
    void AddFriendsToList(PlayerSocialData data, bool isSelect)
    {
        if (GroupsMemberListGrid.FriendList != null || GroupsMemberListGrid.FriendList.Count > 0)
        {
            GroupsMemberListGrid.FriendList.Clear();
        }
        GameObject memberGridObj = GameObject.Instantiate(m_MemberGridPrefab);
        memberGridObj.transform.SetParent(m_MemberListPanel.transform, false);
        memberGridObj.transform.localScale = Vector3.one;
        GroupsMemberListGrid script = memberGridObj.GetComponent<GroupsMemberListGrid>();
        script.SetMemberInfo(data.name, data.facephoto, true, false, isSelect);

        m_MemberObjList_Friend.Add(memberGridObj);
        m_MemberGridList_Friend.Add(script);

        SelectFriend select = new SelectFriend(data, isSelect);
        GroupsMemberListGrid.FriendList.Add(select);
    }

    /// <summary>
    /// Rebuilds GroupsMemberListGrid.FriendList with one SelectFriend per friend, picked when its
    /// name exactly matches a name from the create page. For example, friends [A, B, C] with names
    /// [B] give the picks false, true, false. All grids are closed and the inviting title is
    /// hidden, so the friend title lands at y 0.
    /// </summary>
    void UpdateMemberListFromCreateGroups(List<string> m_GroupsMemberNameList)
    {
        if (GroupsMemberListGrid.FriendList != null || GroupsMemberListGrid.FriendList.Count > 0)
        {
            GroupsMemberListGrid.FriendList.Clear();
        }
        m_Title.text = StringTable_AMFConfig.instance.GetString(1401017);
        m_Title_MemberList.SetActive(false);
        m_Title_FriendList.SetActive(true);
        foreach (PlayerSocialData data in User.instance.chatRoomData.friendList)
        {
            bool isSelect = false;
            for (int i = 0; i < m_GroupsMemberNameList.Count; i++)
            {
                if (data.name == m_GroupsMemberNameList[i])
                {
                    isSelect = true;
                    break;
                }

            }
            SelectFriend select = new SelectFriend(data, isSelect);
            GroupsMemberListGrid.FriendList.Add(select);
        }
        // Kept apart from GroupsMemberListGrid.FriendList, which searches replace with a filtered
        // list; ShowAll and ConfirmClick read the full set from here.
        m_CreateFriends = new List<SelectFriend>(GroupsMemberListGrid.FriendList);
        ResetPosition(m_Title_FriendList);
        // The rows are bound before the grid opens. OpenScrollGrid resizes every grid, and the
        // friend grid is sized again once it is active.
        InitScroll(ListType.Create);
        OpenScrollGrid(Friendscroll);
        ResetScrollGridSize(Friendscroll.gameObject);
    }

    /// <summary>
    /// Linear scan with an exact, case-sensitive name comparison.
    /// </summary>
    bool CheckInGroup(string name, List<PlayerChatData> playerList)
    {
        foreach (PlayerChatData data in playerList)
        {
            if (name == data.getName())
                return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys only the standalone rows. Unity defers Destroy until the end of the frame. It also
    /// clears the tracking lists, hides the inviting and friend titles and empties the data lists.
    /// The pooled scroll rows remain and are rebound later.
    /// </summary>
    void DeleteAllGroupsMember()
    {
        foreach (GameObject go in m_MemberObjList)
        {
            UnityEngine.GameObject.Destroy(go);
        }
        foreach (GameObject go in m_MemberObjList_Inviting)
        {
            UnityEngine.GameObject.Destroy(go);
        }
        foreach (GameObject go in m_MemberObjList_Friend)
        {
            UnityEngine.GameObject.Destroy(go);
        }
        m_MemberObjList.Clear();
        m_MemberObjList_Inviting.Clear();
        m_MemberObjList_Friend.Clear();
        m_MemberGridList.Clear();
        m_MemberGridList_Inviting.Clear();
        m_MemberGridList_Friend.Clear();
        m_Title_InvitingList.SetActive(false);
        m_Title_FriendList.SetActive(false);
        ClearList();
    }

    /// <summary>
    /// Hides all three grids and marks them closed, but leaves their titles visible. Callers
    /// recompute sizes and title positions afterwards.
    /// </summary>
    void CloseAllScrollGird()
    {
        Memberscroll.gameObject.SetActive(false);
        m_Arrow_MemberList.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
        m_isMemberListOpen = false;
        Invitingscroll.gameObject.SetActive(false);
        m_Arrow_InvitingList.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
        m_isInvitingListOpen = false;
        Friendscroll.gameObject.SetActive(false);
        m_Arrow_FriendList.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
        m_isFriendListOpen = false;
    }

    /// <summary>
    /// Opening a grid changes what sits above the later titles, so sizes and positions are
    /// recomputed for all sections, not only this one.
    /// </summary>
    void OpenScrollGrid(InfiniteScroll scroll)
    {
        if (scroll == Memberscroll)
        {
            m_Arrow_MemberList.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_isMemberListOpen = true;
        }
        else if (scroll == Invitingscroll)
        {
            m_Arrow_InvitingList.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_isInvitingListOpen = true;
        }
        else if (scroll == Friendscroll)
        {
            m_Arrow_FriendList.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_isFriendListOpen = true;
        }
        scroll.gameObject.SetActive(true);
        ResetAllScrollGridSize();
        ResetAllPosition();
    }

    /// <summary>
    /// Only one section is open at a time. Closing collapses every grid and slides each member row
    /// back with Initpos. Opening collapses the others first, then binds the data and resizes.
    /// </summary>
    void MemberListArrowClick(GameObject obj)
    {
        if (m_isMemberListOpen)
        {
            m_isMemberListOpen = false;
            m_Arrow_MemberList.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
            CloseAllScrollGird();
            ResetAllPosition();
            foreach (Transform child in Memberscroll_content.transform)
            {
                child.GetComponent<GroupsMemberListGrid>().Initpos();
            }
        }
        else
        {
            m_isMemberListOpen = true;
            CloseAllScrollGird();
            OpenScrollGrid(Memberscroll);
            InitScroll(ListType.Member);
            ResetAllPosition();
            ResetScrollGridSize(Memberscroll.gameObject);
        }
    }
    /// <summary>
    /// Mirrors the member arrow for the invitee section.
    /// </summary>
    void InvitingListArrowClick(GameObject obj)
    {
        if (m_isInvitingListOpen)
        {
            m_isInvitingListOpen = false;
            m_Arrow_InvitingList.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
            CloseAllScrollGird();
            ResetAllPosition();
            foreach (Transform child in Invitingscroll_content.transform)
            {
                child.GetComponent<GroupsMemberListGrid>().Initpos();
            }
        }
        else
        {
            m_isInvitingListOpen = true;
            CloseAllScrollGird();
            OpenScrollGrid(Invitingscroll);
            InitScroll(ListType.Inviting);
            ResetAllPosition();
            ResetScrollGridSize(Invitingscroll.gameObject);
        }
    }
    /// <summary>
    /// Mirrors the member arrow for the friend section. When opening, create mode binds the picker
    /// data instead of m_FriendList.
    /// </summary>
    void FriendListArrowClick(GameObject obj)
    {
        if (m_isFriendListOpen)
        {
            m_isFriendListOpen = false;
            m_Arrow_FriendList.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);
            CloseAllScrollGird();
            ResetAllPosition();
            foreach (Transform child in Friendscroll_content.transform)
            {
                child.GetComponent<GroupsMemberListGrid>().Initpos();
            }
        }
        else
        {
            m_isFriendListOpen = true;
            CloseAllScrollGird();
            OpenScrollGrid(Friendscroll);
            if (fromCreate)
            {
                InitScroll(ListType.Create);
            }
            else
            {
                InitScroll(ListType.Friend);
            }
            ResetAllPosition();
            ResetScrollGridSize(Friendscroll.gameObject);
        }
    }

    /// <summary>
    /// Slides back any open member row, navigates according to m_OpenFrom, and then calls
    /// GroupsMemberListGrid.ResetFriendList, whatever the origin.
    /// </summary>
    void ReturnClick(GameObject obj)
    {
        if (Memberscroll.gameObject.activeSelf)
        {
            foreach (Transform child in Memberscroll_content.transform)
            {
                child.GetComponent<GroupsMemberListGrid>().Initpos();
            }
        }
        switch (m_OpenFrom)
        {
            case OpenListFrom.CHATROOM:
                // Reopens the current group's chat, using its id and the creation time from the
                // player's channel info.
                m_ChatWindow.OpenGroupsChatRoom(User.instance.chatRoomData.Groups_id_now, User.instance.chatRoomData.GetPlayerGroupChannelInfo(User.instance.chatRoomData.Groups_id_now).createTime);
                m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();
                break;
            case OpenListFrom.GROUPLIST:
                m_ChatWindow.OpenGroupsListPage(null);
                break;
            case OpenListFrom.CREATEGROUP:
                m_ChatWindow.m_GroupsGroup.m_GroupsCreate.show(false);
                break;
        }
        GroupsMemberListGrid.ResetFriendList();
    }

    /// <summary>
    /// Collects the names of the picked friends. In create mode they go back to the create page,
    /// even when no friend is picked. Otherwise the owner sends one invite, with no reply handler,
    /// holding the group id, own nickname, group password, face photo and the names. A non-owner
    /// sends nothing. Navigation back follows in every case.
    /// </summary>
    void ConfirmClick(GameObject obj)
    {
        List<string> Groups_InvitePlayers = new List<string>();
        // In create mode a search shows only part of the picks, so they are read from the whole list.
        List<SelectFriend> picks = fromCreate ? m_CreateFriends : GroupsMemberListGrid.FriendList;
        for (int i = 0; i < picks.Count; i++)
        {
            if (picks[i].Select)
            {
                Groups_InvitePlayers.Add(picks[i].data.name);
            }
        }
        if (m_OpenFrom == OpenListFrom.CREATEGROUP)
        {
            m_ChatWindow.m_GroupsGroup.m_GroupsCreate.UpdateGroupsMemberList(Groups_InvitePlayers);
        }
        else if (m_isOwner)
        {
            if (Groups_InvitePlayers.Count != 0)
            {
                MessageHandler.instance.send(MessageTypeID.C_INVITE_GROUP, new GroupMessage(User.instance.chatRoomData.Groups_id_now, User.instance.userData.NickName, User.instance.chatRoomData.Groups_Password_now, User.instance.userData.FacePhoto, Groups_InvitePlayers));
            }
        }
        ReturnClick(obj);
    }

    /// <summary>
    /// An empty or null value restores the full lists; any other value filters by substring.
    /// </summary>
    void SearchMember(string value)
    {
        m_SearchStr = value;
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
    /// Restores the unfiltered sections but leaves every grid collapsed. The member title is hidden
    /// in create mode, and the other titles are shown only when they have data.
    /// </summary>
    void ShowAll()
    {
        CloseAllScrollGird();
        // Cleared before the InitScroll calls, which would otherwise return at once.
        isSearching = false;
        m_Title_MemberList.SetActive(m_OpenFrom != OpenListFrom.CREATEGROUP);
        InitScroll(ListType.Member);
        InitScroll(ListType.Inviting);
        if (fromCreate)
        {
            // The picker's whole list comes back, with the picks made before and during the search.
            GroupsMemberListGrid.FriendList = new List<SelectFriend>(m_CreateFriends);
        }
        InitScroll(fromCreate ? ListType.Create : ListType.Friend);
        if (m_InvitingList.Count > 0)
        {
            m_Title_InvitingList.SetActive(true);
        }
        // In create mode the friend title is shown even with no friends, because the picker always
        // has that section.
        if (m_FriendList.Count > 0 || fromCreate)
        {
            m_Title_FriendList.SetActive(true);
        }
        ResetAllScrollGridSize();
        ResetAllPosition();
    }

    /// <summary>
    /// Filters each section with string.Contains, which is ordinal and case-sensitive: "an" matches
    /// "Dan" but not "DAN". A title stays visible only when its section has matches. The rows are
    /// rebound directly, since isSearching now makes InitScroll return. Totals and scrollbars are
    /// reset, and all grids stay collapsed until an arrow opens one.
    /// </summary>
    void ShowSearch(string value)
    {
        CloseAllScrollGird();
        isSearching = true;
        bool isOpenTitle = false;
        List<PlayerChatData> m_SearchMembers = new List<PlayerChatData>();
        for (int i = 0; i < m_MemberList.Count; i++)
        {
            if (m_MemberList[i].getName().Contains(value))
            {
                m_SearchMembers.Add(m_MemberList[i]);
            }
        }
        if (m_SearchMembers.Count > 0)
        {
            isOpenTitle = true;
        }
        m_Title_MemberList.SetActive(isOpenTitle);
        isOpenTitle = false;

        List<PlayerChatData> m_SearchInvites = new List<PlayerChatData>();
        if (m_InvitingList.Count > 0)
        {
            for (int i = 0; i < m_InvitingList.Count; i++)
            {
                if (m_InvitingList[i].getName().Contains(value))
                {
                    m_SearchInvites.Add(m_InvitingList[i]);
                }
            }
        }
        if (m_SearchInvites.Count > 0)
        {
            isOpenTitle = true;
        }
        m_Title_InvitingList.SetActive(isOpenTitle);
        isOpenTitle = false;

        List<PlayerSocialData> m_SearchFriends = new List<PlayerSocialData>();
        // In create mode the picker's own entries are filtered, so their picks are kept.
        List<SelectFriend> m_SearchPicks = m_CreateFriends.FindAll(f => f.data.name.Contains(value));
        if (m_FriendList.Count > 0)
        {
            for (int i = 0; i < m_FriendList.Count; i++)
            {
                if (m_FriendList[i].name.Contains(value))
                {
                    m_SearchFriends.Add(m_FriendList[i]);
                }
            }
        }
        // The friend title follows the list that this mode actually shows.
        if ((fromCreate ? m_SearchPicks.Count : m_SearchFriends.Count) > 0)
        {
            isOpenTitle = true;
        }
        m_Title_FriendList.SetActive(isOpenTitle);

        foreach (Transform child in Memberscroll_content.transform)
        {
            child.GetComponent<GroupsMemberListGrid>().InitData(m_SearchMembers, ListType.Member);
        }
        Memberscroll.UpdateItemTotal(m_SearchMembers.Count);
        Memberscroll.ReloadAllItemData();
        Memberscrollbar.value = 1;

        foreach (Transform child in Invitingscroll_content.transform)
        {
            child.GetComponent<GroupsMemberListGrid>().InitData(m_SearchInvites, ListType.Inviting);
        }
        Invitingscroll.UpdateItemTotal(m_SearchInvites.Count);
        Invitingscroll.ReloadAllItemData();
        Invitingscrollbar.value = 1;

        if (fromCreate)
        {
            // The rows now read the filtered picks; ShowAll restores the full list from
            // m_CreateFriends.
            GroupsMemberListGrid.FriendList = m_SearchPicks;
        }
        foreach (Transform child in Friendscroll_content.transform)
        {
            if (fromCreate)
                child.GetComponent<GroupsMemberListGrid>().InitCreateData();
            else
                child.GetComponent<GroupsMemberListGrid>().InitFriendData(m_SearchFriends, ListType.Friend);
        }
        // The item total matches the list the rows were just given, so reloads stay inside it.
        Friendscroll.UpdateItemTotal(fromCreate ? m_SearchPicks.Count : m_SearchFriends.Count);
        Friendscroll.ReloadAllItemData();
        Friendscrollbar.value = 1;

        ResetAllScrollGridSize();
        ResetAllPosition();
    }

    /// <summary>
    /// Opens the member grid when its title is showing, otherwise the inviting grid when its title
    /// is showing.
    /// </summary>
    void CheckAndOpen()
    {
        if (m_Title_MemberList.activeSelf)
        {
            OpenScrollGrid(Memberscroll);
            return;
        }
        if (m_Title_InvitingList.activeSelf)
        {
            OpenScrollGrid(Invitingscroll);
            return;
        }
        if (m_Title_MemberList.activeSelf)
        {
            OpenScrollGrid(Friendscroll);
            return;
        }
    }
}
