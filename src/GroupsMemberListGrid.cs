/*
 * A reusable row in a scrolling group-member list that shows a member, invited player or friend,
 * and lets the user select the row, slide it open or kick a member. The three static lists are
 * shared by every row: the Init methods fill them and set m_type, and UpdateData then picks the
 * entry at itemIndex and passes it through SetData into SetMemberInfo. Awake must run before
 * SetTurnType, because it records the landscape layout that Set_Landscape restores. Tapping the
 * select button either toggles the selection in FriendList or slides the row left to show the
 * delete button.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GroupsMemberListGrid : MonoBehaviour, IInfiniteItem
{
    /// <summary>
    /// Static, so every row reads the same list; InitData replaces the reference with the caller's
    /// list instead of copying it.
    /// </summary>
    public static List<PlayerChatData> MemberList = new List<PlayerChatData>();
    public static List<PlayerChatData> InvitingList = new List<PlayerChatData>();
    /// <summary>
    /// Holds each friend's selection flag, so a row's check mark comes back after the row is
    /// recycled for another index.
    /// </summary>
    public static List<SelectFriend> FriendList = new List<SelectFriend>();
    /// <summary>
    /// Local X that Content slides to when the row is opened; ContentMoveBack slides it back to 0.
    /// </summary>
    private const float m_LeftMaxPos = -177;
    private const float m_ReturnSpeed = 0.3f;

    private ChatWindow m_ChatWindow;
    private Text m_PlayerName;
    private Text m_OnlineInfo;
    private GameObject m_Content;
    private GameObject m_Head;
    private GameObject m_SelectBtn;
    private GameObject m_IsSelect;
    private GameObject m_DeleteMemberBtn;
    private Image m_Head_Image;
    private GameObject m_Info;    //橫式Info
    private GameObject m_ExtraBtn;  //橫式按鈕

    private string m_strPlayerName = string.Empty;
    private bool m_NeedSlide;
    public GroupsMemberList.ListType m_type;

    private Vector2 m_Info_Size_Ori = new Vector2();
    /// <summary>
    /// Fixed portrait size for Info; the landscape size is read from the prefab in Awake.
    /// </summary>
    private Vector2 m_Info_Size_Por = new Vector2(718, 150);
    private Vector3 m_ExtraBtn_Pos_Ori = new Vector3();
    private Vector3 m_ExtraBtn_Pos_Por = new Vector3(291, -75);

    public string PlayerName
    {
        get { return m_strPlayerName; }
    }

    public int itemIndex { get; set; }

    private void Awake()
    {
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        m_Content = transform.Find("Content").gameObject;
        m_SelectBtn = m_Content.transform.Find("SelectBtn").gameObject;
        m_IsSelect = m_SelectBtn.transform.Find("Select").gameObject;
        m_PlayerName = m_Content.transform.Find("Info/PlayerName").GetComponent<Text>();
        m_OnlineInfo = m_Content.transform.Find("Info/OnlineInfo").GetComponent<Text>();
        m_Head = m_Content.transform.Find("Info/Head").gameObject;
        m_DeleteMemberBtn = m_Content.transform.Find("ExtraBtn/DeleteMember").gameObject;

        m_Head_Image = m_Head.transform.Find("Image").GetComponent<Image>();
        m_Info = transform.Find("Content/Info").gameObject;
        m_ExtraBtn = transform.Find("Content/ExtraBtn").gameObject;

        EventTriggerListener.Get(m_SelectBtn).onClick += SelectClick;
        ButtonEffectSoundListener.SetButtonSound(m_SelectBtn, EffectSound.UI_Pick);
        EventTriggerListener.Get(m_DeleteMemberBtn).onClick += DeleteMemberClick;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteMemberBtn, EffectSound.UI_Pick);

        // Clearing the listeners first means only this handler runs when the row is tapped.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenPlayerInformation(null);
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Page);
        });

        // These must be read before SetTurnType runs below, or Set_Landscape would restore zero
        // values.
        m_Info_Size_Ori = m_Info.GetComponent<RectTransform>().sizeDelta;
        m_ExtraBtn_Pos_Ori = m_ExtraBtn.transform.localPosition;

        if (m_ChatWindow.IsTurnLandScape())
            SetTurnType(MobileTurnType.LANDSCAPE);
        else
            SetTurnType(MobileTurnType.PORTRAIT);
    }

    public void show()
    {
        gameObject.SetActive(true);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the status text from isOnline, then onlineInfo: -1 gives empty text, 0 means never
    /// online, and any other value is turned into a day count.
    /// </summary>
    public void SetMemberInfo(string name, string facePhoto, bool showSelectBtn, bool needSlide, bool select, bool isOnline = false, long onlineInfo = -1)
    {
        m_strPlayerName = name;
        m_PlayerName.text = User.NickNameFormat(name);

        string a = string.Empty;
        if (isOnline == true)
        {
            a = StringTable_AMFConfig.instance.GetString(6010310);    //在線
        }
        else if (onlineInfo == -1)
        {
            a = string.Empty;       //該玩家在線但是沒起網頁時後台傳的-1
        }
        else if (onlineInfo == 0)
        {
            a = StringTable_AMFConfig.instance.GetString(6010311); //從未上線
        }
        else
        {
            // Days is counted from the game's local time back to the last-online time, so 3 full
            // days gives span.Days = 3 and the fourth format string receives 3.
            TimeSpan span = User.instance.Game2LocalTime - TimerManager.instance.transDateTime(onlineInfo, LoginConfig.localTimeZone, 10000);

            if (span.Days == 0)
                a = StringTable_AMFConfig.instance.GetString(6010312);   //今天上過線
            else if (span.Days == 1)
                a = StringTable_AMFConfig.instance.GetString(6010313);   //昨天上過線
            else if (span.Days == 2)
                a = StringTable_AMFConfig.instance.GetString(6010314);   //前天上過線
            else
                a = string.Format(StringTable_AMFConfig.instance.GetString(6010315), span.Days);   //X天前上過線
        }
        // The status text follows the caller's showSelectBtn before the own-name check below, so
        // the user's own row can keep its status while its button is hidden.
        m_OnlineInfo.text = showSelectBtn ? a : string.Empty;

        m_Head_Image.sprite = User.instance.Get_Sprite_Facephoto(facePhoto);

        // The user's own row never gets a select button, so they cannot select or kick themselves.
        if (name == User.instance.userData.NickName)
        {
            showSelectBtn = false;
        }

        m_SelectBtn.SetActive(showSelectBtn);
        m_NeedSlide = needSlide;
        m_IsSelect.SetActive(select);
    }

    public bool isSelect()
    {
        return m_IsSelect.activeSelf;
    }

    //恢復滑動前位置
    public void ContentMoveBack()
    {
        // Slides Content back to X 0 over 0.3 seconds at constant speed.
        Tween tween = m_Content.transform.DOLocalMoveX(0, m_ReturnSpeed);
        tween.SetEase(Ease.Linear);
    }

    //設定直式或橫式的位置
    public void SetTurnType(MobileTurnType type)
    {
        switch (type)
        {
            case MobileTurnType.LANDSCAPE:
                Set_Landscape();
                break;

            case MobileTurnType.PORTRAIT:
                Set_Portrait();
                break;
        }
    }

    //設定橫式位置
    private void Set_Landscape()
    {
        m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Ori;
        m_ExtraBtn.transform.localPosition = m_ExtraBtn_Pos_Ori;
    }

    //設定直式位置
    private void Set_Portrait()
    {
        m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Por;
        m_ExtraBtn.transform.localPosition = m_ExtraBtn_Pos_Por;
    }

    private void SelectClick(GameObject obj)
    {
        // Called before any branch, so it runs on every click, whether the row then slides or
        // toggles.
        m_ChatWindow.m_GroupsGroup.m_GroupsMemberList.MemberContentPosInit(null);
        if (m_IsSelect.activeSelf == true)
        {
            // Member and Inviting rows are always set up as selected with sliding on, so a click
            // on them opens the row rather than clearing the mark.
            if (m_NeedSlide == true)
            {
                Tween tween = m_Content.transform.DOLocalMoveX(m_LeftMaxPos, m_ReturnSpeed);
                tween.SetEase(Ease.Linear);
                // Tells the list which row is now open.
                m_ChatWindow.m_GroupsGroup.m_GroupsMemberList.SetSlidingMember(this);
            }
            else
            {
                m_IsSelect.SetActive(false);
                // Only rows with sliding off reach this branch, and only Friend rows are set up
                // that way, so itemIndex indexes FriendList here.
                FriendList[itemIndex].Select = false;
            }
        }
        else
        {
            m_IsSelect.SetActive(true);
            FriendList[itemIndex].Select = true;
        }
    }

    private void DeleteMemberClick(GameObject obj)
    {
        MessageBoxUI messagebox = UIManager.instance.GetUI<MessageBoxUI>();
        string content;
		content = string.Format(StringTable_AMFConfig.instance.GetString(30133), m_strPlayerName);
        // DeleteMember is the yes callback, and the player name is the value it gets back.
        messagebox.ShowChatWindow(content, MessageBoxType.BOX_YES_NO, null, DeleteMember, null, m_strPlayerName);
    }

    private void DeleteMember(object m_name)
    {
        List<string> kicklist = new List<string>();
        kicklist.Add(m_name.ToString());
        // The kick request holds one name and targets the group the user currently has open.
        MessageHandler.instance.send(MessageTypeID.C_KICK_MEMBER, new GroupMessage(User.instance.chatRoomData.Groups_id_now, kicklist), null);
        // The same one-name list is stored on GroupsMemberList.
        GroupsMemberList.kicklist = kicklist;
        m_ChatWindow.m_GroupsGroup.m_GroupsMemberList.MemberContentPosInit(null);
    }

    private void OpenPlayerInformation(GameObject obj)
    {
        m_ChatWindow.Search_Player_GetInformation(m_strPlayerName);
    }

    //創建列表數據，_inedx = [800015]OutLineList底下的index
    public void CreateData(int index)
    {
        itemIndex = index;
    }

    //更新列表值
    public void UpdateData(int index)
    {
        itemIndex = index;

        int listCount = 0;
        switch (m_type)
        {
            case GroupsMemberList.ListType.Member:
                listCount = MemberList.Count;
                break;
            case GroupsMemberList.ListType.Inviting:
                listCount = InvitingList.Count;
                break;
            case GroupsMemberList.ListType.Friend:
                listCount = FriendList.Count;
                break;
        }

        if (itemIndex >= listCount)
        {
            // Rows past the end stay in the pool but are hidden; a later call with a valid index
            // makes them visible again.
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
            SetData(index);
        }
    }

    private void SetData(int index)
    {
        string name = string.Empty, face = string.Empty;
        bool showSelectBtn = false, needSlide = false, select = false;
        bool isOnline = false;
        long onlineInfo = -1;

        switch (m_type)
        {
            case GroupsMemberList.ListType.Member:
                name = MemberList[index].getName();
                face = MemberList[index].getFacephoto();
                // Only the owner sees the select button on Member and Inviting rows.
                showSelectBtn = GroupsMemberList.isOwner;
                needSlide = true;
                select = true;
                isOnline = MemberList[index].isIsOnline();
                onlineInfo = MemberList[index].getTime();
                break;
            case GroupsMemberList.ListType.Inviting:
                name = InvitingList[index].getName();
                face = InvitingList[index].getFacephoto();
                showSelectBtn = GroupsMemberList.isOwner;
                needSlide = true;
                select = true;
                isOnline = InvitingList[index].isIsOnline();
                onlineInfo = InvitingList[index].getTime();
                break;
            case GroupsMemberList.ListType.Friend:
                name = FriendList[index].data.name;
                face = FriendList[index].data.facephoto;
                showSelectBtn = true;
                needSlide = false;
                // Friend rows take their check mark from the shared FriendList flag, not a fixed
                // true.
                select = FriendList[index].Select;
                break;
        }

        SetMemberInfo(name, face, showSelectBtn, needSlide, select, isOnline, onlineInfo);
    }

    /// <summary>
    /// Clears every friend's selection flag; rows show this on their next UpdateData.
    /// </summary>
    public static void ResetFriendList()
    {
        for (int i = 0; i < FriendList.Count; i++)
        {
            FriendList[i].Select = false;
        }
    }

    /// <summary>
    /// Rebuilds the shared FriendList from the given data, with each friend starting unselected.
    /// </summary>
    private void TurntoFriendList(List<PlayerSocialData> list)
    {
        if (FriendList != null || FriendList.Count > 0)
        {
            FriendList.Clear();
        }

        for (int i = 0; i < list.Count; i++)
        {
            SelectFriend x = new SelectFriend(list[i], false);
            FriendList.Add(x);
        }
    }

    /// <summary>
    /// Rebuilds the friend list, hides this row if its index is past the end, then sets the type.
    /// It never shows a row, so UpdateData has to do that.
    /// </summary>
    public void InitFriendData(List<PlayerSocialData> list, GroupsMemberList.ListType type)
    {
        TurntoFriendList(list);

        if (itemIndex >= list.Count)
        {
            gameObject.SetActive(false);
        }

        m_type = type;
    }

    /// <summary>
    /// Same as InitFriendData but uses the FriendList already stored.
    /// </summary>
    public void InitCreateData()
    {
        if (itemIndex >= FriendList.Count)
        {
            gameObject.SetActive(false);
        }

        m_type = GroupsMemberList.ListType.Friend;
    }

    /// <summary>
    /// Only Member and Inviting replace a shared list; any other type only checks the index and
    /// sets m_type.
    /// </summary>
    public void InitData(List<PlayerChatData> list, GroupsMemberList.ListType type)
    {
        if (type == GroupsMemberList.ListType.Member)
        {
            MemberList = list;
        }
        if (type == GroupsMemberList.ListType.Inviting)
        {
            InvitingList = list;
        }

        if (itemIndex >= list.Count)
        {
            gameObject.SetActive(false);
        }
        m_type = type;
    }

    public void Initpos()
    {
        // Sets Content's X to 3 at once, with no tween, and keeps its Y and Z.
        transform.Find("Content").localPosition
           = new Vector3(3, transform.Find("Content").localPosition.y, transform.Find("Content").localPosition.z);
    }
}
