using System.Collections.Generic;

/// <summary>
/// The baccarat table screen. Its object carries the BacrMainConsole that the table's step notices
/// drive while the messages are registered.
/// </summary>
public class BacrUI : GameUI, MainStageUI.MainStageInterface
{
    private BacrMainConsole m_Console;

    private readonly List<MessageTypeID> m_Messages = new List<MessageTypeID>();

    public BacrUI() : base(Layer.Last)
    {
    }

    public override void init()
    {
        m_Console = UIGameObject.GetComponent<BacrMainConsole>();
    }

    /// <summary>
    /// The game's log line.
    /// </summary>
    public static void BacrLog(string message)
    {
        Debuger.Log("[BACR] " + message);
    }

    /// <summary>
    /// Shows the table with its music.
    /// </summary>
    public void ShowUI()
    {
        base.showUI();
        AudioManager.instance.BGM_Change(BGM.Play_event_Play_event_background);
    }

    /// <summary>
    /// Listens for the table's step notices and bet totals.
    /// </summary>
    public void RegisterMessage()
    {
        RemoveMessage();
        Listen(MessageTypeID.S_BACR_INIT_DATA, o => m_Console.OnInitData(o as SBacrInitData));
        Listen(MessageTypeID.S_BACR_IDLE_START, o => m_Console.OnIdle(o as SBacrIdleStart));
        Listen(MessageTypeID.S_BACR_WAIT_TO_START, o => m_Console.OnWaitToStart(o as SBacrWaitToStart));
        Listen(MessageTypeID.S_BACR_SHUFFLE_START, o => m_Console.OnShuffle(o as SBacrShuffleStart));
        Listen(MessageTypeID.S_BACR_DISCARD_START, o => m_Console.OnDiscard(o as SBacrDiscardStart));
        Listen(MessageTypeID.S_BACR_PLAYER_BET_START, o => m_Console.OnPlayerBetStart(o as SBacrPlayerBetStart));
        Listen(MessageTypeID.S_BACR_DEALT_START, o => m_Console.OnDealt(o as SBacrDealtStart));
        Listen(MessageTypeID.S_BACR_OPEN_CARD_START, o => m_Console.OnOpenCard(o as SBacrOpenCardStart));
        Listen(MessageTypeID.S_BACR_HITS_START, o => m_Console.OnHits(o as SBacrHitsStart));
        Listen(MessageTypeID.S_BACR_CALCULATE_SCORE_START, o => m_Console.OnCalculateScore(o as SBacrCalculateScoreStart));
        Listen(MessageTypeID.S_BACR_BROADCAST_PLAYER_BET_INFO, o => m_Console.OnBroadcastPlayerBetInfo(o as SBacrBroadcastPlayerBetInfo));
    }

    public void RemoveMessage()
    {
        foreach (MessageTypeID id in m_Messages)
        {
            MessageHandler.instance.RemoveBoradcastListener(id);
        }
        m_Messages.Clear();
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    /// <summary>
    /// Back to the table list: the player leaves the table.
    /// </summary>
    public void LastPage()
    {
        RemoveMessage();
        InstanceMaker<Bacr_DataBase>.Instance.LeaveZone();
    }

    public void BackMainStage()
    {
        RemoveMessage();
        hideUI();
    }

    /// <summary>
    /// True while the player has bets on the round being played.
    /// </summary>
    public bool isPlaying()
    {
        return m_Console != null && m_Console.HasBetInRound();
    }

    private void Listen(MessageTypeID id, VoidDelegate onMessage)
    {
        MessageHandler.instance.AddBoradcastListener(id, onMessage);
        m_Messages.Add(id);
    }
}
