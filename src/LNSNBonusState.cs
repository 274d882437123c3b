/*
 * Runs the bonus round of the dragon slot as a chain of coroutines and callbacks. Begin reads the
 * bonus result and starts the intro. The intro resizes the reels for the bonus layout and starts
 * the first spin. Each spin plays dragon effects, then stops the reels one after another with that
 * free game's screen. When all reels have stopped, ShowResult queues drama scripts and starts the
 * DramaController. When the dramas finish, AllDramaExecuteFinished either spins the next free game
 * or plays the closing tally and switches back to the normal state. bonusIndex selects the current
 * free game throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LNSNBonusState : LNSNStateBase
{
    private LNSNBounsResult bonusResult;
    private int bonusIndex;
    private int bonusCount;
    private int[] initAnswer;

    public LNSNBonusState(LNSNSlotMachine controller, LnsnUI ui) : base(controller, ui) { }

    public override void Begin(int[] answer, List<LNSNDragonInfo> dragonList)
    {
        // Kept for the base Begin call made after the intro animation.
        initAnswer = answer;

        bonusResult = spinResponse.getBouns();
        // The number of free games; AllDramaExecuteFinished ends the round when bonusIndex reaches
        // it.
        bonusCount = bonusResult.freegame.Count;
        _controller.StartCoroutine(ShowBonusGameStartAnimation());
    }

    private IEnumerator ShowBonusGameStartAnimation()
    {
        System.GC.Collect();
        yield return new WaitForSeconds(3);

        waitingBonusObj.SetActive(m_gameData.isWaitingBonus);

        yield return new WaitForEndOfFrame();

        waitingImage.overrideSprite = waitingSprite[1];

        lnsnUI.ChangeUIState(LNSN_Game_State.BONUS_GAME);

        // Polls every frame and continues once either flag is cleared.
        while (m_gameData.AutoPlayData.isBonousOrFreestop && m_gameData.isWaitingBonus)
        {
            // 自動玩遊戲 且 設定為進到小遊戲停止自動玩 且 已經獲得bounsID 時進行等待
            yield return new WaitForEndOfFrame();
        }

        dragonGod.Play("Roar");
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Dragon_Roar, false, 0, 0.8f);
        AudioManager.instance.BGM_Change(BGM.BGM_Dragon_Bonus, 1);
        bonusGameStart_Word.Play("BonusGameStart_Word");
        bonusGameStart.Play("BonusGameStart");

        yield return new WaitForSeconds(3);

        // Sets rows per reel: BOUNS_333 gives 3 on every reel, BOUNS_343 gives 3,4,3,4,3, and any
        // other type gives 3,4,5,4,3.
        int[] bonusType = null;
        if (spinResponse.getBouns().bounstype == "BOUNS_333")
        {
            bonusType = new int[] { 3, 3, 3, 3, 3 };
        }
        else if (spinResponse.getBouns().bounstype == "BOUNS_343")
        {
            bonusType = new int[] { 3, 4, 3, 4, 3 };
        }
        else
        {
            bonusType = new int[] { 3, 4, 5, 4, 3 };
        }

        for (int i = 0; i < slotLen; i++)
        {
            slotList[i].SetGridSize(bonusType[i]);
        }

        for (int i = 0; i < slotAryBG_Image.Length; i++)
        {
            slotAryBG_Image[i].sprite = slotAryBG_Sprite[1];
        }

        // Runs after the reels are resized, with no dragon list.
        base.Begin(initAnswer, null);

        yield return new WaitForSeconds(1.2f);
        StartSpin(_betCount);
    }

    public override void StartSpin(int betCount)
    {
        base.StartSpin(betCount);
        _controller.StartCoroutine(AfterStartSpin());
    }

    private void BonusDataHandler()
    {
        // Only a free game with a positive score queues dramas. Otherwise the list stays empty,
        // and with IsLoop false, OnDramaStart moves the index from -1 to 0, which equals Count,
        // and ends right away.
        if (bonusResult.freegame[bonusIndex] != null)
        {
            if (bonusResult.freegame[bonusIndex].score > 0)
            {
                LNSNShowAllResultHandler();
                LNSNShowComboResultHandler();
            }
        }
    }

    private void PlayBonusShowAllSoundEffect()
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_fire, false, 0, 0.8f);
    }

    /// <summary>
    /// Merges every winning way of the current free game into one result and adds its score to
    /// TempScore. It then queues a single ShowAllDrama holding each winning symbol. Reels whose
    /// showWildAry entry is true are skipped.
    /// </summary>
    private void LNSNShowAllResultHandler()
    {
        int wildCount = 0;
        int jasperCount = 0;
        int DragonCount = 0;

        ShowAllDrama wildRectTrans = new ShowAllDrama(dramaController, true, PlayBonusShowAllSoundEffect);
        LNSNBingoWay combineResult = CombineAllWayToOne(spinResponse.getBouns().freegame[bonusIndex].way);
        m_gameData.TempScore += combineResult.score;
        wildRectTrans.LnsnSymbolList = new List<SymbolBase>();

        int[] screenIndexArray = spinResponse.getBouns().freegame[bonusIndex].screen.ToArray();
        for (int i = 0, length = combineResult.screenidx.Count; i < length; i++)
        {
            // A screen index is split into five per reel: index 12 gives reel 2, symbol 2.
            int row = combineResult.screenidx[i] / 5;
            int col = combineResult.screenidx[i] % 5;

            if (showWildAry[row] == true) continue;

            // Each dragon, wild or jasper symbol takes the next break transform from its own array
            // in order, tracked by its own counter.
            if (screenIndexArray[row * 5 + col] == (int)LNSNSymbol.Dragon)
            {
                wildRectTrans.dragonRectTransform.Add(dragonBreakSymbol_RectTransformAry[DragonCount]);
                DragonCount++;
            }
            else if (screenIndexArray[row * 5 + col] == (int)LNSNSymbol.Wild)
            {
                wildRectTrans.breakRectTransform.Add(wildBreakSymbol_RectTransformAry[wildCount]);
                wildCount++;
            }
            else if (screenIndexArray[row * 5 + col] == (int)LNSNSymbol.Jasper)
            {
                wildRectTrans.breakRectTransform.Add(jasperBreakSymbol_RectTransformAry[jasperCount]);
                jasperCount++;
            }

            wildRectTrans.LnsnSymbolList.Add(slotList[row].psdnSymbolAry[col]);
        }

        wildRectTrans.extraSp = extraSprite;

        // The queued dramas play once and then end instead of looping.
        dramaController.IsLoop = false;
        dramaController.DramaScriptList.Add(wildRectTrans);
    }

    private void LNSNWayResultHandler(List<LNSNBingoWay> result)
    {
        if (result == null || result.Count == 0) return;
        List<LNSNBingoWay> processedResult = CheckAndCombineSameWay(result);

        for (int i = 0, length = processedResult.Count; i < length; i++)
        {
            m_gameData.TempScore += processedResult[i].score;
            WayDramaScript wayDrama = new WayDramaScript(dramaController);
            wayDrama.WayScore = processedResult[i].score;
            wayDrama.WayScore_RectTransform = WayScore_RectTransform;
            wayDrama.WayScoreText = WayScoreText;
            wayDrama.LnsnSymbolList = new List<SymbolBase>();

            int[] screenIndexArray = spinResponse.getScreensymbol().ToArray();
            for (int k = 0, count = processedResult[i].screenidx.Count; k < count; k++)
            {
                int row = processedResult[i].screenidx[k] / 5;
                int col = processedResult[i].screenidx[k] % 5;

                if (screenIndexArray[row * 5 + col] == (int)LNSNSymbol.Wild)
                {
                    wayDrama.wildBreakRectTransform = new List<RectTransform>(wildBreakSymbol_RectTransformAry);
                }
                else if (screenIndexArray[row * 5 + col] == (int)LNSNSymbol.Jasper)
                {
                    wayDrama.jasperBreakRectTransform = new List<RectTransform>(jasperBreakSymbol_RectTransformAry);
                }

                wayDrama.LnsnSymbolList.Add(slotList[row].psdnSymbolAry[col]);
            }

            dramaController.IsLoop = false;
            dramaController.DramaScriptList.Add(wayDrama);
        }
    }

    private void LNSNShowComboResultHandler()
    {
        // Shows combo number bonusIndex+1 with that free game's score. The flag is true when the
        // score is at least 5 × BetCount × ONE_BET_MONEY; for example, with BetCount 2 and 50 per
        // bet, the threshold is 500. ChangeScore is passed so the drama can push TempScore to the
        // UI.
        ShowComboDrama bonusComboDrama = new ShowComboDrama(dramaController, bonusComboGroup, bonusComboImage, bonusComboIndexText,
            (bonusIndex + 1).ToString(), bonusComboScoreText, spinResponse.getBouns().freegame[bonusIndex].score.ToString(), dragonGod,
            (spinResponse.getBouns().freegame[bonusIndex].score >= 5 * (m_gameData.BetCount) * lnsnUI.ONE_BET_MONEY), ChangeScore);
        dramaController.DramaScriptList.Add(bonusComboDrama);
    }

    private void ChangeScore()
    {
        lnsnUI.SetScore(m_gameData.TempScore);
    }

    protected override IEnumerator AfterStartSpin()
    {
        yield return new WaitForEndOfFrame();

        // Dragon effects play only when the current free game has data, and they use its first
        // five dragon entries. The reel stop sequence starts either way.
        if (spinResponse.getBouns() != null && spinResponse.getBouns().freegame != null
            && spinResponse.getBouns().freegame[bonusIndex] != null)
        {
            List<LNSNDragonInfo> dragonList = new List<LNSNDragonInfo>();
            for (int i = 0; i < 5; i++)
            {
                LNSNDragonInfo info = spinResponse.getBouns().freegame[bonusIndex].dragon[i];
                dragonList.Add(info);
            }

            _controller.StartCoroutine(CheckSwimDragonAnimation(dragonList));
        }
        _controller.StartCoroutine(DelayStopAllSpin());
    }

    private IEnumerator CheckSwimDragonAnimation(List<LNSNDragonInfo> info)
    {
        _controller.StartCoroutine(PlaySwimDragonAnimation(info));

        // Wild effects on the reels named by the dragon info start 0.2 s after the dragon
        // animation.
        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < info.Count; i++)
        {
            if (info[i].showild)
            {
                _controller.StartCoroutine(slotList[info[i].wheelidx].PlayWildEffect(true));
            }
        }
    }

    protected override IEnumerator DelayStopAllSpin()
    {
        if (!CheckSlotList()) yield break;

        // The flat screen list is cut into groups of five, one per reel; 25 symbols give 5 groups.
        List<List<int>> answerAry = new List<List<int>>();
        int screenSymbolCount = spinResponse.getBouns().freegame[bonusIndex].screen.Count;
        for (int i = 0; i < screenSymbolCount; i++)
        {
            int row = i / 5;
            if (i % 5 == 0)
                answerAry.Add(new List<int>());
            answerAry[row].Add(spinResponse.getBouns().freegame[bonusIndex].screen[i]);
        }

        for (int i = 0; i < slotLen; i++)
        {
            int[] ans = answerAry[i].ToArray();
            // Waits until OnStopSpinFinished has counted the earlier reels, so reels stop strictly
            // in order.
            while (i != stopCount)
            {
                yield return new WaitForEndOfFrame();
            }

            float intervalTime = 0;

            // The first reel waits 0.5 s before stopping and each later reel 0.1 s, counted down
            // by frame time.
            if (i == 0)
            {
                intervalTime = 0.5f;
            }
            else
            {
                // 停輪時間間隔
                intervalTime = 0.1f;
            }

            while (intervalTime > 0)
            {
                intervalTime -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            slotList[i].StopSpin(i, ans, OnStopSpinFinished);
        }

        // The flags are cleared once the last stop is requested, not when it completes.
        isStartSpin = false;
        isStopSpin = false;
    }

    protected override void OnStopSpinFinished()
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Dragon_Stop, false, 0, 0.8f);
        stopCount++;
        if (stopCount == slotLen)
        {
            // Resetting to 0 lets the next free game start its stop sequence from reel 0.
            stopCount = 0;
            _controller.StartCoroutine(ShowResult());
        }
    }

    protected override IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(0.5f);

        BonusDataHandler();

        dramaController.OnDramaStart();
    }

    /// <summary>
    /// Advances to the next free game. If more remain, ResetSelf clears the drama list and
    /// callback, this method is registered again, and the next spin starts.
    /// </summary>
    public override void AllDramaExecuteFinished()
    {
        bonusIndex++;

        if (bonusIndex == bonusCount)
        {
            _controller.StartCoroutine(ShowBonusGameEndAnimation());
        }
        else
        {
            dramaController.ResetSelf();
            dramaController.OnAllDramaExecuteFinished = null;
            dramaController.OnAllDramaExecuteFinished = AllDramaExecuteFinished;
            StartSpin(_betCount);
        }
    }

    private IEnumerator ShowBonusGameEndAnimation()
    {
        Debuger.Log("顯示結算畫面");

        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_clearing_word, false, 0, 0.8f);
        int allBonusScore = 0;
        // The closing screen shows the total score of all free games.
        for (int i = 0; i < bonusCount; i++)
        {
            allBonusScore += spinResponse.getBouns().freegame[i].score;
        }
        bonusGameEnd_Text.text = allBonusScore.ToString();

        yield return new WaitForSeconds(1.2f);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_clearing_end, false, 0, 0.8f);
        float time = 0f;
        bonusGameEnd_Transparent.localScale = Vector3.one;
        Vector3 initVector3 = bonusGameEnd_Word.localScale;
        // Grows the word in steps of 0.08 every 0.02 s, 13 steps from 0 to 0.96, then snaps it to
        // full size; the shrink below works the same way down to zero.
        while (time < 1f)
        {
            bonusGameEnd_Word.localScale = Vector3.Lerp(initVector3, Vector3.one, time);
            time += 0.08f;

            yield return new WaitForSeconds(0.02f);
        }
        bonusGameEnd_Word.localScale = Vector3.one;

        yield return new WaitForSeconds(1.5f);

        time = 0f;
        initVector3 = bonusGameEnd_Word.localScale;

        while (time < 1f)
        {
            bonusGameEnd_Word.localScale = Vector3.Lerp(initVector3, Vector3.zero, time);
            time += 0.08f;
            yield return new WaitForSeconds(0.02f);
        }
        bonusGameEnd_Word.localScale = Vector3.zero;
        bonusGameEnd_Transparent.localScale = Vector3.zero;

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < slotLen; i++)
        {
            slotList[i].SetWildEffect(isShow: false);
        }

        // 小遊戲結束跑馬燈
        MessageHandler.instance.send(MessageTypeID.C_SLOT_MARQUEEPOST, new SlotBasicGameMessageRequest(), null, false);
        // Returns to the normal state using the base-game screen and dragon data from the same
        // response.
        _controller.SetState(new LNSNNormalState(_controller, lnsnUI), spinResponse.getScreensymbol().ToArray(), spinResponse.getDragon(), spinResponse);
    }
}
