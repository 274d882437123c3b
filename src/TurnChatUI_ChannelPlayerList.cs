/*
 * Rearranges a channel player list (its Back button, SearchPlayer box and ScrollGrid) for
 * landscape or portrait, and passes the orientation on to each player row. Init finds the children
 * and records their current positions and sizes as the landscape layout. Set_Portrait moves and
 * resizes them to fixed values, and Set_Landscape restores the record. Both then call
 * SetGridTurnType, which walks the rows under Viewport/Content. Init has to run first, as every
 * object field stays null until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnChatUI_ChannelPlayerList : TurnChatUI
{
    GameObject m_Back;
    GameObject m_SearchPlayer;
    GameObject m_ContainerLayout;
    GameObject m_ContainerPanel;

    Vector3 m_Back_Pos_Ori = new Vector3();
    /// <summary>
    /// Two-argument Vector3 constructors leave z at 0, so the portrait positions also set depth to
    /// 0.
    /// </summary>
    Vector3 m_Back_Pos_Por = new Vector3(-1273,275);

    Vector3 m_SearchPlayer_Pos_Ori = new Vector3();
    Vector3 m_SearchPlayer_Pos_Por = new Vector3(-1173, 278);

    Vector2 m_SearchPlayer_Size_Ori = new Vector2();
    Vector2 m_SearchPlayer_Size_Por = new Vector2(514,53);

    Vector2 m_ContainerLayout_Size_Ori = new Vector2();
    Vector2 m_ContainerLayout_Size_Por = new Vector2(718, 1156);

    Vector3 m_ContainerLayout_Pos_Ori = new Vector3();
    Vector3 m_ContainerLayout_Pos_Por = new Vector3(-1000, -336.4f);
    bool m_isInit = false;
    public override void Init()
    {

        // Runs once, so the landscape record comes from whatever layout is current on the first
        // call.
        if (!m_isInit)
        {
            m_isInit = true;

            m_Back = transform.Find("Back").gameObject;
            m_SearchPlayer = transform.Find("SearchPlayer").gameObject;
            m_ContainerLayout = transform.Find("ScrollGrid").gameObject;
            // The grid's content holds the rows; its own size and position are neither recorded
            // nor changed.
            m_ContainerPanel = m_ContainerLayout.transform.Find("Viewport/Content").gameObject;

            m_Back_Pos_Ori = m_Back.transform.localPosition;
            m_SearchPlayer_Pos_Ori = m_SearchPlayer.transform.localPosition;
            m_SearchPlayer_Size_Ori = m_SearchPlayer.GetComponent<RectTransform>().sizeDelta;
            m_ContainerLayout_Size_Ori = m_ContainerLayout.GetComponent<RectTransform>().sizeDelta;
            m_ContainerLayout_Pos_Ori = m_ContainerLayout.transform.localPosition;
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
        m_Back.transform.localPosition = m_Back_Pos_Ori;
        m_SearchPlayer.transform.localPosition = m_SearchPlayer_Pos_Ori;
        m_SearchPlayer.GetComponent<RectTransform>().sizeDelta = m_SearchPlayer_Size_Ori;
        m_ContainerLayout.GetComponent<RectTransform>().sizeDelta = m_ContainerLayout_Size_Ori;
        m_ContainerLayout.transform.localPosition = m_ContainerLayout_Pos_Ori;

        SetGridTurnType(MobileTurnType.LANDSCAPE);
    }
    void Set_Portrait()
    {
        m_Back.transform.localPosition = m_Back_Pos_Por;
        m_SearchPlayer.transform.localPosition = m_SearchPlayer_Pos_Por;
        m_SearchPlayer.GetComponent<RectTransform>().sizeDelta = m_SearchPlayer_Size_Por;
        m_ContainerLayout.GetComponent<RectTransform>().sizeDelta = m_ContainerLayout_Size_Por;
        m_ContainerLayout.transform.localPosition = m_ContainerLayout_Pos_Por;

        SetGridTurnType(MobileTurnType.PORTRAIT);
    }

    void SetGridTurnType(MobileTurnType type)
    {
        // Covers only the rows present now, so rows added later are not switched by this loop.
        // Children without FramePlayerData are skipped.
        for (int i = 0; i < m_ContainerPanel.transform.childCount; i++)
        {
            GameObject obj = m_ContainerPanel.transform.GetChild(i).gameObject;
            if (obj != null && obj.GetComponent<FramePlayerData>() != null)
            {
                obj.GetComponent<FramePlayerData>().SetTurnType(type);
            }
        }
    }
}
