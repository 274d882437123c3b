/*
 * Switches the group member list screen between a landscape and a portrait layout. Init locates
 * the back button, title, search box, member list layout and panel, and the member, inviting and
 * friend scroll grids, then records their current positions and sizes. SetTurnType either restores
 * those recorded values or applies fixed portrait ones. It then passes the orientation to the
 * GroupsMemberListGrid items under the three grids, sets the static GroupsMemberList.Direction
 * string and asks the ChatWindow's member list to reset its scroll grid sizes. Init must run
 * before SetTurnType, because the layout methods use the references it fills.
 */
using UnityEngine;

public class TurnChatUI_GroupsMemberList : TurnChatUI
{
    

    /// <summary>
    /// All of these are filled by Init from fixed child paths. Unity's transform.Find returns null
    /// when a path is missing, so renaming a child makes Init throw when it reads .gameObject.
    /// </summary>
    private GameObject m_Back;
    private GameObject m_Title;
    private GameObject m_SearchMember;
    private GameObject m_MemberListLayout;
    private GameObject m_MemberListPanel;
    private GameObject Member_ContainerLayout, Inviting_ContainerLayout, Friend_ContainerLayout;
    private GameObject Member_Panel, Inviting_Panel, Friend_Panel;


    //Position
    private Vector3 m_Back_Pos_Ori = new Vector3(), m_Back_Pos_Por = new Vector3(-1273,275);
    private Vector3 m_Title_Pos_Ori = new Vector3(), m_Title_Pos_Por = new Vector3(-1000, 269);

    private Vector2 m_SearchMember_Size_Ori = new Vector2(), m_SearchMember_Size_Por = new Vector2(656, 64);
    private Vector2 m_MemberListLayout_Size_Ori = new Vector2(), m_MemberListLayout_Size_Por = new Vector2(718, 1055);

    private Vector3 m_MemberListLayout_Pos_Ori = new Vector3(), m_MemberListLayout_Pos_Por = new Vector3(-1359,141);
    /// <summary>
    /// In portrait the panel keeps width 718, matching the portrait layout width, and its height
    /// delta is set to 0.
    /// </summary>
    private Vector2 m_MemberListPanel_Size_Ori = new Vector2(), m_MemberListPanel_Size_Por = new Vector2(718, 0);

    /// <summary>
    /// Makes Init capture the layout only once. A second capture taken after a portrait switch
    /// would store portrait values as the ones Set_Landscape restores.
    /// </summary>
    private bool m_isInit = false;

    // Use this for initialization
    override public void Init()
    {
        if(m_isInit == false)
        {
            m_isInit = true;
            
            m_Back = transform.Find("FunctionBar/Back").gameObject;
            m_Title = transform.Find("FunctionBar/Title").gameObject;
            m_SearchMember = transform.Find("SearchMember").gameObject;
            m_MemberListLayout = transform.Find("MemberList/Layout").gameObject;
            m_MemberListPanel = m_MemberListLayout.transform.Find("Panel").gameObject;
            Member_ContainerLayout = m_MemberListPanel.transform.Find("MemberList_ScrollGrid").gameObject;
            Member_Panel = Member_ContainerLayout.transform.Find("Viewport/Content").gameObject;
            Inviting_ContainerLayout = m_MemberListPanel.transform.Find("InvitingList_ScrollGrid").gameObject;
            Inviting_Panel = Inviting_ContainerLayout.transform.Find("Viewport/Content").gameObject;
            Friend_ContainerLayout = m_MemberListPanel.transform.Find("FriendList_ScrollGrid").gameObject;
            Friend_Panel = Friend_ContainerLayout.transform.Find("Viewport/Content").gameObject;

            m_Back_Pos_Ori = m_Back.transform.localPosition;
            m_Title_Pos_Ori = m_Title.transform.localPosition;
            m_SearchMember_Size_Ori = m_SearchMember.GetComponent<RectTransform>().sizeDelta;
            m_MemberListLayout_Size_Ori = m_MemberListLayout.GetComponent<RectTransform>().sizeDelta;
            m_MemberListLayout_Pos_Ori = m_MemberListLayout.transform.localPosition;
            m_MemberListPanel_Size_Ori = m_MemberListPanel.GetComponent<RectTransform>().sizeDelta;
        }
    }

