using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One public group in the group list that the player has not joined: its name, members and owner,
/// with a Join button. FrameGroupsData_Owner is the same row for a group the player belongs to.
/// </summary>
public class FrameGroupsData : MonoBehaviour
{
    protected ChatWindow m_ChatWindow;

    protected Text m_GroupName;
    private Text m_MemberCount;
    private Text m_OwnerName;
    private GameObject m_Info;

    protected int m_GroupID;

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
        WireButtons(m_Info);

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

    protected virtual void WireButtons(GameObject info)
    {
        GameObject joinGroupBtn = info.transform.Find("JoinGroup").gameObject;
        EventTriggerListener.Get(joinGroupBtn).onClick += JoinGroup;
        ButtonEffectSoundListener.SetButtonSound(joinGroupBtn, EffectSound.UI_Pick, EffectSound.None);
    }

    public virtual void SetGroupInfo(string groupName, int memberCount, int maxMember, string ownerName, int groupID, long createTime)
    {
        Init();
        m_GroupName.text = groupName;
        m_MemberCount.text = memberCount.ToString() + "/" + maxMember.ToString();
        m_OwnerName.text = User.NickNameFormat(ownerName ?? string.Empty, "#83e0f1", 18);
        m_GroupID = groupID;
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

    private void JoinGroup(GameObject obj)
    {
        if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_GROUP_TALK))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.CHAT_GROUP_TALK);
            return;
        }
        // A public group takes no password.
        m_ChatWindow.m_GroupsGroup.JoinGroup(m_GroupID, string.Empty, m_GroupName.text, false);
    }
}
