using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Which buttons of a slot machine the player can press in each step of a round: before the
/// first bet, ready to spin, while the reels turn, while they can be stopped, while the score
/// waits to be taken, while the win is shown, and in auto play. The auto-play stop button (shown
/// only in auto play) stays usable except while the reels start; record and introduction stay
/// usable outside a turning round.
/// </summary>
public class MachineButtonControl
{
    public GameObject m_ButtonObj_Start;
    public GameObject m_ButtonObj_AllStop;
    public GameObject m_ButtonObj_Score;
    public GameObject m_ButtonObj_Bet;
    public GameObject m_ButtonObj_MaxBet;
    public GameObject m_ButtonObj_AutoPlay;
    public GameObject m_ButtonObj_AutoPlayStop;
    public GameObject m_ButtonObj_Record;
    public GameObject m_ButtonObj_Introduction;

    /// <summary>
    /// The machine starts with no bet placed.
    /// </summary>
    public void SetInitialization()
    {
        OnFirstEnterGame();
    }

    /// <summary>
    /// No bet yet: only betting, the record and the introduction.
    /// </summary>
    public void OnFirstEnterGame()
    {
        Set(false, false, false, true, true, false, true, true, true);
    }

    /// <summary>
    /// A bet is placed and no round runs: spin, bet and auto play.
    /// </summary>
    public void OnGamePrepareFinish()
    {
        Set(true, false, false, true, true, true, true, true, true);
    }

    /// <summary>
    /// The reels start: every button is locked.
    /// </summary>
    public void OnGameStart()
    {
        Set(false, false, false, false, false, false, false, false, false);
    }

    /// <summary>
    /// The reels turn and can be stopped at once.
    /// </summary>
    public void OnGameStart_AllStop()
    {
        Set(false, true, false, false, false, false, true, false, false);
    }

    /// <summary>
    /// The round won and the score waits for the player to take it.
    /// </summary>
    public void OnGameStart_Score()
    {
        Set(false, false, true, false, false, false, true, true, true);
    }

    /// <summary>
    /// The reels stop and the win is shown: nothing to press until the round is over.
    /// </summary>
    public void OnShowGetScore()
    {
        Set(false, false, false, false, false, false, true, true, true);
    }

    /// <summary>
    /// Auto play runs the rounds: only its stop button, the record and the introduction.
    /// </summary>
    public void OnAutoPlayMode()
    {
        Set(false, false, false, false, false, false, true, true, true);
    }

    private void Set(bool start, bool allStop, bool score, bool bet, bool maxBet, bool autoPlay, bool autoPlayStop, bool record, bool introduction)
    {
        SetInteractable(m_ButtonObj_Start, start);
        SetInteractable(m_ButtonObj_AllStop, allStop);
        SetInteractable(m_ButtonObj_Score, score);
        SetInteractable(m_ButtonObj_Bet, bet);
        SetInteractable(m_ButtonObj_MaxBet, maxBet);
        SetInteractable(m_ButtonObj_AutoPlay, autoPlay);
        SetInteractable(m_ButtonObj_AutoPlayStop, autoPlayStop);
        SetInteractable(m_ButtonObj_Record, record);
        SetInteractable(m_ButtonObj_Introduction, introduction);
    }

    private static void SetInteractable(GameObject buttonObj, bool interactable)
    {
        if (buttonObj != null)
            buttonObj.GetComponent<Button>().interactable = interactable;
    }
}
