/*
 * Fulfils the TurnChatUI Init and SetTurnType hooks for the switch button. Init only sets its
 * flag, and neither orientation changes any layout.
 */
using UnityEngine;

public class TurnChatUI_SwitchBtn : TurnChatUI
{
    private bool m_isInit = false;

    public override void Init()
    {
        if (!m_isInit)
        {
            m_isInit = true;
        }
    }

    public override void SetTurnType(MobileTurnType type)
    {
        switch (type)
        {
            case MobileTurnType.LANDSCAPE:
                
                break;
            case MobileTurnType.PORTRAIT:
                
                break;
        }
    }
}
