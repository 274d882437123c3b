/*
 * Moves and resizes this preview object between a captured landscape layout and a fixed portrait
 * one. Init records the object's current local position and size once. SetTurnType then writes
 * back either those values or the portrait values.
 */
using UnityEngine;

public class TurnChatUI_StickerPreview : TurnChatUI
{
    private bool m_isInit = false;

    private GameObject m_stickerpreview;

    // Original Position
    private Vector3 m_stickerpreview_Pos_Ori = new Vector3();
    // Portrait Position
    private Vector3 m_stickerpreview_Pos_Por = new Vector3(-1000, -322);

    // Original Size
    private Vector2 m_stickerpreview_Size_Ori = new Vector2();
    // Portrait Size
    private Vector2 m_stickerpreview_Size_Por = new Vector2(723, 268);

    public override void Init()
    {
        if (!m_isInit)
        {
            m_isInit = true;

            // The preview is this GameObject itself, so no hierarchy lookup is involved.
            m_stickerpreview = this.gameObject;

            m_stickerpreview_Pos_Ori = m_stickerpreview.transform.localPosition;

            m_stickerpreview_Size_Ori = m_stickerpreview.GetComponent<RectTransform>().sizeDelta;
        }
    }

    public override void SetTurnType(MobileTurnType type)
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
        m_stickerpreview.transform.localPosition = m_stickerpreview_Pos_Ori;
        m_stickerpreview.GetComponent<RectTransform>().sizeDelta = m_stickerpreview_Size_Ori;
    }

    private void Set_Portrait()
    {
        // Portrait places the preview at (-1000, -322) with z 0, in its parent's local space, and
        // sizes it 723 x 268.
        m_stickerpreview.transform.localPosition = m_stickerpreview_Pos_Por;
        m_stickerpreview.GetComponent<RectTransform>().sizeDelta = m_stickerpreview_Size_Por;
    }
}
