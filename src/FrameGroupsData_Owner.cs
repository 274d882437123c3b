using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One group in the group list that the player belongs to: its name, members and owner. A tap
/// opens the group's information, from which the player can chat, edit the members or leave.
/// </summary>
public class FrameGroupsData_Owner : MonoBehaviour
{
    private ChatWindow m_ChatWindow;

    private Text m_GroupName;
    private Text m_MemberCount;
    private Text m_OwnerName;
    private GameObject m_Info;

    private int m_GroupID;
    private int m_Members;
    private long m_CreateTime;
    private bool m_isOwner;

    private Vector2 m_Info_Size_Ori = Vector2.zero;
    private Vector2 m_Info_Size_Por = new Vector2(718f, 128f);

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
        if (m_isInit)
        {
            return;
        }
        m_isInit = true;
        m_ChatWindow = UIManager.instance.GetUI<ChatWindow>();
        m_Info = transform.Find("Content/Info").gameObject;
        m_GroupName = m_Info.transform.Find("GroupName").GetComponent<Text>();
        m_MemberCount = m_Info.transform.Find("MemberCount").GetComponent<Text>();
        m_OwnerName = m_Info.transform.Find("OwnerName").GetComponent<Text>();

        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(delegate ()
        {
            ShowGroupInformation();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Page);
        });

        // The prefab's own layout is kept before either orientation is applied.
        m_Info_Size_Ori = m_Info.GetComponent<RectTransform>().sizeDelta;
        if (m_ChatWindow.IsTurnLandScape())
        {
            SetTurnType(MobileTurnType.LANDSCAPE);
        }
        else
        {
            SetTurnType(MobileTurnType.PORTRAIT);
        }
    }

    public void SetGroupInfo(string groupName, int memberCount, int maxMember, string ownerName, int groupID, long createTime)
    {
        Init();
        m_GroupName.text = groupName;
        m_MemberCount.text = memberCount.ToString() + "/" + maxMember.ToString();
        m_OwnerName.text = User.NickNameFormat(ownerName ?? string.Empty, "#83e0f1", 18);
        m_GroupID = groupID;
        m_Members = memberCount;
        m_CreateTime = createTime;
        m_isOwner = ownerName == User.instance.userData.NickName;
    }

    public void SetTurnType(MobileTurnType type)
    {
        Init();
        switch (type)
        {
            case MobileTurnType.LANDSCAPE:
                m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Ori;
                break;
            case MobileTurnType.PORTRAIT:
                m_Info.GetComponent<RectTransform>().sizeDelta = m_Info_Size_Por;
                break;
        }
    }

    private void ShowGroupInformation()
    {
        m_ChatWindow.m_GroupsGroup.m_GroupsInformation.SetGroupInfo(m_GroupName.text, m_GroupID, m_CreateTime, m_Members, m_isOwner);
    }
}
