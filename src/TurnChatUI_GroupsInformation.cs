/*
 * Moves this screen and resizes its Mask child between landscape and portrait placements. Init
 * saves the scene values once, and SetTurnType chooses which set to apply.
 */
using UnityEngine;

public class TurnChatUI_GroupsInformation : TurnChatUI
{
	private GameObject m_Mask;
	private Vector3 m_Info_Pos_Ori = new Vector3();
	private Vector3 m_Info_Pos_Por = new Vector3(67,-170);
	
	private Vector3 m_Mask_Pos_Ori = new Vector3();
	private Vector3 m_Mask_Pos_Por = new Vector3(-1068,-108);

    private Vector2 m_Mask_Size_Ori = new Vector2();
	private Vector2 m_Mask_Size_Por = new Vector2(720,1280);

    private bool m_isInit = false;

    public override void Init()
    {
        if (!m_isInit)
        {
            m_isInit = true;
            m_Mask = transform.Find("Mask").gameObject;
            // Despite the Info name, this stores the position of this object itself, which both
            // layout methods then move.
            m_Info_Pos_Ori = transform.localPosition;
            m_Mask_Pos_Ori = m_Mask.transform.localPosition;
            m_Mask_Size_Ori = m_Mask.GetComponent<RectTransform>().sizeDelta;
        }
    }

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
		transform.localPosition = m_Info_Pos_Ori;
		m_Mask.transform.localPosition = m_Mask_Pos_Ori;
		m_Mask.GetComponent<RectTransform>().sizeDelta = m_Mask_Size_Ori;
    }
	
	private void Set_Portrait()
    {
		// Portrait puts this object at (67, -170) and gives Mask a size of 720 by 1280.
		transform.localPosition = m_Info_Pos_Por;	
		m_Mask.transform.localPosition = m_Mask_Pos_Por;
		m_Mask.GetComponent<RectTransform>().sizeDelta = m_Mask_Size_Por;
    }
}
