/*
 * Holds one group chat's id, name, password and creation time and draws them into a list row.
 * Every public method calls Init first, so the list can fill a row before Unity runs its Awake;
 * Init finds the parts and wires the tap and delete handlers only once. A tap stores the group as
 * the chat room's current group and enters it through ChatWindow's group page. Deleting asks for
 * confirmation, then removes the stored chat and the list entry. Pointer presses are passed on as
 * SlideStart and SlideEnd messages to the row and its children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One group chat in the chat list: the group's name and member count, the last line and its time,
/// an unread badge and the pinned mark. A tap opens the group's chat room; the delete button
/// forgets the chat.
/// </summary>
public class FrameGroupsChat : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private ChatWindow m_ChatWindow;

    private int m_GroupsID;
    private string m_GroupsName = string.Empty;
    private string m_GroupsPassword = string.Empty;
    private long m_CreateTime;

    private GameObject m_Info;
    private GameObject m_ExtraBtn;
    private GameObject m_NewMessageCountObj;
    private GameObject m_DeleteChatBtn;
    private GameObject m_PushpinGroup;
    private Text m_Name;
    private Text m_MemberCount;
    private Text m_Word;
    private Text m_SendTime;
    private Text m_NewMessageCount;

    private Vector2 m_Info_Size_Ori = Vector2.zero;
    private Vector2 m_Info_Size_Por = new Vector2(718f, 150f);
    private Vector3 m_ExtraBtn_Pos_Ori = Vector3.zero;
    /// <summary>
    /// Where the extra buttons sit in portrait; landscape restores the prefab's own position.
    /// </summary>
    private Vector3 m_ExtraBtn_Pos_Por = new Vector3(291f, -75f);

    private bool m_isInit;

    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Finds the row's parts once: in Awake, or earlier when the list fills the row before it is
    /// first active.
    /// </summary>
    private void Init()
    {
        // Later calls neither look up parts again nor add the handlers a second time.
        if (m_isInit)
        {
            return;
        }
        m_isInit = true;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        m_Info = transform.Find("Content/Info").gameObject;
        m_ExtraBtn = transform.Find("Content/ExtraBtn").gameObject;
        m_NewMessageCountObj = m_Info.transform.Find("NewMessageCount").gameObject;
        m_NewMessageCount = m_NewMessageCountObj.transform.Find("Text").GetComponent<Text>();
        m_Name = m_Info.transform.Find("GroupName").GetComponent<Text>();
        m_MemberCount = m_Info.transform.Find("MemberCount").GetComponent<Text>();
        m_Word = m_Info.transform.Find("GroupsChatWord").GetComponent<Text>();
        m_SendTime = m_Info.transform.Find("SendTime").GetComponent<Text>();
        m_PushpinGroup = m_Info.transform.Find("Head/PushPin_Group").gameObject;
        m_DeleteChatBtn = m_ExtraBtn.transform.Find("Delete").gameObject;

        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(delegate ()
        {
            EnterGroupsChat();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Page, false, 0f, 0.8f);
        });
        EventTriggerListener.Get(m_DeleteChatBtn).onClick += ChatDeleteCBX;
        ButtonEffectSoundListener.SetButtonSound(m_DeleteChatBtn, EffectSound.UI_Pick, EffectSound.None);

        // The prefab's own layout is kept before either orientation is applied.
        m_Info_Size_Ori = m_Info.GetComponent<RectTransform>().sizeDelta;
        m_ExtraBtn_Pos_Ori = m_ExtraBtn.transform.localPosition;
        if (m_ChatWindow.IsTurnLandScape())
        {
            SetTurnType(MobileTurnType.LANDSCAPE);
        }
        else
        {
            SetTurnType(MobileTurnType.PORTRAIT);
        }
    }

    public void InitGroupsChat(string groupsName, int groupsID, string password, int memberCount, string word, long sendTime, long createTime)
    {
        Init();
        // A null name or password becomes empty, so the delete messages and room entry never see
        // null.
        m_GroupsName = groupsName ?? string.Empty;
        m_GroupsID = groupsID;
        m_GroupsPassword = password ?? string.Empty;
        m_CreateTime = createTime;
        m_Name.text = m_GroupsName;
        m_Word.text = word;
        // The time shows as hour and minute in the login time zone.
        DateTime dateTime = TimerManager.instance.transDateTime(sendTime, LoginConfig.localTimeZone, 10000);
        m_SendTime.text = dateTime.ToString("HH:mm");
        UpdateMemberCount(memberCount);
    }

    public bool CheckGroupsID(int groupsID)
    {
        return m_GroupsID == groupsID;
    }

    public void UpdateMemberCount(int memberCount)
    {
        Init();
        m_MemberCount.text = "(" + memberCount.ToString() + ")";
    }

    /// <summary>
    /// Zero or less hides the badge; above 999 it reads "999+".
    /// </summary>
    public void SetNewMessageCount(int count)
    {
        Init();
        m_NewMessageCountObj.SetActive(count > 0);
        // A count of 42 reads "42"; 1500 reads "999+".
        m_NewMessageCount.text = count > 999 ? "999+" : count.ToString();
        if (count > 0)
        {
            // The badge is fitted to its text only when shown.
            m_ChatWindow.ModifyRectSizeByTextLength(m_NewMessageCountObj, m_NewMessageCount);
        }
    }

    public void SetPushPin(bool value)
    {
        Init();
        m_PushpinGroup.SetActive(value);
        // A row that was slid open snaps back.
        transform.localPosition = new Vector3(0f, transform.localPosition.y, transform.localPosition.z);
    }

    public void SetTurnType(MobileTurnType type)
    {
        // Also reached from Init itself; the m_isInit flag is already set then, so there is no
        // loop.
        Init();
        switch (type)
        {
            case MobileTurnType.LANDSCAPE:
                m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Ori;
                m_ExtraBtn.transform.localPosition = m_ExtraBtn_Pos_Ori;
                break;
            case MobileTurnType.PORTRAIT:
                m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Por;
                m_ExtraBtn.transform.localPosition = m_ExtraBtn_Pos_Por;
                break;
        }
    }

    private void EnterGroupsChat()
    {
        // The current group's id, password and name go on chatRoomData before the room is entered
        // through the group page.
        User.instance.chatRoomData.Groups_id_now = m_GroupsID;
        User.instance.chatRoomData.Groups_Password_now = m_GroupsPassword;
        User.instance.chatRoomData.Groups_Name_now = m_GroupsName;
        // Marks the chat list as where the room was opened from.
        m_ChatWindow.m_GroupsGroup.SetOpenFrom(Group_Groups.OpenFrom.CHATLIST);
        m_ChatWindow.m_GroupsGroup.EnterGroupsChatRoom_ByList(m_GroupsID, m_CreateTime);
    }

    private void ChatDeleteCBX(GameObject obj)
    {
        MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
        string msg = string.Format(StringTable_AMFConfig.instance.GetString(30157), m_GroupsName);
        // Yes calls ChatDelete; no does nothing here.
        ui.ShowChatWindow(msg, MessageBoxType.BOX_YES_NO, null, ChatDelete, null, null, false);
    }

    private void ChatDelete(object obj)
    {
        // The stored chat is deleted by the group id as text, then the group page drops the group
        // and a notice confirms it.
        SQLiteManager.Instance.DeleteGroupChat(m_GroupsID.ToString());
        m_ChatWindow.m_GroupsGroup.ChatDelete(m_GroupsID);
        MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
        string msg = string.Format(StringTable_AMFConfig.instance.GetString(30158), m_GroupsName);
        ui.ShowChatWindow(msg, MessageBoxType.BOX_OK, null, null, null, null, false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        object msg = eventData;
        // BroadcastMessage reaches this object and its children; DontRequireReceiver keeps a
        // missing handler from raising an error.
        BroadcastMessage("SlideStart", msg, SendMessageOptions.DontRequireReceiver);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        object msg = eventData;
        // Pairs with SlideStart, ending the slide on release.
        BroadcastMessage("SlideEnd", msg, SendMessageOptions.DontRequireReceiver);
    }
}
