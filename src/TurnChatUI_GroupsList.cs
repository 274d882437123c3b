/*
 * Rearranges the group list screen for landscape or portrait. It moves the function bar buttons
 * and search box, moves and resizes the list layout, resizes the list panel, and then passes the
 * orientation on to each group entry under that panel. Init locates the objects and keeps their
 * scene values as the landscape layout. SetTurnType applies either those values or the portrait
 * constants, so Init must be called before SetTurnType.
 */
using UnityEngine;

public class TurnChatUI_GroupsList : TurnChatUI
{
    private GameObject m_Back;
	private GameObject m_CreateGroup;
	private GameObject m_SearchGroup;
	private GameObject m_GroupsListLayout;
	private GameObject m_GroupsListPanel;

	private Vector3 m_Back_Pos_Ori = new Vector3();
	private Vector3 m_Back_Pos_Por = new Vector3(-1273,275);

	private Vector3 m_CreateGroup_Pos_Ori = new Vector3();
	private Vector3 m_CreateGroup_Pos_Por = new Vector3(-729,275);

	private Vector3 m_SearchGroup_Pos_Ori = new Vector3();
	private Vector3 m_SearchGroup_Pos_Por = new Vector3(-1178,278);

    private Vector2 m_SearchGroup_Size_Ori = new Vector2();
	private Vector2 m_SearchGroup_Size_Por = new Vector2(350,53);

    private Vector2 m_GroupsListLayout_Size_Ori = new Vector2();
	private Vector2 m_GroupsListLayout_Size_Por = new Vector2(718,1156);

	private Vector3 m_GroupsListLayout_Pos_Ori = new Vector3();
	private Vector3 m_GroupsListLayout_Pos_Por = new Vector3(-1359,242);
	
	private Vector2 m_GroupsListPanel_Size_Ori = new Vector2();
	private Vector2 m_GroupsListPanel_Size_Por = new Vector2(718,0);

    /// <summary>
    /// Set before the lookups, so Init copies the scene values once; a later call, even after a
    /// portrait switch, does nothing.
    /// </summary>
    private bool m_isInit = false;
    public override void Init()
    {
        if (!m_isInit)
        {
            m_isInit = true;
            m_Back = transform.Find("FunctionBar/Back").gameObject;
            m_CreateGroup = transform.Find("FunctionBar/CreateGroup").gameObject;
            m_SearchGroup = transform.Find("FunctionBar/SearchGroup").gameObject;
            m_GroupsListLayout = transform.Find("GroupsList/Layout").gameObject;
            // Panel is found under Layout, so m_GroupsListLayout must be assigned first. Panel's
            // children are the entries that SetGridTurnType visits.
            m_GroupsListPanel = m_GroupsListLayout.transform.Find("Panel").gameObject;
            m_Back_Pos_Ori = m_Back.transform.localPosition;
            m_CreateGroup_Pos_Ori = m_CreateGroup.transform.localPosition;
            m_SearchGroup_Pos_Ori = m_SearchGroup.transform.localPosition;
            m_SearchGroup_Size_Ori = m_SearchGroup.GetComponent<RectTransform>().sizeDelta;
            m_GroupsListLayout_Size_Ori = m_GroupsListLayout.GetComponent<RectTransform>().sizeDelta;
            m_GroupsListLayout_Pos_Ori = m_GroupsListLayout.transform.localPosition;
            m_GroupsListPanel_Size_Ori = m_GroupsListPanel.GetComponent<RectTransform>().sizeDelta;
        }
    }

	/// <summary>
	/// Only the two listed orientations are handled; others leave the screen untouched.
	/// </summary>
	public override void SetTurnType(MobileTurnType type)
    {
		switch (type)
        {
			case MobileTurnType.LANDSCAPE:
				this.Set_Landscape();
				break;
			case MobileTurnType.PORTRAIT:
				this.Set_Portrait();
				break;
        }
    }

	private void Set_Landscape()
    {
		m_Back.transform.localPosition = m_Back_Pos_Ori;
		m_CreateGroup.transform.localPosition = m_CreateGroup_Pos_Ori;
		m_SearchGroup.transform.localPosition = m_SearchGroup_Pos_Ori;
		m_SearchGroup.GetComponent<RectTransform>().sizeDelta = m_SearchGroup_Size_Ori;
		m_GroupsListLayout.GetComponent<RectTransform>().sizeDelta = m_GroupsListLayout_Size_Ori;
		m_GroupsListLayout.transform.localPosition = m_GroupsListLayout_Pos_Ori;
		m_GroupsListPanel.GetComponent<RectTransform>().sizeDelta = m_GroupsListPanel_Size_Ori;
		// Entries are updated after the panel is resized, and only the children present at this
		// moment are reached.
		SetGridTurnType(MobileTurnType.LANDSCAPE);
    }
	
	private void Set_Portrait()
    {
		m_Back.transform.localPosition = m_Back_Pos_Por;
		m_CreateGroup.transform.localPosition = m_CreateGroup_Pos_Por;
		m_SearchGroup.transform.localPosition = m_SearchGroup_Pos_Por;
		m_SearchGroup.GetComponent<RectTransform>().sizeDelta = m_SearchGroup_Size_Por;
		m_GroupsListLayout.GetComponent<RectTransform>().sizeDelta = m_GroupsListLayout_Size_Por;
		m_GroupsListLayout.transform.localPosition = m_GroupsListLayout_Pos_Por;
		m_GroupsListPanel.GetComponent<RectTransform>().sizeDelta = m_GroupsListPanel_Size_Por;
		SetGridTurnType(MobileTurnType.PORTRAIT);
    }
	
	/// <summary>
	/// Checks each child of the panel for FrameGroupsData, then FrameGroupsData_Owner, then
	/// FrameGroupsData_Wait, and forwards the orientation to the first one found. A child with none
	/// of these is skipped. An entry holding more than one of them is updated only through the
	/// first in that order.
	/// </summary>
	private void SetGridTurnType(MobileTurnType type)
	{
		// With no children under the panel, the loop body never runs and no entry is touched.
		for(int i=0; i<m_GroupsListPanel.transform.childCount; i++)
		{
			GameObject obj = m_GroupsListPanel.transform.GetChild(i).gameObject;
			if(obj != null)
			{
				if(obj.GetComponent<FrameGroupsData>() != null)
				{
					obj.GetComponent<FrameGroupsData>().SetTurnType(type);
				}
				else if(obj.GetComponent<FrameGroupsData_Owner>() != null)
				{
					obj.GetComponent<FrameGroupsData_Owner>().SetTurnType(type);
				}
				else if(obj.GetComponent<FrameGroupsData_Wait>() != null)
				{
					obj.GetComponent<FrameGroupsData_Wait>().SetTurnType(type);
				}
			}
		}
	}
}
