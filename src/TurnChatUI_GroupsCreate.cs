/*
 * Lays out the group creation screen for landscape or portrait. It moves the function bar items,
 * Info, PublicSet and MemberList, and it resizes PublicSet and the member list layout. Init finds
 * these objects once and stores their scene positions and sizes as the landscape values.
 * SetTurnType then applies either those stored values or the fixed portrait constants. Init has to
 * run first, because the layout methods use the object fields it fills.
 */
using UnityEngine;

public class TurnChatUI_GroupsCreate : TurnChatUI
{
    private GameObject m_Back;
	private GameObject m_CreateBtn;
	private GameObject m_Text;
	private GameObject m_Info;
	private GameObject m_PublicSet;
	private GameObject m_MemberList;
	private GameObject m_MemberListLayout;
	
	/// <summary>
	/// _Ori fields stay zero until Init reads them from the scene; _Por fields are fixed portrait
	/// values in local space.
	/// </summary>
	private Vector3 m_Back_Pos_Ori = new Vector3();
	private Vector3 m_Back_Pos_Por = new Vector3(-1273, 275);
	
	private Vector3 m_CreateBtn_Pos_Ori = new Vector3();
	private Vector3 m_CreateBtn_Pos_Por = new Vector3(-698, 275);
	
	private Vector3 m_Text_Pos_Ori = new Vector3();
	private Vector3 m_Text_Pos_Por = new Vector3(-1001, 282);
	
	private Vector3 m_Info_Pos_Ori = new Vector3();
	private Vector3 m_Info_Pos_Por = new Vector3(136, -4);
	
	private Vector3 m_PublicSet_Pos_Ori = new Vector3();
	private Vector3 m_PublicSet_Pos_Por = new Vector3(-1360, -42);

    private Vector2 m_PublicSet_Size_Ori = new Vector2();
	private Vector2 m_PublicSet_Size_Por = new Vector2(720, 62);
	
	private Vector3 m_MemberList_Pos_Ori = new Vector3();
	private Vector3 m_MemberList_Pos_Por = new Vector3(135, -12);
	
	private Vector2 m_MemberListLayout_Size_Ori = new Vector2();
	private Vector2 m_MemberListLayout_Size_Por = new Vector2(560, 210);

    /// <summary>
    /// Keeps Init from re-reading positions later, when the objects may already sit at their
    /// portrait values.
    /// </summary>
    private bool m_isInit = false;

    public override void Init()
    {
        if (!m_isInit)
        {
            m_isInit = true;
            // All paths are relative to this object. A missing path makes .gameObject throw, and
            // because the flag is already set, Init will not run the lookups again.
            m_Back = transform.Find("FunctionBar/Back").gameObject;
            m_CreateBtn = transform.Find("FunctionBar/CreateBtn").gameObject;
            m_Text = transform.Find("FunctionBar/Text").gameObject;
            m_Info = transform.Find("Info").gameObject;
            m_PublicSet = transform.Find("PublicSet").gameObject;
            m_MemberList = transform.Find("MemberList").gameObject;
            // Layout is a child of MemberList, so it moves along with MemberList and is only
            // resized here.
            m_MemberListLayout = transform.Find("MemberList/Layout").gameObject;

            m_Back_Pos_Ori = m_Back.transform.localPosition;
            m_CreateBtn_Pos_Ori = m_CreateBtn.transform.localPosition;
            m_Text_Pos_Ori = m_Text.transform.localPosition;
            m_Info_Pos_Ori = m_Info.transform.localPosition;
            m_PublicSet_Pos_Ori = m_PublicSet.transform.localPosition;
            m_PublicSet_Size_Ori = m_PublicSet.GetComponent<RectTransform>().sizeDelta;
            m_MemberList_Pos_Ori = m_MemberList.transform.localPosition;
            m_MemberListLayout_Size_Ori = m_MemberListLayout.GetComponent<RectTransform>().sizeDelta;
        }
    }

	/// <summary>
	/// Values other than LANDSCAPE and PORTRAIT fall through the switch and change nothing.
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
		m_CreateBtn.transform.localPosition = m_CreateBtn_Pos_Ori;
		m_Text.transform.localPosition = m_Text_Pos_Ori;
		m_Info.transform.localPosition = m_Info_Pos_Ori;
		m_PublicSet.transform.localPosition = m_PublicSet_Pos_Ori;
		m_PublicSet.GetComponent<RectTransform>().sizeDelta = m_PublicSet_Size_Ori;
		m_MemberList.transform.localPosition = m_MemberList_Pos_Ori;
		m_MemberListLayout.GetComponent<RectTransform>().sizeDelta = m_MemberListLayout_Size_Ori;
    }
	
	/// <summary>
	/// Example: PublicSet moves to (-1360, -42) and is resized to 720 by 62, while
	/// MemberList/Layout becomes 560 by 210.
	/// </summary>
	private void Set_Portrait()
    {
		m_Back.transform.localPosition = m_Back_Pos_Por;
		m_CreateBtn.transform.localPosition = m_CreateBtn_Pos_Por;
		m_Text.transform.localPosition = m_Text_Pos_Por;
		m_Info.transform.localPosition = m_Info_Pos_Por;
		m_PublicSet.transform.localPosition = m_PublicSet_Pos_Por;
		m_PublicSet.GetComponent<RectTransform>().sizeDelta = m_PublicSet_Size_Por;
		m_MemberList.transform.localPosition = m_MemberList_Pos_Por;
		m_MemberListLayout.GetComponent<RectTransform>().sizeDelta = m_MemberListLayout_Size_Por;
    }
}
