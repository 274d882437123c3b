/*
 * Switches the RectTransform size of its own object between the size captured by Init, used for
 * landscape, and a fixed (720, 1280), used for portrait.
 */
using UnityEngine;

public class TurnChatUI_Mask : TurnChatUI
{
    private bool m_isInit = false;

    private Vector2 m_sizeDelta_Ori = new Vector2(), m_sizeDelta_Por = new Vector2(720,1280);
    

    // Use this for initialization
    override public void Init()
    {
        if (m_isInit == false)
        {
            m_isInit = true;

            // If SetTurnType runs before Init, the landscape branch sets the size to the zero
            // vector this field starts with.
            m_sizeDelta_Ori = this.gameObject.GetComponent<RectTransform>().sizeDelta;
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
        this.gameObject.GetComponent<RectTransform>().sizeDelta = m_sizeDelta_Ori;
    }

    private void Set_Portrait()
    {
        this.gameObject.GetComponent<RectTransform>().sizeDelta = m_sizeDelta_Por;
    }
}
