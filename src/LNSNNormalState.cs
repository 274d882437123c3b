using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The normal game of the LNSN machine, on reels of 3,4,5,4,3 rows. A spin rolls the reels until
/// the reply comes, lets its dragons turn their reels wild, stops the reels one by one on the
/// reply's screen and shows its ways (joined by symbol) and big win; a reply with a bonus then goes
/// on into LNSNBonusState, which comes back here with the same reply to end the round.
/// </summary>
public class LNSNNormalState : LNSNStateBase
{
    public LNSNNormalState(LNSNSlotMachine controller, LnsnUI ui) : base(controller, ui) { }

    /// <summary>
    /// Sets the normal reels up and lays answer out. Coming back from the bonus game (with the
    /// reply already played) it ends the round.
    /// </summary>
    public override void Begin(int[] answer, List<LNSNDragonInfo> dragonList)
    {
        m_gameData.IsBonus = false;
        for (int i = 0; i < slotLen; i++)
        {
            slotList[i].SetGridSize(m_gameData.GridSizeAry[i]);
        }
        for (int i = 0; i < slotAryBG_Image.Length; i++)
        {
            slotAryBG_Image[i].sprite = slotAryBG_Sprite[0];
        }
        waitingImage.overrideSprite = waitingSprite[0];
        waitingBonusObj.SetActive(false);

        base.Begin(answer, dragonList);

        if (spinResponse != null)
        {
            EndRound();
        }
    }

    public override void StartSpin(int betCount)
    {
        dramaController.ResetSelf();
        dramaController.OnAllDramaExecuteFinished = AllDramaExecuteFinished;
        spinResponse = null;
        m_gameData.BetCount = betCount;
        m_gameData.TempScore = 0;
        m_gameData.state = LNSN_Game_State.STARTED;
        lnsnUI.ChangeUIState(LNSN_Game_State.STARTED);

        base.StartSpin(betCount);
        _controller.StartCoroutine(AfterStartSpin());
    }

    public override void ReceiveSpinResponse(SLNSNSpinResponse response)
    {
        base.ReceiveSpinResponse(response);
        m_gameData.UnfullCount = response.getUnfullCount();
        m_gameData.state = LNSN_Game_State.RECEIVE_RESPONSE;
        lnsnUI.ChangeUIState(LNSN_Game_State.RECEIVE_RESPONSE);
    }

    /// <summary>
    /// Waits for the reply, then sets its dragons swimming while the reels stop.
    /// </summary>
    protected override IEnumerator AfterStartSpin()
    {
        yield return new WaitWhile(() => spinResponse == null);

        if (spinResponse.getDragon() != null)
        {
            _controller.StartCoroutine(SwimDragons(spinResponse.getDragon()));
        }
        _controller.StartCoroutine(DelayStopAllSpin());
    }

    private IEnumerator SwimDragons(List<LNSNDragonInfo> dragonList)
    {
        _controller.StartCoroutine(PlaySwimDragonAnimation(dragonList));

        yield return new WaitForSeconds(0.2f);

        foreach (LNSNDragonInfo dragon in dragonList)
        {
            if (dragon.showild)
            {
                _controller.StartCoroutine(slotList[dragon.wheelidx].PlayWildEffect(true));
            }
        }
    }

    /// <summary>
    /// Each reel stops once the one before it has stopped: 0.5 s after for the first, 0.1 s for
    /// the others.
    /// </summary>
    protected override IEnumerator DelayStopAllSpin()
    {
        if (!CheckSlotList()) yield break;

        isStopSpin = true;
        List<int> screen = spinResponse.getScreensymbol();
        for (int i = 0; i < slotLen; i++)
        {
            while (i != stopCount)
            {
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSeconds(i == 0 ? 0.5f : 0.1f);

            slotList[i].StopSpin(i, ReelAnswer(screen, i), OnStopSpinFinished);
        }

        isStartSpin = false;
        isStopSpin = false;
    }

    protected override void OnStopSpinFinished()
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Dragon_Stop, false, 0, 0.8f);
        stopCount++;
        if (stopCount == slotLen)
        {
            stopCount = 0;
            m_gameData.state = LNSN_Game_State.STOP_ALL_SLOT;
            _controller.StartCoroutine(ShowResult());
        }
    }

    /// <summary>
    /// Queues a drama for each symbol's ways (their money adds to TempScore), then the big win,
    /// or without one just the new score, and plays them.
    /// </summary>
    protected override IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(0.5f);

        List<LNSNBingoWay> ways = spinResponse.getWay();
        if (ways != null && ways.Count > 0)
        {
            int[] screen = spinResponse.getScreensymbol().ToArray();
            foreach (LNSNBingoWay way in CheckAndCombineSameWay(ways))
            {
                m_gameData.TempScore += way.score;
                WayDramaScript wayDrama = new WayDramaScript(dramaController);
                wayDrama.WayScore = way.score;
                wayDrama.WayScore_RectTransform = WayScore_RectTransform;
                wayDrama.WayScoreText = WayScoreText;
                foreach (int cell in way.screenidx)
                {
                    int reel = cell / REEL_CELLS;
                    int row = cell % REEL_CELLS;
                    if (screen[cell] == (int)LNSNSymbol.Wild)
                    {
                        wayDrama.wildBreakRectTransform = new List<RectTransform>(wildBreakSymbol_RectTransformAry);
                    }
                    else if (screen[cell] == (int)LNSNSymbol.Jasper)
                    {
                        wayDrama.jasperBreakRectTransform = new List<RectTransform>(jasperBreakSymbol_RectTransformAry);
                    }
                    wayDrama.LnsnSymbolList.Add(slotList[reel].psdnSymbolAry[row]);
                }
                dramaController.DramaScriptList.Add(wayDrama);
            }
        }

        WinType winType;
        if (JPWinUI.GetBigWinType(m_gameData.TempScore, _betCount * lnsnUI.ONE_BET_MONEY, out winType))
        {
            dramaController.DramaScriptList.Add(new WinTypeDramaScript(dramaController, m_gameData.TempScore, winType, ChangeScore));
        }
        else
        {
            dramaController.DramaScriptList.Add(new WinTypeDramaScript(dramaController, ChangeScore));
        }

        m_gameData.state = LNSN_Game_State.SHOW_RESULT;
        dramaController.IsLoop = false;
        dramaController.OnDramaStart();
    }

    private void ChangeScore()
    {
        lnsnUI.SetScore(m_gameData.TempScore);
    }

    /// <summary>
    /// A reply with a bonus goes on into the bonus game (which waits for a click first when auto
    /// play stops at bonuses); else the round is over.
    /// </summary>
    public override void AllDramaExecuteFinished()
    {
        if (spinResponse.getBouns() != null)
        {
            m_gameData.IsBonus = true;
            m_gameData.isWaitingBonus = m_gameData.AutoPlayData.IsAutoPlay && m_gameData.AutoPlayData.isBonousOrFreestop;
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Trigger_Bonus, false, 0, 0.8f);
            _controller.SetState(new LNSNBonusState(_controller, lnsnUI), spinResponse.getScreensymbol().ToArray(), spinResponse.getDragon(), spinResponse);
        }
        else
        {
            EndRound();
        }
    }

    /// <summary>
    /// The round's money (ways and bonus) becomes the score to take.
    /// </summary>
    private void EndRound()
    {
        m_gameData.Score = m_gameData.TempScore;
        lnsnUI.SetScore(m_gameData.Score);
        m_gameData.state = LNSN_Game_State.SHOW_RESULT;
        lnsnUI.ChangeUIState(LNSN_Game_State.SHOW_RESULT);
    }
}
