using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One group in the group list that the player belongs to: its name, members and owner. A tap
/// opens the group's information, from which the player can chat, edit the members or leave.
/// </summary>
public class FrameGroupsData_Owner : FrameGroupsData
{
    private int m_Members;
    private long m_CreateTime;
    private bool m_isOwner;

    protected override void WireButtons(GameObject info)
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(delegate ()
        {
            ShowGroupInformation();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Page);
        });
    }

    public override void SetGroupInfo(string groupName, int memberCount, int maxMember, string ownerName, int groupID, long createTime)
    {
        base.SetGroupInfo(groupName, memberCount, maxMember, ownerName, groupID, createTime);
        m_Members = memberCount;
        m_CreateTime = createTime;
        m_isOwner = ownerName == User.instance.userData.NickName;
    }

    private void ShowGroupInformation()
    {
        m_ChatWindow.m_GroupsGroup.m_GroupsInformation.SetGroupInfo(m_GroupName.text, m_GroupID, m_CreateTime, m_Members, m_isOwner);
    }
}
