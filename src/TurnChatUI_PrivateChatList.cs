/*
 * Switches the private chat list screen between a landscape and a portrait layout. Init finds the
 * groups list button, the search box and its icon, and the container layout and panel, then
 * records their current positions and sizes. SetTurnType restores those values for landscape or
 * writes fixed portrait values. It then passes the orientation to each FrameGroupsChat or
 * FramePrivateChat entry under the container panel. Init must have run before SetTurnType.
 */
using UnityEngine;

public class TurnChatUI_PrivateChatList : TurnChatUI
{
    private GameObject m_GroupsListBtn;
    private GameObject m_SearchChat;
    private GameObject m_SearchChatIcon;
    private GameObject m_ContainerLayout;
    private GameObject m_ContainerPanel;

    //Position
    private Vector3 m_GroupsListBtn_Pos_Ori = new Vector3(), m_GroupsListBtn_Pos_Por= new Vector3(-1266,275);
    private Vector3 m_SearchChat_Pos_Ori = new Vector3(), m_SearchChat_Pos_Por = new Vector3(-915,278);
    private Vector2 m_SearchChat_Size_Ori = new Vector2(), m_SearchChat_Size_Por = new Vector2(515,53);
    /// <summary>
    /// This icon position is local to the search box, so (-233, -3) places the icon relative to the
    /// portrait-sized SearchChat.
    /// </summary>
    private Vector3 m_SearchChatIcon_Pos_Ori = new Vector3(), m_SearchChatIcon_Pos_Por = new Vector3(-233,-3);
    private Vector2 m_ContainerLayout_Size_Ori = new Vector2(), m_ContainerLayout_Size_Por = new Vector2(718, 1156);
    private Vector3 m_ContainerLayout_Pos_Ori = new Vector3(), m_ContainerLayout_Pos_Por = new Vector3(-1359,242);
    
    /// <summary>
    /// Keeps Init from re-recording the layout after a portrait switch, which would make
    /// Set_Landscape restore portrait values.
    /// </summary>
    private bool m_isInit = false;

    // Use this for initialization
    override public void Init()
    {
        if (m_isInit == false)
        {
            m_isInit = true;
            m_GroupsListBtn = transform.Find("GroupsListBtn").gameObject;
            m_SearchChat = transform.Find("SearchChat").gameObject;
            // The icon lookup depends on m_SearchChat, and the panel lookup below depends on
            // m_ContainerLayout, so these lines must stay in this order.
            m_SearchChatIcon = m_SearchChat.transform.Find("icon").gameObject;
            m_ContainerLayout = transform.Find("Container/Layout").gameObject;
            m_ContainerPanel = m_ContainerLayout.transform.Find("Panel").gameObject;

            m_GroupsListBtn_Pos_Ori = m_GroupsListBtn.transform.localPosition;
            m_SearchChat_Pos_Ori = m_SearchChat.transform.localPosition;
            m_SearchChat_Size_Ori = m_SearchChat.GetComponent<RectTransform>().sizeDelta;
            m_SearchChatIcon_Pos_Ori = m_SearchChatIcon.transform.localPosition;
            m_ContainerLayout_Size_Ori = m_ContainerLayout.GetComponent<RectTransform>().sizeDelta;
            m_ContainerLayout_Pos_Ori = m_ContainerLayout.transform.localPosition;
        }
    }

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
        m_GroupsListBtn.transform.localPosition = m_GroupsListBtn_Pos_Ori;
        m_SearchChat.transform.localPosition = m_SearchChat_Pos_Ori;
        m_SearchChat.GetComponent<RectTransform>().sizeDelta = m_SearchChat_Size_Ori;
        m_SearchChatIcon.transform.localPosition = m_SearchChatIcon_Pos_Ori;
        m_ContainerLayout.GetComponent<RectTransform>().sizeDelta = m_ContainerLayout_Size_Ori;
        m_ContainerLayout.transform.localPosition = m_ContainerLayout_Pos_Ori;

        // The chat entries are switched after the container is resized and moved.
        SetGridTurnType(MobileTurnType.LANDSCAPE);
    }

    private void Set_Portrait()
    {
        m_GroupsListBtn.transform.localPosition = m_GroupsListBtn_Pos_Por;
        m_SearchChat.transform.localPosition = m_SearchChat_Pos_Por;
        m_SearchChat.GetComponent<RectTransform>().sizeDelta = m_SearchChat_Size_Por;
        m_SearchChatIcon.transform.localPosition = m_SearchChatIcon_Pos_Por;
        m_ContainerLayout.GetComponent<RectTransform>().sizeDelta = m_ContainerLayout_Size_Por;
        m_ContainerLayout.transform.localPosition = m_ContainerLayout_Pos_Por;

        SetGridTurnType(MobileTurnType.PORTRAIT);
    }

    /// <summary>
    /// Each direct child of the container panel gets the orientation through FrameGroupsChat if it
    /// has one, otherwise through FramePrivateChat. A child with both components gets only the
    /// FrameGroupsChat call, and a child with neither is skipped. Entries added after this call are
    /// not reached here.
    /// </summary>
    private void SetGridTurnType(MobileTurnType type)
    {
        for (int n = 0; n < m_ContainerPanel.transform.childCount; n++)
        {
            GameObject Grid_Ui;
            Grid_Ui = m_ContainerPanel.transform.GetChild(n).gameObject;

            if (Grid_Ui != null)
            {
                if (Grid_Ui.GetComponent<FrameGroupsChat>() != null)
                {
                    Grid_Ui.GetComponent<FrameGroupsChat>().SetTurnType(type);
                }
                else if (Grid_Ui.GetComponent<FramePrivateChat>() != null)
                {
                    Grid_Ui.GetComponent<FramePrivateChat>().SetTurnType(type);
                }
            }
        }
    }
}