    /// <summary>
    /// Only LANDSCAPE and PORTRAIT change anything; any other value leaves the layout as it is.
    /// </summary>
    override public void SetTurnType(MobileTurnType type)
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

    private void Set_Landscape()
    {
        m_Back.transform.localPosition = m_Back_Pos_Ori;
        m_Title.transform.localPosition = m_Title_Pos_Ori;
        m_SearchMember.GetComponent<RectTransform>().sizeDelta = m_SearchMember_Size_Ori;
        m_MemberListLayout.GetComponent<RectTransform>().sizeDelta = m_MemberListLayout_Size_Ori;
        m_MemberListLayout.transform.localPosition = m_MemberListLayout_Pos_Ori;
        m_MemberListPanel.GetComponent<RectTransform>().sizeDelta = m_MemberListPanel_Size_Ori;

        // The grid items are switched before Direction changes and before the scroll grid sizes
        // are reset, so the reset runs with the items and Direction both already in landscape
        // form.
        SetGridTurnType(MobileTurnType.LANDSCAPE);
        GroupsMemberList.Direction = "HOR"; //讓 成員列表以 橫屏 Grid為主
        // The member list is reached through UIManager on every switch rather than through a field
        // cached here.
        UIManager.instance.GetUI<ChatWindow>().m_GroupsGroup.m_GroupsMemberList.ResetAllScrollGridSize();
    }

    /// <summary>
    /// Follows the same steps as Set_Landscape, with the fixed portrait values, PORTRAIT grids and
    /// Direction "VER".
    /// </summary>
    private void Set_Portrait()
    {
        m_Back.transform.localPosition = m_Back_Pos_Por;
        m_Title.transform.localPosition = m_Title_Pos_Por;
        m_SearchMember.GetComponent<RectTransform>().sizeDelta = m_SearchMember_Size_Por;
        m_MemberListLayout.GetComponent<RectTransform>().sizeDelta = m_MemberListLayout_Size_Por;
        m_MemberListLayout.transform.localPosition = m_MemberListLayout_Pos_Por;
        m_MemberListPanel.GetComponent<RectTransform>().sizeDelta = m_MemberListPanel_Size_Por;

        SetGridTurnType(MobileTurnType.PORTRAIT);
        GroupsMemberList.Direction = "VER"; //讓 成員列表以 豎屏 Grid為主
        UIManager.instance.GetUI<ChatWindow>().m_GroupsGroup.m_GroupsMemberList.ResetAllScrollGridSize();
    }


    /// <summary>
    /// Passes the orientation to each GroupsMemberListGrid directly under the three content objects
    /// and skips children without that component. It reaches only children that exist at the time
    /// of the call, so grid items created later need the orientation set by other code.
    /// </summary>
    private void SetGridTurnType(MobileTurnType type)
    {
        for (int n = 0; n < Member_Panel.transform.childCount; n++)
        {
            GameObject Grid_Ui;
            Grid_Ui = Member_Panel.transform.GetChild(n).gameObject;

            if (Grid_Ui != null)
            {
                if (Grid_Ui.GetComponent<GroupsMemberListGrid>() != null)
                {
                    Grid_Ui.GetComponent<GroupsMemberListGrid>().SetTurnType(type);
                }
            }
        }
        for (int n = 0; n < Inviting_Panel.transform.childCount; n++)
        {
            GameObject Grid_Ui;
            Grid_Ui = Inviting_Panel.transform.GetChild(n).gameObject;

            if (Grid_Ui != null)
            {
                if (Grid_Ui.GetComponent<GroupsMemberListGrid>() != null)
                {
                    Grid_Ui.GetComponent<GroupsMemberListGrid>().SetTurnType(type);
                }
            }
        }
        for (int n = 0; n < Friend_Panel.transform.childCount; n++)
        {
            GameObject Grid_Ui;
            Grid_Ui = Friend_Panel.transform.GetChild(n).gameObject;

            if (Grid_Ui != null)
            {
                if (Grid_Ui.GetComponent<GroupsMemberListGrid>() != null)
                {
                    Grid_Ui.GetComponent<GroupsMemberListGrid>().SetTurnType(type);
                }
            }
        }
    }
    
}
