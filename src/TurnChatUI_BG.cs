/*
 * Switches a chat background and its "chat_layout_title" bar between landscape and portrait. Init
 * records the current panel size and the title bar's size and position as the landscape values.
 * Set_Portrait applies fixed portrait numbers and Set_Landscape puts the recorded ones back. Init
 * must run before SetTurnType, since m_TitleBG is only found there.
 */
using UnityEngine;

public class TurnChatUI_BG : TurnChatUI {

    GameObject m_TitleBG;

    Vector2 m_sizeDelta_Ori = new Vector2();
    Vector2 m_sizeDelta_Por = new Vector2(723, 1284);

    Vector2 m_sizeDelta_TitleBar_Ori = new Vector2();
    Vector2 m_sizeDelta_TitleBar_Por = new Vector2(720, 73);

    Vector3 m_TitleBar_Pos_Ori = new Vector2();
    /// <summary>
    /// A Vector2 assigned to a Vector3 gets z = 0, so the portrait title bar sits at z 0.
    /// </summary>
    Vector3 m_TitleBar_Pos_Por = new Vector2(-4, -50);

    bool m_isInit = false;
    public override void Init()
    {
        // Guarded so a later Init, even in portrait, cannot overwrite the recorded landscape
        // values.
        if (!m_isInit)
        {
            m_isInit = true;
            m_TitleBG = transform.Find("chat_layout_title").gameObject;
            m_sizeDelta_Ori = gameObject.GetComponent<RectTransform>().sizeDelta;
            m_sizeDelta_TitleBar_Ori = m_TitleBG.GetComponent<RectTransform>().sizeDelta;
            m_TitleBar_Pos_Ori = m_TitleBG.transform.localPosition;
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
            default:
                break;
        }
    }

    void Set_Landscape()
    {
        gameObject.GetComponent<RectTransform>().sizeDelta = m_sizeDelta_Ori;
        m_TitleBG.GetComponent<RectTransform>().sizeDelta = m_sizeDelta_TitleBar_Ori;
        m_TitleBG.transform.localPosition = m_TitleBar_Pos_Ori;
    }

    void Set_Portrait()
    {
        gameObject.GetComponent<RectTransform>().sizeDelta = m_sizeDelta_Por;
        m_TitleBG.GetComponent<RectTransform>().sizeDelta = m_sizeDelta_TitleBar_Por;
        m_TitleBG.transform.localPosition = m_TitleBar_Pos_Por;
    }


}
