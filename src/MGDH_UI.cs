/// <summary>
/// The screen of the MGDH mahjong game. The game's own screen file is not part of the project;
/// the seat list opens it with the table's hall, room and seat and the seat check's answer
/// (SMGDHGameRollBackResponse), and the lobby reads its bet panel (under both names that the
/// lobby files use).
/// </summary>
public class MGDH_UI : BgSlotUI
{
    private MGDH_BetMenu m_betMenu;

    public MGDH_UI() : base(global::Layer.Last)
    {
    }

    public override void init()
    {
        m_betMenu = UIGameObject.GetComponentInChildren<MGDH_BetMenu>(true);
    }

    public MGDH_BetMenu BetMenu
    {
        get { return m_betMenu; }
    }

    public MGDH_BetMenu MGDH_BET_MENU
    {
        get { return m_betMenu; }
    }
}
