/*
 * Drives the group side of a chat window: a scrolling groups list with three collapsible sections
 * (pending invites, joined groups, and public groups not yet joined), a search filter over that
 * list, and a group chat room with paged history. The constructor finds UI nodes under the window,
 * wires the buttons, creates the create, member-list and information subpanels, and asks the
 * server for the player's groups and invites. Server replies arrive through MessageQueueHandle,
 * which updates the shared User.instance.chatRoomData lists and the per-group message buffers in
 * m_GroupsChatPlayerList. ShowGroupsList and ShowSearch rebuild the Infinity list view from that
 * data. Three header indices record where each section starts, so collapse and expand can remove
 * and reinsert rows at the right positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


/// <summary>
/// A plain class rather than a component, so its Update runs only if the owner calls it. All UI
/// references are filled once by init from the window object passed to the constructor.
/// </summary>
public class Group_Groups
{
    private GameObject m_ChatWindowObj = null;
    private ChatWindow m_ChatWindow = null;

    /// <summary>
    /// Root of the groups-list page. Its activeSelf is checked by message handlers to decide
    /// whether the list should be rebuilt.
    /// </summary>
    public GameObject m_GroupsList = null;
    private GameObject m_CreateGroupsBtn = null;
    private GameObject m_ReturnBtn = null;
    private GameObject m_GroupsListPanel = null;
    private RectTransform m_Title_WaitToAdd = null;
    private RectTransform m_Title_MyGroups = null;
    private RectTransform m_Title_PublicGroups = null;
    private GameObject m_Arrow_WaitToAdd = null;
    private GameObject m_Arrow_MyGroups = null;
    private GameObject m_Arrow_PublicGroups = null;
    private InputField m_SearchGroup = null;
    /// <summary>
    /// Holds the latest search box text, written on every keystroke by SearchGroup.
    /// </summary>
    private string m_SearchStr = string.Empty;
    private GameObject m_GroupsPrefabPublic = null;
    private GameObject m_GroupsPrefabOwner = null;
    private GameObject m_GroupsPrefabWait = null;

    private List<GameObject> m_GroupsGridList_Wait = new List<GameObject>();
    private List<GameObject> m_GroupsGridList_Owner = new List<GameObject>();
    private List<GameObject> m_GroupsGridList_Public = new List<GameObject>();

    public ScrollRect m_GroupsList_ScrollRect = null;

    /// <summary>
    /// Euler rotation given to a section's arrow when the section is collapsed. A 180° turn about z
    /// flips it, and Vector3.zero restores it on expand.
    /// </summary>
    private Vector3 m_CloseListArrowRotation = new Vector3(0, 0, 180);
    /// <summary>
    /// Every section starts expanded, and ClearGroupList sets all three flags back to true on each
    /// rebuild.
    /// </summary>
    private bool m_isWaitGroupListOpen = true;
    private bool m_isOwnerGroupListOpen = true;
    private bool m_isPublicGroupListOpen = true;

    /// <summary>
    /// Each index is the position of a section's title row in grouplist_inf.list, or -1 when that
    /// section has no title. Its rows follow the title contiguously. Example: 2 invites and 3
    /// joined groups give WaitToAdd_index 0, MyGroups_index 3 and PublicGroups_index 7.
    /// </summary>
    private int WaitToAdd_index = -1;
    private int MyGroups_index = -1;
    private int PublicGroups_index = -1;

    /////////////////////////////////////
    public GroupsCreate m_GroupsCreate = null;
    public GroupsMemberList m_GroupsMemberList = null;
    public GroupsInformation m_GroupsInformation = null;
    ////////////////////////////////////

    private bool issearching = false;



    /// <summary>
    /// The CloneData of each row added by the full build (ShowGroupsList), kept per section. Arrow
    /// clicks re-insert rows from these when a section is expanded.
    /// </summary>
    private List<Infinity.CloneData> originalwaittoadd = new List<Infinity.CloneData>();
    private List<Infinity.CloneData> originalownergroup = new List<Infinity.CloneData>();
    private List<Infinity.CloneData> originalpublicgroup = new List<Infinity.CloneData>();

    /// <summary>
    /// The same per-section row records, filled by the search build. The issearching flag decides
    /// whether arrow clicks use these lists or the original ones.
    /// </summary>
    private List<Infinity.CloneData> searchwaittoadd = new List<Infinity.CloneData>();
    private List<Infinity.CloneData> searchownergroup = new List<Infinity.CloneData>();
    private List<Infinity.CloneData> searchpublicgroup = new List<Infinity.CloneData>();

    /// <summary>
    /// The virtualised list view behind the groups page. Every title and row in all three sections
    /// lives in its list, in display order.
    /// </summary>
    public Infinity grouplist_inf;


    //---------  group chat room layout ---------------------------
    public GameObject m_GroupsChatRoom = null;
    private GameObject m_GroupSettingBtn_Owner = null;
    private GameObject m_GroupSettingBtn = null;
    private GameObject m_GroupsChatRoom_ReturnBtn = null;
    private GameObject m_ServerNotify_Open = null;
    private GameObject m_ServerNotify_Close = null;

    /// <summary>
    /// The chat room's scrollbar. Barcheck listens to it to trigger loading of older messages.
    /// </summary>
    public Scrollbar scrollbar = null;
    public ScrollRectCopy m_scrollcopy = null;

    public Text m_GroupsChatRoom_Text = null;

    // load old
    private const int eachloadcount = 10;
    /// <summary>
    /// Index of the newest message not yet drawn when paging backward through history.
    /// showAllGroupsChat_Message sets it and LoadOld moves it down one page at a time.
    /// </summary>
    private int nextindex = 0;
    private const int ShowGroupChatCount_Max = 20;
    /// <summary>
    /// Becomes true once the whole history of the open room is on screen. Barcheck then detaches
    /// itself, so no further pages are requested.
    /// </summary>
    public bool isNoOldGroup = false;
    /// <summary>
    /// Records which page opened the chat room, so the room's back button can return there.
    /// </summary>
    private OpenFrom m_OpenFrom = OpenFrom.CHATLIST;
  
      //-----------------------list---------------------------
    private long m_createTime;
    /// <summary>
    /// Together with m_createTime, this identifies the room LoadOld pages through. Both are set
    /// when a room is shown with isLoadOldChat.
    /// </summary>
    private int m_enter_channel_id;
    private GameObject m_GroupChatPrefab = null;
    /// <summary>
    /// One message buffer per group chat, matched by group id plus group creation time. A group
    /// recreated under the same id therefore gets a separate buffer.
    /// </summary>
    public List<GroupsChatPlayer> m_GroupsChatPlayerList = new List<GroupsChatPlayer>();
    /// <summary>
    /// Chat-list row objects searched by group id in InitPlayerListPos, Update_GroupsMemberCount
    /// and ChatDelete. GetGroupsChatObjList exposes them.
    /// </summary>
    private List<GameObject> m_GroupsChatObjList = null;
    private Transform m_GroupsChatPanel = null;
    /// <summary>
    /// RectTransform of the group-chat row prefab, used as the template for rows added to the
    /// private chat list view.
    /// </summary>
    private RectTransform prefab = null;

   

    /// <summary>
    /// m_ChatWindow comes from UIManager, not from the chatWindow object, so the ChatWindow UI must
    /// already be registered there. Because init runs here, the instance is fully wired once it is
    /// constructed.
    /// </summary>
    public Group_Groups(GameObject chatWindow)
    {
        m_ChatWindowObj = chatWindow;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();

        init();
    }

    /// <summary>
    /// Builds the groups-list page. It then calls GroupsChatRoom_init, which sets m_GroupsChatRoom
    /// (hide depends on it), and the chat-list setup. The subpanels are created next, and the two
    /// server requests go out last.
    /// </summary>
    private void init()
    {
        // All page nodes sit under this prefix below the chat window object.
        string path = "GroupMask/Group/";

        m_GroupsList = m_ChatWindowObj.transform.Find(path + "Group_GroupsList").gameObject;
        m_CreateGroupsBtn = m_GroupsList.transform.Find("FunctionBar/CreateGroup").gameObject;
        m_ReturnBtn = m_GroupsList.transform.Find("FunctionBar/Back").gameObject;
        m_GroupsListPanel = m_GroupsList.transform.Find("GroupsList/Layout/Panel").gameObject;
        m_GroupsList_ScrollRect = m_GroupsList.transform.Find("GroupsList/Layout").GetComponent<ScrollRect>();
        m_SearchGroup = m_GroupsList.transform.Find("FunctionBar/SearchGroup").GetComponent<InputField>();
        
        grouplist_inf = m_GroupsList.transform.Find("GroupsList/Layout").GetComponent<Infinity>();

        // One row prefab per section: public groups, joined groups and pending invites.
        m_GroupsPrefabPublic = ResourceCenter.instance.getResource("GroupsList_Frame", ".prefab", "Prefabs/ChatRoom/") as GameObject;
        m_GroupsPrefabOwner = ResourceCenter.instance.getResource("GroupsList_Frame_Owner", ".prefab", "Prefabs/ChatRoom/") as GameObject;
        m_GroupsPrefabWait = ResourceCenter.instance.getResource("GroupsList_Frame_Wait", ".prefab", "Prefabs/ChatRoom/") as GameObject;

        // Section titles are loaded as prefabs. Their RectTransforms are passed to
        // grouplist_inf.Add as templates.
        m_Title_WaitToAdd = (ResourceCenter.instance.getResource("Title_WaitToAdd", ".prefab", "Prefabs/ChatRoom/") as GameObject).GetComponent<RectTransform>(); 
        m_Title_MyGroups = (ResourceCenter.instance.getResource("Title_MyGroups", ".prefab", "Prefabs/ChatRoom/") as GameObject).GetComponent<RectTransform>(); 
        m_Title_PublicGroups = (ResourceCenter.instance.getResource("Title_PublicGroups", ".prefab", "Prefabs/ChatRoom/") as GameObject).GetComponent<RectTransform>(); 

        EventTriggerListener.Get(m_ReturnBtn).onClick += OpenPrivatechatPage;
        ButtonEffectSoundListener.SetButtonSound(m_ReturnBtn, EffectSound.UI_Page, EffectSound.None);

        EventTriggerListener.Get(m_CreateGroupsBtn).onClick += OpenCreateGroupPage;
        ButtonEffectSoundListener.SetButtonSound(m_CreateGroupsBtn, EffectSound.UI_Page, EffectSound.None);

        // Filters on every text change, not on submit.
        m_SearchGroup.onValueChange.AddListener(SearchGroup);

        GroupsChatRoom_init();

        PriavteAndGroupsChatList_init();

        m_GroupsCreate = new GroupsCreate(m_ChatWindowObj);
        m_GroupsMemberList = new GroupsMemberList(m_ChatWindowObj);
        m_GroupsInformation = new GroupsInformation(m_ChatWindowObj);
        
        // Asks the server for the player's groups and pending invites. MessageQueueHandle has the
        // cases that store such lists into chatRoomData.
        MessageHandler.instance.send(MessageTypeID.C_GET_PLAYER_GROUP_LIST, null, null, false, ModuleIDType.CHAT_ONLY);
        MessageHandler.instance.send(MessageTypeID.C_GET_PLAYER_INVITE_MESSAGE, null, null, false, ModuleIDType.CHAT_ONLY);
    }

    /// <summary>
    /// Closes the subpanels, then hides both group pages. The list panel goes back to the origin,
    /// so the next open starts at the top.
    /// </summary>
    public void hide()
    {
        m_GroupsCreate.hide();
        m_GroupsMemberList.hide();
        m_GroupsInformation.hide();

        m_GroupsList.SetActive(false);
        m_GroupsChatRoom.SetActive(false);

        // Clearing the text goes through the InputField's value-changed event to SearchGroup. If
        // the box held text, that rebuilds the full list.
        m_SearchGroup.text = string.Empty;
        m_GroupsListPanel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The back button on the list page returns to the chat list by calling ChatRoomClick with no
    /// source object.
    /// </summary>
    private void OpenPrivatechatPage(GameObject obj)
    {
        m_ChatWindow.ChatRoomClick(null);
    }

    private void OpenCreateGroupPage(GameObject obj)
    {
        // When group chat is limited for this player, a string-table message box is shown and the
        // create page stays closed.
        if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_GROUP_TALK))
        {
            MessageBoxUI MsgBox = UIManager.instance.GetUI<MessageBoxUI>();
            MsgBox.ShowChatWindow(StringTable_AMFConfig.instance.GetString(1401001), MessageBoxType.BOX_OK);
            return;
        }

        m_GroupsCreate.show(true);
    }

    /// <summary>
    /// Toggles the invites section. Collapsing removes its rows from the view; expanding puts them
    /// back after the title. Either way, the indices of the later sections shift by the same
    /// amount.
    /// </summary>
    private void WaitGroupListArrowClick(GameObject obj)
    {
        var copylist = new List<Infinity.CloneData>();

        // Uses the row records of whichever build is on screen, search or full, so the count
        // matches the rows actually shown.
        if (issearching)
            copylist = searchwaittoadd;
        else
            copylist = originalwaittoadd;


        if (m_isWaitGroupListOpen)
        {
            m_isWaitGroupListOpen = false;
            obj.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);

            for (int i = 0; i < copylist.Count; i++)
            {
                // Always removes at the slot just after the title, because each removal moves the
                // next row up into it.
                grouplist_inf.Remove(WaitToAdd_index + 1);
            }

            // Later sections move up by the number of rows removed. Example: 3 invites with
            // MyGroups_index 4 and PublicGroups_index 7 become 1 and 4.
            MyGroups_index = MyGroups_index - copylist.Count;
            PublicGroups_index = PublicGroups_index - copylist.Count;
        }
        else
        {
            m_isWaitGroupListOpen = true;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

            // Expanding puts each recorded row back at the slot after the title.
            for (int i = 0; i < copylist.Count; i++)
            {
                var tmp = copylist[i];
                grouplist_inf.Insert(tmp.prototype, tmp.set, WaitToAdd_index + 1);

                // Each insertion pushes both later titles down by one.
                MyGroups_index++;
                PublicGroups_index++;
            }
        }
    }

    /// <summary>
    /// Toggles the joined-groups section. Only the public section comes after it, so only
    /// PublicGroups_index shifts.
    /// </summary>
    private void OwnerGroupListArrowClick(GameObject obj)
    {

        var copylist = new List<Infinity.CloneData>();

        if (issearching)
            copylist = searchownergroup;
        else
            copylist = originalownergroup;


        if (m_isOwnerGroupListOpen)
        {
            m_isOwnerGroupListOpen = false;
            obj.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);

            for (int i = 0; i < copylist.Count; i++)
            {
                grouplist_inf.Remove(MyGroups_index + 1);
            }
            // Example: 2 joined rows removed with PublicGroups_index 6 gives 4.
            PublicGroups_index = PublicGroups_index - copylist.Count;
        }
        else
        {
            m_isOwnerGroupListOpen = true;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

            for (int i = 0; i < copylist.Count; i++)
            {
                var tmp = copylist[i];
                grouplist_inf.Insert(tmp.prototype, tmp.set, MyGroups_index + 1);
                PublicGroups_index++;
            }
        }
    }

    /// <summary>
    /// Toggles the public section. It is the last section, so no other index needs adjusting.
    /// </summary>
    private void PublicGroupListArrowClick(GameObject obj)
    {

        var copylist = new List<Infinity.CloneData>();

        if (issearching)
            copylist = searchpublicgroup;
        else
            copylist = originalpublicgroup;


        if (m_isPublicGroupListOpen)
        {
            m_isPublicGroupListOpen = false;
            obj.transform.localRotation = Quaternion.Euler(m_CloseListArrowRotation);

            for (int i = 0; i < copylist.Count; i++)
            {
                grouplist_inf.Remove(PublicGroups_index + 1);
            }
        }
        else
        {
            m_isPublicGroupListOpen = true;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

            for (int i = 0; i < copylist.Count; i++)
            {
                var tmp = copylist[i];
                grouplist_inf.Insert(tmp.prototype, tmp.set, PublicGroups_index + 1);
            }
        }
    }

    public void UpdateGroupsList()
    {
    }

    /// <summary>
    /// Full rebuild from chatRoomData. Sections are appended in order (invites, joined, public),
    /// and each Add* captures its title index as it goes, so this order sets the index relations
    /// the arrow handlers rely on.
    /// </summary>
    public void ShowGroupsList()
    {
        ClearGroupList();
        issearching = false;
        // A copy, so AddGroupOwner works on its own list rather than the shared player group list.
        List<ChannelInfo> newList = new List<ChannelInfo>(User.instance.chatRoomData.m_PlayerGroupList);
        List<ChannelInfo> publicgroup = new List<ChannelInfo>();
        foreach (var group in User.instance.chatRoomData.m_PublicGroupList)
        {
            // Drops public groups the player has already joined. AddGroupPublic further drops
            // those with a pending invite.
            if (!m_ChatWindow.CheckGroupJoin(group.channelID))
            {
                publicgroup.Add(group);
            }
        }
        AddGroupWait();
        AddGroupOwner(newList);
        AddGroupPublic(publicgroup);
        // Refreshes the unread count shown by the private chat group.
        m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();
    }

    /// <summary>
    /// Resets the view, the original row records, the title indices and the open flags. The search
    /// row lists are not touched here; ShowSearch clears those itself.
    /// </summary>
    private void ClearGroupList()
    {
        grouplist_inf.Clear();

        originalwaittoadd.Clear();
        originalownergroup.Clear();
        originalpublicgroup.Clear();

        WaitToAdd_index = -1;
        MyGroups_index = -1;
        PublicGroups_index = -1;

        m_isWaitGroupListOpen = true;
        m_isOwnerGroupListOpen = true;
        m_isPublicGroupListOpen = true;
    }

    /// <summary>
    /// Calls InitPos on every child of the list content that has a SlideDetecter2 component.
    /// Children without one are skipped.
    /// </summary>
    public void InitGroupListPos()
    {
        for (int i = 0; i < grouplist_inf.scrollRect.content.childCount; i++)
        {
            if (grouplist_inf.scrollRect.content.GetChild(i).GetComponent<SlideDetecter2>() != null)
            {
                grouplist_inf.scrollRect.content.GetChild(i).GetComponent<SlideDetecter2>().InitPos();
            }
        }
    }

    /// <summary>
    /// Calls InstantBack on every SlideDetecter2 among the list content's children.
    /// </summary>
    public void InstantBack()
    {
        for (int i = 0; i < grouplist_inf.scrollRect.content.childCount; i++)
        {
            if (grouplist_inf.scrollRect.content.GetChild(i).GetComponent<SlideDetecter2>() != null)
            {
                grouplist_inf.scrollRect.content.GetChild(i).GetComponent<SlideDetecter2>().InstantBack();
            }
        }
    }

    /// <summary>
    /// An empty or null value shows the full list. Any other value filters with string.Contains,
    /// which is an ordinal, case-sensitive substring match.
    /// </summary>
    private void SearchGroup(string value)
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

    private void ShowAll()
    {
        ShowGroupsList();
    }

    /// <summary>
    /// Builds the filtered list. Invites are matched by group name; joined groups by name, with the
    /// player's own groups moved first; public groups must be not joined, not invited, and
    /// name-matched.
    /// </summary>
    private void ShowSearch(string value)
    {
        issearching = true;

        // These lists are cleared before refilling because ClearGroupList leaves them alone.
        if (searchwaittoadd.Count > 0)
        {
            searchwaittoadd.Clear();
        }

        if (searchownergroup.Count > 0)
        {
            searchownergroup.Clear();
        }

        if (searchpublicgroup.Count > 0)
        {
            searchpublicgroup.Clear();
        }
        
        List<GroupMessage> waittoaddlist = new List<GroupMessage>();
        // Invites are matched on groupName; the other two sections match on name.
        for (int i = 0; i < User.instance.chatRoomData.m_WaitGroupList.Count; i++)
        {
            if (User.instance.chatRoomData.m_WaitGroupList[i].groupName.Contains(value))
            {
                waittoaddlist.Add(User.instance.chatRoomData.m_WaitGroupList[i]);
            }
        }
        //-----------------------------------------------------------------------------------
        List<ChannelInfo> ownergrouplist = new List<ChannelInfo>();
        for (int i = 0; i < User.instance.chatRoomData.m_PlayerGroupList.Count; i++)
        {
            if (User.instance.chatRoomData.m_PlayerGroupList[i].name.Contains(value))
            {
                ownergrouplist.Add(User.instance.chatRoomData.m_PlayerGroupList[i]);
            }
        }
        // Each owned group is moved to the front as it is found, which puts owned groups in
        // reverse of their found order. Example: [A, B(own), C(own)] becomes [B, A, C] and then
        // [C, B, A]. Items before i shift right, so index i+1 still holds the next unvisited
        // entry.
        for (int i = 0; i < ownergrouplist.Count; i++)
        {
            if (ownergrouplist[i].ownerName == User.instance.userData.NickName)
            {
                ChannelInfo tmpinfo = ownergrouplist[i];
                ownergrouplist.Remove(tmpinfo);
                ownergrouplist.Insert(0, tmpinfo);
            }
        }//--------------------------------------------------------------------

      

        var publicgrouplist = new List<ChannelInfo>();
        var infopublicgrouplist = new List<ChannelInfo>();

        // First drops public groups the player already belongs to.
        for (int i = 0; i < User.instance.chatRoomData.m_PublicGroupList.Count; i++)
        {
            if (!m_ChatWindow.CheckGroupJoin(User.instance.chatRoomData.m_PublicGroupList[i].channelID))
            {
                publicgrouplist.Add(User.instance.chatRoomData.m_PublicGroupList[i]);
            }

        }


        // Then drops public groups that have a pending invite, since those already appear in the
        // invites section. The i-- makes the element that slid into slot i get checked next.
        for (int i = 0; i < publicgrouplist.Count; i++)
        {
            
            
            for (int j = 0; j < User.instance.chatRoomData.m_WaitGroupList.Count; j++)
            {
                if (User.instance.chatRoomData.m_WaitGroupList[j].channel == publicgrouplist[i].channelID)
                {
                    publicgrouplist.RemoveAt(i);
                    i--;
                    break;
                }
            }
            
        }

        // The name filter runs last, on the groups that survived both exclusions.
        for (int i = 0; i < publicgrouplist.Count; i++)
        {
            if (publicgrouplist[i].name.Contains(value))
            {
                infopublicgrouplist.Add(publicgrouplist[i]);
            }
        }//---------------------------------------------------------------------

       // clear
        ClearGroupList();
       //add

        AddSearchWait(waittoaddlist);
        // Sections are appended in the same order as the full build. Because ClearGroupList has
        // just reset the title indices to -1, each Add method records a fresh index. issearching
        // stays true, so arrow clicks use the search row lists.
        AddSearchOwner(ownergrouplist);
        AddSearchPublic(infopublicgrouplist);
    }

    /// <summary>
    /// Adds the invites title and rows only when at least one invite matched, recording each row in
    /// searchwaittoadd.
    /// </summary>
    private void AddSearchWait(List<GroupMessage> info)
    {
        if (info.Count > 0)
        {
            Infinity.CloneData tmpset = null;
            // The callback receives the title's RectTransform. It sets unit scale and assigns the
            // arrow's click handler with =, so a reused title ends up with exactly one handler.
            tmpset = grouplist_inf.Add(m_Title_WaitToAdd, (rect) =>
            {
                rect.transform.localScale = Vector3.one;

                EventTriggerListener.Get(rect.transform.Find("Arrow").gameObject).onClick = WaitGroupListArrowClick;
                ButtonEffectSoundListener.SetButtonSound(rect.transform.Find("Arrow").gameObject, EffectSound.UI_Pick, EffectSound.None);

            });//Arrow

            // The title was just appended, so its position in the list is the section's start
            // index.
            WaitToAdd_index = grouplist_inf.list.IndexOf(tmpset);

            for (int j = 0; j < info.Count; j++)
            {
                // Copies info[j] into a per-iteration local so each row callback captures its own
                // invite rather than the loop variable.
                GroupMessage memberIndex = info[j];
                Infinity.CloneData tmpset2 = null;

                tmpset2 = grouplist_inf.Add(m_GroupsPrefabWait.GetComponent<RectTransform>(), (rect) =>
                {
                    rect.GetComponent<FrameGroupsData_Wait>().SetGroupInfo(memberIndex.groupName, memberIndex.channel);

                    rect.transform.localScale = Vector3.one;
                    rect.name = memberIndex.groupName;
                });

                searchwaittoadd.Add(tmpset2);

            }
        }
    }

    /// <summary>
    /// Adds the joined-groups section for a search. The order comes from ShowSearch, so no
    /// reordering happens here. With an empty list the row loop adds nothing and MyGroups_index
    /// stays -1.
    /// </summary>
    private void AddSearchOwner(List<ChannelInfo> info)
    {
        
        if (info.Count > 0)
        {
            Infinity.CloneData tmpset = null;
            tmpset = grouplist_inf.Add(m_Title_MyGroups, (rect) =>
            {
                rect.transform.localScale = Vector3.one;

                EventTriggerListener.Get(rect.transform.Find("Arrow").gameObject).onClick = OwnerGroupListArrowClick;
                ButtonEffectSoundListener.SetButtonSound(rect.transform.Find("Arrow").gameObject, EffectSound.UI_Pick, EffectSound.None);

            });//Arrow
            MyGroups_index = grouplist_inf.list.IndexOf(tmpset);
        }

        for (int j = 0; j < info.Count; j++)
        {
            ChannelInfo groupDataIndex = info[j];
            Infinity.CloneData tmpset2 = null;

            // Each joined-group row shows name, member count, capacity, owner, channel id and
            // creation time through FrameGroupsData_Owner.
            tmpset2 = grouplist_inf.Add(m_GroupsPrefabOwner.GetComponent<RectTransform>(), (rect) =>
            {
                rect.GetComponent<FrameGroupsData_Owner>().SetGroupInfo(groupDataIndex.name, groupDataIndex.length, groupDataIndex.maxMember, groupDataIndex.ownerName, groupDataIndex.channelID, groupDataIndex.createTime);

                rect.transform.localScale = Vector3.one;
                rect.name = groupDataIndex.name;
            });

            searchownergroup.Add(tmpset2);

        }
    }

    /// <summary>
    /// Adds the public section for a search, title first, with rows recorded in searchpublicgroup.
    /// </summary>
    private void AddSearchPublic(List<ChannelInfo> info)
    {
        if (info.Count > 0)
        {
            Infinity.CloneData tmpset = null;
            tmpset = grouplist_inf.Add(m_Title_PublicGroups, (rect) =>
            {
                rect.transform.localScale = Vector3.one;

                EventTriggerListener.Get(rect.transform.Find("Arrow").gameObject).onClick = PublicGroupListArrowClick;
                ButtonEffectSoundListener.SetButtonSound(rect.transform.Find("Arrow").gameObject, EffectSound.UI_Pick, EffectSound.None);

            });//Arrow
            PublicGroups_index = grouplist_inf.list.IndexOf(tmpset);


            for (int j = 0; j < info.Count; j++)
            {
                ChannelInfo groupDataIndex = info[j];
                Infinity.CloneData tmpset2 = null;

                tmpset2 = grouplist_inf.Add(m_GroupsPrefabPublic.GetComponent<RectTransform>(), (rect) =>
                {
                    rect.GetComponent<FrameGroupsData>().SetGroupInfo(groupDataIndex.name, groupDataIndex.length, groupDataIndex.maxMember, groupDataIndex.ownerName, groupDataIndex.channelID, groupDataIndex.createTime);

                    rect.transform.localScale = Vector3.one;
                    rect.name = groupDataIndex.name;
                });

                searchpublicgroup.Add(tmpset2);



            } 

           
        }
    }

    /// <summary>
    /// Full-build invites section, read straight from chatRoomData.m_WaitGroupList. It adds nothing
    /// when there are no invites.
    /// </summary>
    private void AddGroupWait()
    {
        if ((User.instance.chatRoomData.m_WaitGroupList.Count > 0))
        {
            Infinity.CloneData tmpset = null;
            tmpset = grouplist_inf.Add(m_Title_WaitToAdd, (rect) =>
            {
                rect.transform.localScale = Vector3.one;

                EventTriggerListener.Get(rect.transform.Find("Arrow").gameObject).onClick = WaitGroupListArrowClick;
                ButtonEffectSoundListener.SetButtonSound(rect.transform.Find("Arrow").gameObject, EffectSound.UI_Pick, EffectSound.None);

            });//Arrow

            WaitToAdd_index = grouplist_inf.list.IndexOf(tmpset);

            foreach(GroupMessage info in User.instance.chatRoomData.m_WaitGroupList)
            {
                GroupMessage memberIndex = info;
                Infinity.CloneData tmpset2 = null;

                tmpset2 = grouplist_inf.Add(m_GroupsPrefabWait.GetComponent<RectTransform>(), (rect) =>
                {
                    rect.GetComponent<FrameGroupsData_Wait>().SetGroupInfo(memberIndex.groupName, memberIndex.channel);

                    rect.transform.localScale = Vector3.one;
                    rect.name = memberIndex.groupName;
                });

                originalwaittoadd.Add(tmpset2);
               
            }
        }
    }

    /// <summary>
    /// Asks the server to cancel the invite for this group. The local wait list is changed
    /// separately, by Delete_GroupWait.
    /// </summary>
    public void CANCEL_INVITE_MESSAGE(int m_group_id)
    {
        MessageHandler.instance.send(MessageTypeID.C_CANCEL_INVITE_MESSAGE, new GroupMessage(m_group_id), null, false, ModuleIDType.CHAT_ONLY);
    }

    /// <summary>
    /// Removes the first invite for this group and returns at once, so the foreach never advances
    /// over a modified list. InstantBack runs only when no invite matched.
    /// </summary>
    public void Delete_GroupWait(int m_group_id)
    {
        foreach(GroupMessage info in User.instance.chatRoomData.m_WaitGroupList)
        {
            if (m_group_id == info.channel)
            {
                User.instance.chatRoomData.m_WaitGroupList.Remove(info);
                return;
            }
        }
        InstantBack();
    }

    /// <summary>
    /// Stores the group id and password as current before sending the join request, so the reply
    /// handler and notification toggles read this group. The local invite for the group is then
    /// dropped.
    /// </summary>
    public void JoinGroup(int m_group_id, string m_password,string m_group_name, bool isINVITE)
    {
        User.instance.chatRoomData.Groups_Password_now = m_password;
        User.instance.chatRoomData.Groups_id_now = m_group_id;
        m_ChatWindow.SendServer_JOIN_Groups(m_group_id, m_password, m_group_name, isINVITE);
        Delete_GroupWait(m_group_id);
       
    }

    /// <summary>
    /// Full-build joined section. A group whose ownerName equals the player's nickname is moved to
    /// the slot just after the title, so owned groups come first in the reverse of their list
    /// order. Example: [A, B(own), C(own)] shows as C, B, A.
    /// </summary>
    private void AddGroupOwner(List<ChannelInfo> infoList)
    {
        if (infoList.Count > 0)
        {
            Infinity.CloneData tmpset = null;
            tmpset = grouplist_inf.Add(m_Title_MyGroups, (rect) =>
            {
                rect.transform.localScale = Vector3.one;

                EventTriggerListener.Get(rect.transform.Find("Arrow").gameObject).onClick = OwnerGroupListArrowClick;
                ButtonEffectSoundListener.SetButtonSound(rect.transform.Find("Arrow").gameObject, EffectSound.UI_Pick, EffectSound.None);

            });//Arrow
            MyGroups_index = grouplist_inf.list.IndexOf(tmpset);

            foreach (ChannelInfo info in infoList)
            {
                ChannelInfo groupDataIndex = info;
                Infinity.CloneData tmpset2 = null;

                tmpset2 = grouplist_inf.Add(m_GroupsPrefabOwner.GetComponent<RectTransform>(), (rect) =>
                {
                    rect.GetComponent<FrameGroupsData_Owner>().SetGroupInfo(groupDataIndex.name, groupDataIndex.length, groupDataIndex.maxMember, groupDataIndex.ownerName, groupDataIndex.channelID, groupDataIndex.createTime);

                    rect.transform.localScale = Vector3.one;
                    rect.name = groupDataIndex.name;
                });

                if (info.ownerName == User.instance.userData.NickName)
                {
                    // The row was appended last, so its index is found and removed before it is
                    // reinserted right after the title.
                    int index = grouplist_inf.list.IndexOf(tmpset2);
                    grouplist_inf.Remove(index);
                    grouplist_inf.Insert(tmpset2.prototype, tmpset2.set, MyGroups_index + 1);
                }
                originalownergroup.Add(tmpset2);
                
            }
        }
    }

    /// <summary>
    /// Full-build public section. Groups with a pending invite are skipped. The title is created
    /// only when the first kept group appears, so if every public group is skipped there is no
    /// title and PublicGroups_index stays -1.
    /// </summary>
    private void AddGroupPublic(List<ChannelInfo> infoList)
    {
        if (infoList.Count > 0)
        {
            foreach (ChannelInfo info in infoList)
            {
                ChannelInfo groupDataIndex = info;

                bool ischeck = false;

                foreach(GroupMessage wait in User.instance.chatRoomData.m_WaitGroupList)
                {
                    if (wait.channel == info.channelID)
                    {
                        ischeck = true;
                        break;
                    }
                }
                
                if(ischeck)
                continue;

                // A PublicGroups_index of -1 means this call has not yet added the title, because
                // ClearGroupList reset it just before.
                if (PublicGroups_index == -1)
                {
                    Infinity.CloneData tmpset = null;
                    tmpset = grouplist_inf.Add(m_Title_PublicGroups, (rect) =>
                    {
                        rect.transform.localScale = Vector3.one;

                        EventTriggerListener.Get(rect.transform.Find("Arrow").gameObject).onClick = PublicGroupListArrowClick;
                        ButtonEffectSoundListener.SetButtonSound(rect.transform.Find("Arrow").gameObject, EffectSound.UI_Pick, EffectSound.None);

                    });//Arrow
                    PublicGroups_index = grouplist_inf.list.IndexOf(tmpset);
                }

                Infinity.CloneData tmpset2 = null;

                tmpset2 = grouplist_inf.Add(m_GroupsPrefabPublic.GetComponent<RectTransform>(), (rect) =>
                {
                    rect.GetComponent<FrameGroupsData>().SetGroupInfo(groupDataIndex.name, groupDataIndex.length, groupDataIndex.maxMember, groupDataIndex.ownerName, groupDataIndex.channelID, groupDataIndex.createTime);

                    rect.transform.localScale = Vector3.one;
                    rect.name = groupDataIndex.name;
                });
                originalpublicgroup.Add(tmpset2);

                

            }
        }
    }

    /// <summary>
    /// Wires the chat room page. Both settings buttons open the member list; the owner variant is
    /// shown to the group owner. The two notify buttons swap with each other.
    /// </summary>
    public void GroupsChatRoom_init()
    {
        string path = "GroupMask/Group/";

        m_GroupsChatRoom = m_ChatWindowObj.transform.Find(path + "Group_GroupsChatRoom").gameObject;
        m_GroupsChatRoom_ReturnBtn = m_GroupsChatRoom.transform.Find("Back").gameObject;
        m_GroupSettingBtn_Owner = m_GroupsChatRoom.transform.Find("GroupSetting_Owner").gameObject;
        m_GroupSettingBtn = m_GroupsChatRoom.transform.Find("GroupSetting").gameObject;
        m_GroupsChatRoom_Text = m_GroupsChatRoom.transform.Find("GroupsName").GetComponent<Text>();
        m_ServerNotify_Open = m_GroupsChatRoom.transform.Find("GroupsName/ServerNotify_open").gameObject;
        m_ServerNotify_Close = m_GroupsChatRoom.transform.Find("GroupsName/ServerNotify_close").gameObject;

        scrollbar = m_GroupsChatRoom.transform.Find("GroupsChatRoomUI/ChatContainer/Scrollbar").GetComponent<Scrollbar>();
        m_scrollcopy = m_GroupsChatRoom.transform.Find("GroupsChatRoomUI/ChatContainer/ChatRoomLayout").GetComponent<ScrollRectCopy>();

        EventTriggerListener.Get(m_GroupsChatRoom_ReturnBtn).onClick += ReturnClick;
        ButtonEffectSoundListener.SetButtonSound(m_GroupsChatRoom_ReturnBtn, EffectSound.UI_Page, EffectSound.None);

        EventTriggerListener.Get(m_GroupSettingBtn_Owner).onClick += OpenGroupMemberList;
        ButtonEffectSoundListener.SetButtonSound(m_GroupSettingBtn_Owner, EffectSound.UI_Page, EffectSound.None);
        
        EventTriggerListener.Get(m_GroupSettingBtn).onClick += OpenGroupMemberList;
        ButtonEffectSoundListener.SetButtonSound(m_GroupSettingBtn, EffectSound.UI_Page, EffectSound.None);

        // Clicking the visible open icon turns notifications off, and clicking the closed icon
        // turns them back on.
        EventTriggerListener.Get(m_ServerNotify_Open).onClick += ServerNotifyClose;
        ButtonEffectSoundListener.SetButtonSound(m_ServerNotify_Open, EffectSound.UI_Page, EffectSound.None);

        EventTriggerListener.Get(m_ServerNotify_Close).onClick += ServerNotifyOpen;
        ButtonEffectSoundListener.SetButtonSound(m_ServerNotify_Close, EffectSound.UI_Page, EffectSound.None);

        InitServerNotify();
    }

    /// <summary>
    /// Shows exactly one of the two notify icons, based on NotifyCenter's stored flag for
    /// Groups_id_now. It must run again whenever the current group changes, as
    /// EnterGroupsChatRoom_ByList does.
    /// </summary>
    public void InitServerNotify()
    {
        m_ServerNotify_Open.SetActive(false);
        m_ServerNotify_Close.SetActive(false);
        bool isActive =NotifyCenter.GetGorupNotify(User.instance.chatRoomData.Groups_id_now.ToString());

        if (isActive)
        {
            m_ServerNotify_Open.SetActive(true);
        }
        else
        {
            m_ServerNotify_Close.SetActive(true);
        }
    }

    /// <summary>
    /// Turns notifications off for the current group, writes 0 under the shared PlayerPrefs key,
    /// and swaps the icons.
    /// </summary>
    private void ServerNotifyClose(GameObject go)
    {
        NotifyCenter.SetGroupNotify(User.instance.chatRoomData.Groups_id_now.ToString(), false);
        PlayerPrefs.SetInt("SERVER_NOTIFY_CHAT", 0);
        m_ServerNotify_Open.SetActive(false);
        m_ServerNotify_Close.SetActive(true);
    }

    /// <summary>
    /// Turns notifications on for the current group, writes 1 under the same PlayerPrefs key, and
    /// swaps the icons back.
    /// </summary>
    private void ServerNotifyOpen(GameObject go)
    {
        NotifyCenter.SetGroupNotify(User.instance.chatRoomData.Groups_id_now.ToString(), true);
        PlayerPrefs.SetInt("SERVER_NOTIFY_CHAT", 1);
        m_ServerNotify_Close.SetActive(false);
        m_ServerNotify_Open.SetActive(true);
    }

    /// <summary>
    /// Routes back to the page recorded in m_OpenFrom, then resets it to CHATLIST. A return from
    /// the groups list therefore needs SetOpenFrom(GROUPLIST) before every entry.
    /// </summary>
    private void ReturnClick(GameObject obj)
    {
        switch (m_OpenFrom)
        {
            case OpenFrom.CHATLIST:
                m_ChatWindow.ChatRoomClick(obj);
                break;

            case OpenFrom.GROUPLIST:
                m_ChatWindow.OpenGroupsListPage(obj);
                break;
        }
        m_OpenFrom = OpenFrom.CHATLIST;
      
    }

    public void SetOpenFrom(OpenFrom from)
    {
        m_OpenFrom = from;
    }

    /// <summary>
    /// Opens the member list marked as opened from the chat room. The click argument is ignored.
    /// </summary>
    public void OpenGroupMemberList(System.Object obj)
    {
        m_GroupsMemberList.show(GroupsMemberList.OpenListFrom.CHATROOM);

    }

    public void Update()
    {
        if (m_GroupsChatRoom.activeSelf)
        {            
        }
    }

    /// <summary>
    /// Loads one page of older messages when the scrollbar value reaches exactly 1 while the room
    /// is visible. It first calls StopMovement on the room's scroll view.
    /// </summary>
    void Barcheck(float value)
    {
        if (isNoOldGroup)
        {
            // Once all history is shown, the listener removes itself. AddListenertoScrollBar must
            // be called again to resume paging.
            scrollbar.onValueChanged.RemoveListener(Barcheck);
            return;
        }

        if (m_GroupsChatRoom.activeSelf && !isNoOldGroup && value == 1 )
        {
            m_scrollcopy.StopMovement();
            LoadOld();
        }
    }

    /// <summary>
    /// UnityEvent allows duplicate registrations, so each call adds another run of Barcheck per
    /// scroll change.
    /// </summary>
    public void AddListenertoScrollBar()
    {
        scrollbar.onValueChanged.AddListener(Barcheck);
    }


    /// <summary>
    /// Pages backward through the buffer matching m_createTime and m_enter_channel_id. Older rows
    /// are drawn with topbuilding set on the room's list view, after ClearUnactive, and with the
    /// final Auto_SendChatMsg argument true, unlike the initial draw.
    /// </summary>
    void LoadOld()
    {
        foreach(GroupsChatPlayer GroupsChatInfo in m_GroupsChatPlayerList)
        {
            if (GroupsChatInfo.m_createTime == m_createTime && GroupsChatInfo.m_GroupsID == m_enter_channel_id)
            {
                // The last page: every message from nextindex down to 0 is shown and paging
                // ends. Worked example: nextindex 4 and eachload 10 show indices 4 down to 0.
                if (nextindex < ChatWindow.eachload)
                {
                    m_ChatWindow.m_Groups_ChatRoom.GetComponentInChildren<ChatRoomUI>().inf.ClearUnactive();

                    m_ChatWindow.m_Groups_ChatRoom.GetComponentInChildren<ChatRoomUI>().inf.topbuilding = true;

                    for (int i = nextindex; i > -1; i--)
                    {
                        m_ChatWindow.m_Groups_ChatRoom.Auto_SendChatMsg(GroupsChatInfo.m_GroupsChatDataList[i], true, false, i,true);
                    }

                    m_ChatWindow.m_Groups_ChatRoom.AddFirstTime();
                    isNoOldGroup = true;

                    nextindex = 0;

                    m_ChatWindow.m_Groups_ChatRoom.GetComponentInChildren<ChatRoomUI>().inf.topbuilding = false;
                }
                else
                {
                    m_ChatWindow.m_Groups_ChatRoom.GetComponentInChildren<ChatRoomUI>().inf.ClearUnactive();

                    m_ChatWindow.m_Groups_ChatRoom.GetComponentInChildren<ChatRoomUI>().inf.topbuilding = true;

                    // A full page covers nextindex down to nextindex-eachload+1. Worked example:
                    // nextindex 29 and eachload 10 show 29 down to 20, after which nextindex
                    // becomes 19.
                    for (int i = nextindex; i > nextindex - ChatWindow.eachload; i--)
                    {
                        m_ChatWindow.m_Groups_ChatRoom.Auto_SendChatMsg(GroupsChatInfo.m_GroupsChatDataList[i], true, false, i,true);
                    }

                    isNoOldGroup = false;

                    nextindex = nextindex - ChatWindow.eachload;
                    m_ChatWindow.m_Groups_ChatRoom.GetComponentInChildren<ChatRoomUI>().inf.topbuilding = false;
                }
            }
        }
    }

    /// <summary>
    /// Two modes. With isLoadOldChat and not isNewMessage, it redraws the room from the buffer and
    /// sets up paging. With isNewMessage and not isLoadOldChat, it appends only the newest message.
    /// In both modes the title, the owner buttons and chat input are set from the group data.
    /// </summary>
    public void showAllGroupsChat_Message(int enter_channel_id, bool isNewMessage, bool isLoadOldChat, long createTime = 0)
    {
        // Group info from the player's list sets the title and chooses which settings button
        // shows. A buffer found below may then overwrite the title with its own group name.
        ChannelInfo channelInfo = User.instance.chatRoomData.GetPlayerGroupChannelInfo(enter_channel_id);
       
        if (channelInfo != null)
        {
            m_GroupsChatRoom_Text.text = channelInfo.name;


            // Ownership is decided by comparing nicknames.
            bool isOwner = (User.instance.userData.NickName == channelInfo.ownerName);
            m_GroupSettingBtn_Owner.SetActive(isOwner);
            m_GroupSettingBtn.SetActive(!isOwner);
        }
        m_ChatWindow.m_Groups_ChatRoom.GroupsChatEnabled(true);

        if (!isNewMessage && isLoadOldChat)
        {
            // The screen is cleared before the redraw, so messages from the previous room don't
            // stay on screen.
            m_ChatWindow.m_Groups_ChatRoom.ClearTotalScreenChat();
            foreach (GroupsChatPlayer GroupsChatInfo in m_GroupsChatPlayerList)
            {
                if (GroupsChatInfo.m_createTime == createTime && GroupsChatInfo.m_GroupsID == enter_channel_id)
                {
                    // Stores the room identity that LoadOld later uses to find the same buffer.
                    m_createTime = createTime;
                    m_enter_channel_id = enter_channel_id;

                    m_GroupsChatRoom_Text.text = GroupsChatInfo.m_GroupsName;

                   // When the player is no longer in this group, chat input is disabled and both
                   // settings buttons are hidden.
                   bool isin = User.instance.chatRoomData.CheckInGroup(GroupsChatInfo.m_GroupsID, GroupsChatInfo.m_createTime);

                   m_ChatWindow.m_Groups_ChatRoom.GroupsChatEnabled(isin);

                   if (!isin)
                   {
                       m_GroupSettingBtn_Owner.SetActive(false);
                       m_GroupSettingBtn.SetActive(false);
                   }


                    // When CheckOfflineMessage reports true, nothing is drawn here. The
                    // S_GET_OFFLINE_MESSAGE_LIST case calls this method again after adding those
                    // messages.
                    if (!GroupsChatInfo.CheckOfflineMessage())
                    {
                        if (GroupsChatInfo.m_GroupsChatDataList.Count > ChatWindow.showchatmax)
                        {
                            // Shows only the newest showchatmax messages. Example: with 50
                            // messages and showchatmax 20, nextindex is 29, so indices 30 to 49
                            // are drawn, and LoadOld later starts from 29.
                            nextindex = (GroupsChatInfo.m_GroupsChatDataList.Count - ChatWindow.showchatmax) - 1;

                            for (int i = nextindex + 1; i < GroupsChatInfo.m_GroupsChatDataList.Count; i++)
                            {
                                // Only the newest message gets the third argument true.
                                if (i == (GroupsChatInfo.m_GroupsChatDataList.Count - 1))
                                {
                                    m_ChatWindow.m_Groups_ChatRoom.Auto_SendChatMsg(GroupsChatInfo.m_GroupsChatDataList[i], true, true, i,false);
                                }
                                else
                                {
                                    m_ChatWindow.m_Groups_ChatRoom.Auto_SendChatMsg(GroupsChatInfo.m_GroupsChatDataList[i], true, false, i,false);
                                }
                            }
                            isNoOldGroup = false;
                        }
                        else
                        {
                            for (int i = 0; i < GroupsChatInfo.m_GroupsChatDataList.Count; i++)
                            {
                                if (i == (GroupsChatInfo.m_GroupsChatDataList.Count - 1))
                                {
                                    m_ChatWindow.m_Groups_ChatRoom.Auto_SendChatMsg(GroupsChatInfo.m_GroupsChatDataList[i], true, true, i,false);
                                }
                                else
                                {
                                    m_ChatWindow.m_Groups_ChatRoom.Auto_SendChatMsg(GroupsChatInfo.m_GroupsChatDataList[i], true, false, i,false);
                                }
                            }
                            // Everything fits on screen, so there is nothing older to page in.
                            isNoOldGroup = true;
                        }
                    }

                    // Opening the room counts its messages as read.
                    GroupsChatInfo.m_NewMessageCount = 0;
                }
            }
        }

        if (isNewMessage && !isLoadOldChat)
        {
            foreach (GroupsChatPlayer GroupsChatInfo in m_GroupsChatPlayerList)
            {
                if (GroupsChatInfo.m_createTime == createTime && GroupsChatInfo.m_GroupsID == enter_channel_id)
                {
                    m_GroupsChatRoom_Text.text = GroupsChatInfo.m_GroupsName;
                    bool isin = User.instance.chatRoomData.CheckInGroup(GroupsChatInfo.m_GroupsID, GroupsChatInfo.m_createTime);

                    m_ChatWindow.m_Groups_ChatRoom.GroupsChatEnabled(isin);

                    if (!isin)
                    {
                        m_GroupSettingBtn_Owner.SetActive(false);
                        m_GroupSettingBtn.SetActive(false);
                    }

                    // Takes the last buffered message. The buffer must hold at least one message,
                    // or the index is -1.
                    int i = GroupsChatInfo.m_GroupsChatDataList.Count -1;
                    m_ChatWindow.m_Groups_ChatRoom.Auto_SendChatMsg(GroupsChatInfo.m_GroupsChatDataList[i], isLoadOldChat, false, i, false);
                    GroupsChatInfo.m_NewMessageCount = 0;
                }
            }
        }
    }

    /// <summary>
    /// Appends a message to the buffer matching both the channel and groupCreateTime. If none
    /// matches, it creates a buffer, takes the member count from the group info (0 if unknown), and
    /// adds it.
    /// </summary>
    public void AddMessageToGroups(ChatMessage m_cm, chatType send_chattype, long chattime = 0, bool isNewChat = true )
    {
        foreach (GroupsChatPlayer GroupsChatInfo in m_GroupsChatPlayerList)
        {
            if (GroupsChatInfo.m_GroupsID == m_cm.channel && GroupsChatInfo.m_createTime == m_cm.groupCreateTime)
            {
                // A chattime of 0 picks the overload without an explicit timestamp.
                if (chattime == 0)
                {
                    GroupsChatInfo.AddSender_Message(m_cm, send_chattype, isNewChat);
                }
                else
                {
                    GroupsChatInfo.AddSender_Message(m_cm, send_chattype, chattime, isNewChat);
                }

                return;
            }
        }

        ChannelInfo channelInfo = User.instance.chatRoomData.GetGroupInfo(m_cm.channel);
        GroupsChatPlayer m_GroupsChatInfo = new GroupsChatPlayer();

        if (chattime == 0)
        {
            m_GroupsChatInfo.AddSender_Message(m_cm, send_chattype, isNewChat);
        }
        else
        {
            m_GroupsChatInfo.AddSender_Message(m_cm, send_chattype, chattime, isNewChat);
        }

        if (channelInfo != null)
        {
            m_GroupsChatInfo.m_MemberCount = channelInfo.length;
        }
        else
        {
            m_GroupsChatInfo.m_MemberCount = 0;
        }

        m_GroupsChatInfo.m_createTime = m_cm.groupCreateTime;

        m_GroupsChatPlayerList.Add(m_GroupsChatInfo);
    }

    /// <summary>
    /// Records an offline summary only when its count is positive. An existing buffer is found by
    /// group id alone; otherwise one is created only if the group info is known, and the summary is
    /// dropped if not.
    /// </summary>
    public void AddOfflineMessage(int groupID, ChatOfflineInfo info)
    {
        if (info.count > 0)
        {
            var groupChat = GetGroupChatByID(groupID);
            // The placeholder message is built from the group's name (empty if not in the player's
            // list), its id, and the summary's last word and password.
            var cm = new ChatMessage(
                            GetGroupsName(groupID),
                            groupID,
                            info.lastWord,
                            info.password,
                            string.Empty,
                            string.Empty);
            
            if (groupChat != null)
            {
                groupChat.AddSender_Message(cm, chatType.Offline, true);
                // The unread count is set to the server's offline count, not incremented.
                groupChat.m_NewMessageCount = info.count;
            }
            else
            {
                var channelInfo = User.instance.chatRoomData.GetGroupInfo(groupID);
                
                if (channelInfo != null)
                {
                    GroupsChatPlayer m_GroupsChatInfo = new GroupsChatPlayer();
                    m_GroupsChatInfo.m_MemberCount = channelInfo.length;
                    m_GroupsChatInfo.m_createTime = channelInfo.createTime;
                    
                    m_GroupsChatInfo.AddSender_Message(cm, chatType.Offline, true);
                    m_GroupsChatInfo.m_NewMessageCount = info.count;

                    m_GroupsChatPlayerList.Add(m_GroupsChatInfo);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the room screen, opens the room, then resyncs the notify icons for the new current
    /// group before touching the scrollbar.
    /// </summary>
    public void EnterGroupsChatRoom_ByList(int groups_id, long groups_createTime)
    {
        m_ChatWindow.RefreshRoomScreen();
        m_ChatWindow.OpenGroupsChatRoom(groups_id, groups_createTime);
        InitServerNotify();
        // Moving to 0.1 and then to 0 makes the second assignment a real value change, so the
        // scrollbar's listeners see it even when the value was already 0.
        scrollbar.value = 0.1f;
        scrollbar.value = 0;
        m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();
    }


    /// <summary>
    /// Loads the chat-row prefab and finds the chat list panel. The prefab's anchored position is
    /// zeroed so clones start at their anchor.
    /// </summary>
    private void PriavteAndGroupsChatList_init()
    {
        string path = "GroupMask/Group/";
        m_GroupsChatObjList = new List<GameObject>();

        m_GroupChatPrefab = ResourceCenter.instance.getResource("FrameGroupsChat", ".prefab", "Prefabs/ChatRoom/") as GameObject;
        m_GroupsChatPanel = m_ChatWindowObj.transform.Find(path + "Group_PrivateChatList/Container/Layout/Panel");

        prefab = m_GroupChatPrefab.GetComponent<RectTransform>();
        prefab.anchoredPosition = Vector2.zero;
    }

    public List<GameObject> GetGroupsChatObjList()
    {
        return m_GroupsChatObjList;
    }

    /// <summary>
    /// Adds one chat-list row per group buffer to the private chat view and keeps Allchatlist in
    /// the same order as the rows. Rows with unread messages move to the top, and pinned state
    /// comes from the local SQLite PushPinInfo table.
    /// </summary>
    public void ShowAllGroupsChatList()
    {
        // Single quotes are doubled so the nickname stays inside the SQL string literal. Example:
        // O'Neil becomes O''Neil.
        var userID = (User.instance.userData.NickName ?? string.Empty).Replace("'", "''");
        var sql = String.Format("SELECT * FROM PushPinInfo WHERE UserID='{0}' ORDER BY PushPinTime ASC;", userID);
        var pushPinInfoList = SQLiteDynamic<PushPinInfo>.TExecuteQuery(sql);
        
        foreach(GroupsChatPlayer GroupsInfo in m_GroupsChatPlayerList)
        {
            var element = GroupsInfo;

            // The row callback reads the last buffered message, so every buffer listed here must
            // hold at least one.
            var set =m_ChatWindow.m_PrivateChatGroup.chatlist_inf.Add(prefab, (rect) =>
            {
                rect.GetComponent<FrameGroupsChat>().InitGroupsChat(element.m_GroupsName, element.m_GroupsID, element.m_GroupsPassword, element.m_MemberCount, element.m_GroupsChatDataList[element.m_GroupsChatDataList.Count - 1].Send_Word, element.m_GroupsChatDataList[element.m_GroupsChatDataList.Count - 1].Send_Time, element.m_createTime);
                rect.GetComponent<FrameGroupsChat>().SetNewMessageCount(element.m_NewMessageCount);

                // A row counts as pinned when a PushPinInfo entry's PushPinID equals the group
                // name.
                var index = pushPinInfoList.FindIndex(item => item.PushPinID == element.m_GroupsName);
                if (index != -1)
                {
                    rect.gameObject.GetComponent<FrameGroupsChat>().SetPushPin(true);
                }
                else
                {
                    rect.gameObject.GetComponent<FrameGroupsChat>().SetPushPin(false);
                }

                rect.localScale = Vector3.one;
                rect.gameObject.SetActive(true);
            }, false, false);


            m_ChatWindow.m_PrivateChatGroup.Allchatlist.Add(element.m_GroupsName);

            // SetAsFirst and the name move keep the view and Allchatlist aligned. Because each
            // later unread group is put first in turn, it ends up above earlier ones.
            if (element.m_NewMessageCount != 0)
            {
                m_ChatWindow.m_PrivateChatGroup.chatlist_inf.SetAsFirst(set);
                m_ChatWindow.m_PrivateChatGroup.Allchatlist.Remove(element.m_GroupsName);
                m_ChatWindow.m_PrivateChatGroup.Allchatlist.Insert(0, element.m_GroupsName);
            }
        }
    }

    /// <summary>
    /// Like ShowAllGroupsChatList, but only for group names containing value, without pin state,
    /// and recording into SearchChatList.
    /// </summary>
    public void showsearch(string value)
    {
        for(int i=0; i< m_GroupsChatPlayerList.Count; i++)
        {
            if (m_GroupsChatPlayerList[i].m_GroupsName.Contains(value))
            {
                var element = m_GroupsChatPlayerList[i];

                var set = m_ChatWindow.m_PrivateChatGroup.chatlist_inf.Add(prefab, (rect) =>
                {
                    rect.GetComponent<FrameGroupsChat>().InitGroupsChat(element.m_GroupsName, element.m_GroupsID, element.m_GroupsPassword, element.m_MemberCount, element.m_GroupsChatDataList[element.m_GroupsChatDataList.Count - 1].Send_Word, element.m_GroupsChatDataList[element.m_GroupsChatDataList.Count - 1].Send_Time, element.m_createTime);
                    rect.GetComponent<FrameGroupsChat>().SetNewMessageCount(element.m_NewMessageCount);

                    rect.localScale = Vector3.one;
                    rect.gameObject.SetActive(true);
                },false,false);

                m_ChatWindow.m_PrivateChatGroup.SearchChatList.Add(element.m_GroupsName);

                if (element.m_NewMessageCount != 0)
                {
                    m_ChatWindow.m_PrivateChatGroup.chatlist_inf.SetAsFirst(set);
                    m_ChatWindow.m_PrivateChatGroup.SearchChatList.Remove(element.m_GroupsName);
                    m_ChatWindow.m_PrivateChatGroup.SearchChatList.Insert(0, element.m_GroupsName);
                }
            }
        }
    }

    /// <summary>
    /// Calls InitPos on each stored chat-row object's SlideDetecter.
    /// </summary>
    public void InitPlayerListPos()
    {
        foreach (GameObject obj in m_GroupsChatObjList)
        {
            obj.GetComponent<SlideDetecter>().InitPos();
        }
    }
    
    /// <summary>
    /// Updates the stored and displayed member count for the first buffer with this group id. The
    /// row in the chat list is updated only while that list is visible. Groups without a buffer are
    /// left unchanged.
    /// </summary>
    public void Update_GroupsMemberCount(int GroupID, int MemberCount)
    {
        foreach(GroupsChatPlayer GroupsChatInfo in m_GroupsChatPlayerList)
        {
            if (GroupsChatInfo.m_GroupsID == GroupID)
            {
                User.instance.chatRoomData.UpdateGroupMemberCount(GroupID, MemberCount);
                GroupsChatInfo.m_MemberCount = MemberCount;

                if (m_ChatWindow.m_PrivateChatGroup.m_PrivateChatList.activeSelf)
                {
                    foreach(GameObject GroupsChatObj in m_GroupsChatObjList)
                    {
                        FrameGroupsChat GroupsChat = GroupsChatObj.GetComponent<FrameGroupsChat>();

                        if (GroupsChat.CheckGroupsID(GroupID))
                        {
                            GroupsChat.UpdateMemberCount(MemberCount);
                            break;
                        }
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Looks up the name in the player's own group list. It returns an empty string for groups the
    /// player isn't in.
    /// </summary>
    private string GetGroupsName(int groupsID)
    {
        foreach(ChannelInfo info in User.instance.chatRoomData.m_PlayerGroupList)
        {
            if (info.channelID == groupsID)
            {
                return info.name;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Drops the first buffer for this channel and, while the chat list is visible, its row object.
    /// The unread count and the whole chat list are then rebuilt.
    /// </summary>
    public void ChatDelete(int channelID)
    {
        foreach (GroupsChatPlayer GroupsChatInfo in m_GroupsChatPlayerList)
        {
            if (GroupsChatInfo.m_GroupsID == channelID)
            {
                m_GroupsChatPlayerList.Remove(GroupsChatInfo);
                break;
            }
        }

        if (m_ChatWindow.m_PrivateChatGroup.m_PrivateChatList.activeSelf)
        {
            foreach (GameObject GroupsChatObj in m_GroupsChatObjList)
            {
                FrameGroupsChat GroupsChat = GroupsChatObj.GetComponent<FrameGroupsChat>();

                if (GroupsChat.CheckGroupsID(channelID))
                {
                    m_GroupsChatObjList.Remove(GroupsChatObj);
                    break;
                }
            }
        }
        // Recomputes unread totals before redrawing, so the rebuilt list reflects the removed
        // buffer.
        m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();
        m_ChatWindow.m_PrivateChatGroup.ShowAllChatList();
    }

    /// <summary>
    /// Keeps the group's buffer but zeroes its unread count, and closes the information panel if it
    /// is showing this group.
    /// </summary>
    public void LeaveGroup(int channelID)
    {
        foreach (GroupsChatPlayer GroupsChatInfo in m_GroupsChatPlayerList)
        {
            if (GroupsChatInfo.m_GroupsID == channelID)
            {
                GroupsChatInfo.m_NewMessageCount = 0;
            }
        }
        m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();

        if (m_GroupsInformation.isShow())
        {
            if (m_GroupsInformation.GetGroupID() == channelID)
            {
                m_GroupsInformation.hide();
            }
        }
    }

    /// <summary>
    /// Posts a system message only when the group is the current one and its info is known. The
    /// chat room view is refreshed only when the room page is visible.
    /// </summary>
    public void GetRedMoney(int groupID, string name, int money)
    {
        if (User.instance.chatRoomData.Groups_id_now == groupID)
        {
            ChannelInfo info = User.instance.chatRoomData.GetGroupInfo(groupID);

            if (info != null)
            {
                ChatMessage cm = new ChatMessage(groupID);
                // N0 formats with group separators and no decimals, e.g. 1234567 becomes 1,234,567
                // under an English culture.
                cm.words = string.Format(StringTable_AMFConfig.instance.GetString(6010308), name, money.ToString("N0"));
                cm.listeners = info.name;
                cm.password = info.password;
                cm.groupCreateTime = info.createTime;
                AddMessageToGroups(cm, chatType.System);

                if (m_GroupsChatRoom.activeSelf)
                {
                    // Uses the new-message path, which appends just this latest message to the
                    // room.
                    showAllGroupsChat_Message(groupID, true, false, info.createTime);
                }
            }
        }
    }

    /// <summary>
    /// Fills in a missing name and password on any buffer whose group is now in the player's list.
    /// The chat list is rebuilt only if at least one buffer changed.
    /// </summary>
    private void UpdateGroupChatFromSqlite()
    {
        bool isnew = false;
        for (int i = 0; i < m_GroupsChatPlayerList.Count; i++)
        {
            if (string.IsNullOrEmpty(m_GroupsChatPlayerList[i].m_GroupsName))
            {
                for (int j = 0; j < User.instance.chatRoomData.m_PlayerGroupList.Count; j++)
                {
                    if (m_GroupsChatPlayerList[i].m_GroupsID == User.instance.chatRoomData.m_PlayerGroupList[j].channelID)
                    {
                        m_GroupsChatPlayerList[i].m_GroupsName = User.instance.chatRoomData.m_PlayerGroupList[j].name;
                        m_GroupsChatPlayerList[i].m_GroupsPassword = User.instance.chatRoomData.m_PlayerGroupList[j].password;
                        isnew = true;
                        break;
                    }
                }
            }
        }
        if (isnew)
        {
            ShowAllGroupsChatList();
        }
    }

    /// <summary>
    /// Returns the first buffer with this id regardless of creation time, or null if none matches.
    /// </summary>
    private GroupsChatPlayer GetGroupChatByID(int GroupsID)
    {
        foreach(GroupsChatPlayer info in m_GroupsChatPlayerList)
        {
            if (info.m_GroupsID == GroupsID)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// Which page opened the group chat room. ReturnClick uses it to decide where the back button
    /// leads.
    /// </summary>
    public enum OpenFrom
    {
        CHATLIST,
        GROUPLIST
    }

    /// <summary>
    /// Dispatches server replies and notifications by message id. Each case casts gea.data to its
    /// expected payload with as.
    /// </summary>
    public void MessageQueueHandle(GameEventArgs gea)
    {
        switch ((MessageTypeID)gea.messageId)
        {
            // On a successful create the player becomes owner: the current id and password are
            // stored, the owner settings button shows, the room opens with creation time 0, and
            // the group list is refreshed.
            case MessageTypeID.S_CREATE_GROUP:
                {
                    GroupMessage msg = gea.data as GroupMessage;

                    if (MessageErrorCodeManager.instance.CheckReturnSucess(msg.errorCode.ToString(), MessageBoxPos.Chat))
                    {
                        User.instance.chatRoomData.Groups_id_now = msg.channel;
                        User.instance.chatRoomData.Groups_Password_now = msg.password;

                        m_GroupsChatRoom_Text.text =  msg.groupName;
                        m_GroupSettingBtn_Owner.SetActive(true);
                        m_GroupSettingBtn.SetActive(false);
                        m_ChatWindow.OpenGroupsChatRoom(msg.channel,0L);

                        MessageHandler.instance.send(MessageTypeID.C_GET_PLAYER_GROUP_LIST_ONLY, null, null, false, ModuleIDType.CHAT_ONLY);
                    }
                }
                break;

            // On a successful join the non-owner settings button shows, the room opens for the
            // stored current group, and the group list is refreshed.
            case MessageTypeID.S_JOIN_GROUP:
                {
                    GroupMessage msg = gea.data as GroupMessage;

                    if (MessageErrorCodeManager.instance.CheckReturnSucess(msg.errorCode.ToString(), MessageBoxPos.Chat))
                    {
                        User.instance.chatRoomData.Groups_id_now = msg.channel;
                        User.instance.chatRoomData.Groups_Password_now = msg.password;
                        m_GroupSettingBtn_Owner.SetActive(false);
                        m_GroupSettingBtn.SetActive(true);
                        m_ChatWindow.OpenGroupsChatRoom(User.instance.chatRoomData.Groups_id_now, 0L);
                        MessageHandler.instance.send(MessageTypeID.C_GET_PLAYER_GROUP_LIST_ONLY, null, null, false, ModuleIDType.CHAT_ONLY);
                    }
                    else if(msg.errorCode == 160029)
                    {
                        // For this one error code the groups list page is reopened. Other failures
                        // get only CheckReturnSucess's handling.
                        m_ChatWindow.OpenGroupsListPage(null);
                    }
                }
                break;

            case MessageTypeID.S_GROUP_JOIN_LEAVE_NOTIFY:
                {
                    ChatStatusNotify msg = gea.data as ChatStatusNotify;
                    // Join and leave notices about the player themselves are ignored.
                    if (!string.IsNullOrEmpty(msg.playerName) && msg.playerName != User.instance.userData.NickName)
                    {
                        var cm = new ChatMessage(msg.groupID);

                        // Status 1 and 2 pick different string-table texts. Any other status
                        // leaves the words unset.
                        if (msg.playerStatus == 1)
                            cm.words = msg.playerName + " " + StringTable_AMFConfig.instance.GetString(30134);
                        else if (msg.playerStatus == 2)
                            cm.words = msg.playerName + " " + StringTable_AMFConfig.instance.GetString(30159);

                        // The notice is buffered only for groups in the player's list, with that
                        // group's name, password and creation time. The visible chat list or room
                        // is then refreshed.
                        foreach (ChannelInfo info in User.instance.chatRoomData.m_PlayerGroupList)
                        {
                            if (info.channelID == msg.groupID)
                            {
                                cm.listeners = info.name;
                                cm.password = info.password;
                                cm.groupCreateTime = info.createTime;

                                AddMessageToGroups(cm, chatType.System);

                                m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();
                                if (m_ChatWindow.m_PrivateChatGroup.m_PrivateChatList.activeSelf)
                                {
                                    m_ChatWindow.ChatRoomClick(null);
                                }
                                else if (m_GroupsChatRoom.activeSelf)
                                {
                                    showAllGroupsChat_Message(msg.groupID, true, false, info.createTime);
                                }
                                break;
                            }
                        }
                    }
                }
                break;

            case MessageTypeID.S_LEAVE_GROUP:
                {
                    GroupMessage msg = gea.data as GroupMessage;
                    
                    // Leave notices naming the player themselves end handling here, before any
                    // message box.
                    if (User.instance.userData.NickName == msg.name)
                    {
                        return;
                    }

                    // Error code 1 shows one message and refreshes the group list; any other code
                    // shows a different message. Both paths then run LeaveGroup.
                    if (msg.errorCode == 1)
                    {
                        MessageBoxUI MsgBox = UIManager.instance.GetUI<MessageBoxUI>();
                        string m_Text = StringTable_AMFConfig.instance.GetString(30135);
                        MsgBox.ShowChatWindow(m_Text, MessageBoxType.BOX_OK);
                        MessageHandler.instance.send(MessageTypeID.C_GET_PLAYER_GROUP_LIST_ONLY, null, null, false, ModuleIDType.CHAT_ONLY);
                    }
                    else
                    {
                        MessageBoxUI MsgBox = UIManager.instance.GetUI<MessageBoxUI>();
                        string m_Text = StringTable_AMFConfig.instance.GetString(30136);
                        MsgBox.ShowChatWindow(m_Text, MessageBoxType.BOX_OK);
                    }
                    LeaveGroup(msg.channel);
                }
                break;

            case MessageTypeID.S_GROUP_CLOSE_NOTIFY:
                {
                    GroupMessage msg = gea.data as GroupMessage;

                    if (msg.errorCode == 1)
                    {
                        MessageBoxUI MsgBox = UIManager.instance.GetUI<MessageBoxUI>();
                        string m_Text = StringTable_AMFConfig.instance.GetString(30137);
                        MsgBox.ShowChatWindow((GetGroupsName(msg.channel) + " " + m_Text), MessageBoxType.BOX_OK);
                        MessageHandler.instance.send(MessageTypeID.C_GET_PLAYER_GROUP_LIST_ONLY, null, null, false, ModuleIDType.CHAT_ONLY);

                        // If the closed group is the current one and its room or member list is
                        // open, the view returns to the chat list.
                        if (User.instance.chatRoomData.Groups_id_now == msg.channel)
                        {
                            if (m_GroupsChatRoom.activeSelf || m_GroupsMemberList.isShow())
                            {
                                m_ChatWindow.ChatRoomClick(null);
                            }
                        }
                    }
                    else
                    {
                        MessageBoxUI MsgBox = UIManager.instance.GetUI<MessageBoxUI>();
                        string m_Text = StringTable_AMFConfig.instance.GetString(30138);
                        MsgBox.ShowChatWindow(m_Text, MessageBoxType.BOX_OK);
                    }

                    LeaveGroup(msg.channel);
                }
                break;

            case MessageTypeID.S_INVITE_GROUP:
                {
                    GroupMessage msg = gea.data as GroupMessage;
                }
                break;

            case MessageTypeID.S_INVITE_INFO:
                {
                    GroupMessage msg = gea.data as GroupMessage;
                    MessageBoxUI MsgBox = UIManager.instance.GetUI<MessageBoxUI>();

                    // An invite to a group already joined shows a message and is otherwise
                    // ignored.
                    if (m_ChatWindow.CheckGroupJoin(msg.channel))
                    {
                        string m_Text = StringTable_AMFConfig.instance.GetString(30139);
                        MsgBox.ShowChatWindow(m_Text, MessageBoxType.BOX_OK);
                        return;
                    }

                    // An invite for a group that is already pending is ignored, so each group
                    // appears at most once from this path.
                    foreach (GroupMessage info in User.instance.chatRoomData.m_WaitGroupList)
                    {
                        if (info.channel == msg.channel)
                        {
                            return;
                        }
                    }

                    User.instance.chatRoomData.m_WaitGroupList.Add(msg);

                    m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();

                    // The groups page is rebuilt only if it is visible, so the new invite shows at
                    // once.
                    if (m_GroupsList.activeSelf)
                    {
                        m_ChatWindow.OpenGroupsListPage(null);
                    }
                }
                break;

            case MessageTypeID.S_GROUP_PLAYER_LIST:
                {
                    ChatPlayerListResponse response = gea.data as ChatPlayerListResponse;
                    m_GroupsMemberList.UpdateMemberList(response.playerList, response.ownerName);
                }
                break;

            case MessageTypeID.S_KICK_MEMBER:
                {
                    if (m_GroupsMemberList.isShow())
                    {
                        m_GroupsMemberList.UpdateByKick();
                    }
                }
                break;

            // On a successful kick the player is told, leaves the open room if it is this group,
            // and LeaveGroup runs.
            case MessageTypeID.S_KICK_LEAVE_GROUP:
                {
                    GroupMessage msg = gea.data as GroupMessage;

                    if (MessageErrorCodeManager.instance.CheckReturnSucess(msg.errorCode.ToString(), MessageBoxPos.Chat))
                    {
                        MessageBoxUI MsgBox = UIManager.instance.GetUI<MessageBoxUI>();
                        string m_Text = StringTable_AMFConfig.instance.GetString(30140);
                        MsgBox.ShowChatWindow(m_Text, MessageBoxType.BOX_OK);
                        if (User.instance.chatRoomData.Groups_id_now == msg.channel)
                        {
                            if (m_GroupsChatRoom.activeSelf || m_GroupsMemberList.isShow())
                            {
                                m_ChatWindow.ChatRoomClick(null);
                            }
                        }
                        LeaveGroup(msg.channel);
                    }

                    // The group is removed from the player's list and the notify list is rebuilt,
                    // whether or not the error check passed.
                    foreach (ChannelInfo info in User.instance.chatRoomData.m_PlayerGroupList)
                    {
                        if (info.channelID == msg.channel)
                        {
                            User.instance.chatRoomData.m_PlayerGroupList.Remove(info);
                            NotifyCenter.UpdateGroupNotifyList();
                            break;
                        }
                    }

                 
                }
                break;

            // Replaces the player's group list, rebuilds notify state, fills names into unnamed
            // buffers, and adds a summary for each offline entry that has a last word.
            case MessageTypeID.S_GET_PLAYER_GROUP_LIST:
                {
                    PlayerGroupResponse response = (gea.data as PlayerGroupResponse);
                    User.instance.chatRoomData.m_PlayerGroupList = response.groupList;
                    NotifyCenter.UpdateGroupNotifyList();
                    UpdateGroupChatFromSqlite();

                    foreach (var kvp in response.offlineList)
                    {
                        if (kvp.Value.lastWord != null)
                        {
                            AddOfflineMessage(kvp.Key, kvp.Value);
                        }
                    }

                    m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();
                }
                break;

            case MessageTypeID.S_GET_PLAYER_GROUP_LIST_ONLY:
                {
                    PlayerGroupResponse response = (gea.data as PlayerGroupResponse);
                    // Replaces the list and notify state only; buffers and offline summaries are
                    // left untouched here.
                    User.instance.chatRoomData.m_PlayerGroupList = response.groupList;
                    NotifyCenter.UpdateGroupNotifyList();
                }
                break;

            case MessageTypeID.S_PRIVATE_ONLINE_OFFLINE_NOTIFY:
                {
                    ChatStatusListNotify response = gea.data as ChatStatusListNotify;
                    // Applies each group-id to member-count pair from the notice.
                    foreach (var kvp in response.privateGroupMemberCount)
                    {
                        Update_GroupsMemberCount(kvp.Key, kvp.Value);
                    }

                    if (m_GroupsList.activeSelf)
                    {
                        UpdateGroupsList();
                    }
                }
                break;

            case MessageTypeID.S_GET_OFFLINE_MESSAGE_LIST:
                {
                    ChatMessageResponse response = (gea.data as ChatMessageResponse);
                    // The first message decides the target buffer, and a channel of 0 or less is
                    // not treated as a group. After merging, the room is redrawn through the
                    // load-old path.
                    if (response.chatMessageList.Count > 0 && response.chatMessageList[0].channel > 0)
                    {
                        foreach (GroupsChatPlayer GroupsChatInfo in m_GroupsChatPlayerList)
                        {
                            if (GroupsChatInfo.m_GroupsID == response.chatMessageList[0].channel && GroupsChatInfo.m_createTime == response.chatMessageList[0].groupCreateTime)
                            {
                                GroupsChatInfo.AddOfflineMessage(response.chatMessageList);
                                showAllGroupsChat_Message(response.chatMessageList[0].channel, false, true, GroupsChatInfo.m_createTime);
                                return;
                            }
                        }
                    }
                }
                break;
            case MessageTypeID.S_GET_PLAYER_INVITE_MESSAGE:
                {
                    ChatInviteInfoResponse response = (gea.data as ChatInviteInfoResponse);
                    // Each invite becomes a GroupMessage in the wait list carrying the group id,
                    // inviter name, group name and password.
                    foreach (ChatInviteInfo info in response.inviteList)
                    {
                        GroupMessage cm = new GroupMessage();
                        cm.channel = info.groupID;
                        cm.name = info.sendInviteName;
                        cm.groupName = info.groupName;
                        cm.password = info.password;
                        User.instance.chatRoomData.m_WaitGroupList.Add(cm);
                    }
                    m_ChatWindow.m_PrivateChatGroup.UpdateNewChatCount();
                }
                break;
        }
    }
}
