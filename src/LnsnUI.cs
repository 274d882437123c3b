using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The screen of the LNSN slot game (its machine and states are LNSNSlotMachine and the LNSN*
/// states). Its own screen file is not part of the project; the seat flow opens it with the
/// machine's state, the states move it from step to step and show the score on it, and the lobby
/// asks it whether the balance is counting up a score.
/// </summary>
public class LnsnUI : BgSlotUI
{
    /// <summary>
    /// The coins of one bet: a spin of betCount bets costs betCount * ONE_BET_MONEY.
    /// </summary>
    public readonly int ONE_BET_MONEY = 100;

    private LNSN_Game_State m_state = LNSN_Game_State.NOT_STARTED;
    private int m_score;

    public LnsnUI() : base(global::Layer.Last)
    {
    }

    /// <summary>
    /// The step of the round that the screen shows.
    /// </summary>
    public LNSN_Game_State UIState
    {
        get { return m_state; }
    }

    /// <summary>
    /// The score of the round as shown.
    /// </summary>
    public int Score
    {
        get { return m_score; }
    }

    /// <summary>
    /// The won score goes into the balance in the GetSCORE step, so the lobby shows the balance
    /// counting up then.
    /// </summary>
    public bool IsScoreUpdate
    {
        get { return m_state == LNSN_Game_State.GetSCORE; }
    }

    /// <summary>
    /// Opens the screen on the machine the seat check answered for, with the machine's unfull
    /// count, reels and dragons (the screen's show arguments, in that order); onShown runs once
    /// the screen is up.
    /// </summary>
    public static void ShowGame(int machineId, int unfull, int[] symbols, List<LNSNDragonInfo> dragons, Action onShown)
    {
        UIManager.instance.AsyShowUI<LnsnUI>(ui =>
        {
            if (onShown != null)
                onShown();
        }, true, machineId, unfull, symbols, dragons);
    }

    public override void showUI(params object[] args)
    {
        m_state = LNSN_Game_State.NOT_STARTED;
        base.showUI(args);
        SetScore(0);
    }

    public void ChangeUIState(LNSN_Game_State state)
    {
        m_state = state;
    }

    /// <summary>
    /// Shows the round's score in the screen's score text.
    /// </summary>
    public void SetScore(int score)
    {
        m_score = score;
        GetUIComponent<Text>("Score/Text").text = score.ToString();
    }
}
