/*
 * Drives a slot machine's control bar. Awake wires the bet, max-bet, spin, all-stop, auto-play,
 * score and introduction buttons. The bet level lives in a lazily built
 * SlotBetControllerWitchCard, and bet money, score and auto-play count are shown in Text fields.
 * While enabled, the component registers itself as MainStage.scoreController and asks MagicRecord
 * for history records. Game code calls Idle to unlock the bar, ShowAllstopBtn during a spin,
 * CheckAutoPlay before auto spins and the WaitScore coroutine to collect a win. Card_BetMax and
 * resetTempBetCount save and restore the bet around a game-card round.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System;

public class SlotMenu : MonoBehaviour
{
    public bool isOffline;//是否離線測試

    public bool isHasJP;

    [Serializable]
    public class SlotMenuEvent : UnityEngine.Events.UnityEvent<SlotMenu> { }
    [Serializable]
    public class SlotBetEvent : UnityEngine.Events.UnityEvent<int, int> { }

    public bool isHasBonus = true;

    [SerializeField]
    private FlashScore flashScore;

    [SerializeField]
    private Text machineNum;
    [SerializeField]
    private Text scoreMoney;
    [SerializeField]
    private Text betMoney;
    [SerializeField]
    private Text autocount;
    [SerializeField]
    private Button introduction;
    [SerializeField]
    private Button history;
    [SerializeField]
    private Button autoplaySet;
    [SerializeField]
    private Button autoplayStop;
    [SerializeField]
    private Button bet;
    [SerializeField]
    private Button betMax;
    [SerializeField]
    private Button spin;
    [SerializeField]
    private Button allstop;
    [SerializeField]
    private Button score;
    [SerializeField]
    private Button scoreDouble;

    [SerializeField]
    private GearsGameObject start;
    [SerializeField]
    private GearsGameObject autoplay;

    [SerializeField]
    private ResourcePrefab introductionLoader;

    public UnityEngine.UI.Button scoreButton { get { return score; } }
    public UnityEngine.UI.Button scoreDoubleButton { get { return scoreDouble; } }

    public Text getBetMoneyText { get { return betMoney; } }

    /// <summary>
    /// Passed to MagicRecord by ShowHistory.
    /// </summary>
    public byte tableKind = 1;

    private int autoplaycount;

    public int AutoCount
    {
        get
        {
            return autoplaycount;
        }
        set
        {
            autoplaycount = value;
            // int.MaxValue is shown as the infinity sign, so that value marks an unlimited
            // auto-play count.
            autocount.text = value == int.MaxValue ? "∞" : value.ToString();
        }
    }

    private int scoremoney;

    public int Score
    {
        get
        {
            return scoremoney;
        }
        set
        {
            scoremoney = value;
            scoreMoney.text = value.ToString();
        }
    }


    public SlotBetEvent onBetChange;
    public SlotMenuEvent onSpin;
    public UnityEngine.Events.UnityEvent onBet;
    public UnityEngine.Events.UnityEvent onBetMax;

    public int C_Game_HISTORY_DATA;
    public int S_Game_HISTORY_DATA;

    SlotBetControllerWitchCard slotBet;
    /// <summary>
    /// Built on first access with 20 and the current oneBetMoney, which is read only at that
    /// moment. Every bet change from the controller is forwarded to onBetChange.
    /// </summary>
    public SlotBetControllerWitchCard SlotBet
    {
        get
        {
            if (slotBet == null)
                slotBet = new SlotBetControllerWitchCard(20, oneBetMoney, (bet, betMoney) =>
                {
                    onBetChange.Invoke(bet, betMoney);
                });
            return slotBet;
        }
    }

    public int oneBetMoney;/// slotBet實例化無法即時設定

    public void SetMachineNum(int num)
    {
        machineNum.text = num.ToString();
    }

    void OnEnable()
    {
        // Registered for as long as the component is enabled; OnDisable clears it.
        MainStage.scoreController = this;

        // Two history request IDs use their own typed request classes, and any other ID goes
        // through the untyped overload. Each callback stores the result in mRecordAllData for
        // ShowHistory and WaitScore.
        if (C_Game_HISTORY_DATA == 118010)
        {
            MagicRecord.GetAllRecordData<CSlot3X3HalloweenHistoryRecrodRequest>((MessageTypeID)C_Game_HISTORY_DATA, (MessageTypeID)S_Game_HISTORY_DATA, delegate (IHistoryDataResponse d)
            {
                mRecordAllData = d;
            });
        }
        else if (C_Game_HISTORY_DATA == 119024)
        {
            MagicRecord.GetAllRecordData<CSgjsGameHistoryRecordRequest>((MessageTypeID)C_Game_HISTORY_DATA, (MessageTypeID)S_Game_HISTORY_DATA, delegate (IHistoryDataResponse d)
            {
                mRecordAllData = d;
            });
        }
        else
        {
        MagicRecord.GetAllRecordData((MessageTypeID)C_Game_HISTORY_DATA, (MessageTypeID)S_Game_HISTORY_DATA, delegate (IHistoryDataResponse d)
        {
            mRecordAllData = d;
        });
        }
    }

    void OnDisable()
    {
        // Going through SlotBet rather than slotBet builds the controller if needed, so this line
        // never meets a null controller.
        SlotBet.Bet = 0;
        MainStage.scoreController = null;
    }

    void Awake()
    {
        // A persistent listener set in the Inspector replaces the default behaviour. With none,
        // bet raises SlotBet.Bet by one and betMax sets it to GetBetMax; otherwise the button only
        // invokes the event.
        if (onBet.GetPersistentEventCount() == 0)
            bet.onClick.AddListener(delegate ()
            {
                SlotBet.Bet++;
            });
        else
            bet.onClick.AddListener(onBet.Invoke);

        if (onBetMax.GetPersistentEventCount() == 0)
            betMax.onClick.AddListener(delegate ()
            {
                SlotBet.Bet = SlotBet.GetBetMax();
            });
        else
            betMax.onClick.AddListener(onBetMax.Invoke);

        onBetChange.AddListener(delegate (int bet, int betMoney)
        {
            this.betMoney.text = betMoney.ToString();
        });

        onBetChange.AddListener(delegate (int bet, int betMoney)
        {
            // Spin and auto-play setting are usable only while bet > 0, so a bet of 0 disables
            // both.
            spin.interactable = bet > 0;
        });

        onBetChange.AddListener(delegate (int bet, int betMoney)
        {
            autoplaySet.interactable = bet > 0;
        });

        // Spin listeners run in the order added: spin, bet, max-bet and auto-play setting are
        // locked before onSpin is raised, so onSpin handlers already see them locked.
        spin.onClick.AddListener(delegate ()
        {
            spin.interactable = false;
        });

        spin.onClick.AddListener(delegate ()
        {
            bet.interactable = false;
        });

        spin.onClick.AddListener(delegate ()
        {
            betMax.interactable = false;
        });

        spin.onClick.AddListener(delegate ()
        {
            autoplaySet.interactable = false;
        });

        spin.onClick.AddListener(delegate ()
        {
            onSpin.Invoke(this);
        });

        spin.onClick.AddListener(delegate ()
        {
            if (ItemBoxController.Instance.IsUseGameCard)
                ItemBoxController.Instance.CloseCancelGameCardBtn(true);
        });

        allstop.onClick.AddListener(delegate ()
        {
            allstop.interactable = false;
        });

        allstop.onClick.AddListener(delegate ()
        {
            onAllstop();
        });

        autoplaySet.onClick.AddListener(delegate ()
        {
            // When HotKeyManager.NowUse is KeyA this calls esc on AutoPlayUI; otherwise it shows
            // AutoPlayUI with OnAutoPlayStart as the start callback.
            if (HotKeyManager.NowUse == HotKeyManager.UseKey.KeyA)
                UIManager.instance.GetUI<AutoPlayUI>().esc();
            else
                UIManager.instance.ShowUI<AutoPlayUI>().AutoPlaySetting(OnAutoPlayStart, slotBet.BetMoney, isHasJP, isHasBonus);
        });

        autoplayStop.onClick.AddListener(AutoplayStop);

        score.onClick.AddListener(delegate ()
        {
            // Clearing waitScore ends the first wait in WaitScore.
            waitScore = false;
        });

        scoreDouble.onClick.AddListener(delegate ()
        {
            flashScore.StopFlash();
        });

        scoreDouble.onClick.AddListener(delegate (){
            UIManager.instance.GetUI<MainStageUI>().StopFlashMoney();
        });

        scoreDouble.onClick.AddListener(delegate ()
        {
            // Clearing isScoreing ends the flash wait in WaitScore early.
            isScoreing = false;
        });

        introduction.onClick.AddListener(delegate ()
        {
            // Toggles the introduction: it loads the prefab when none is present and destroys it
            // otherwise.
            if (!introductionLoader.haveObject)
                introductionLoader.LoadGameObject();
            else
                Destroy(introductionLoader.getprefabGameObject);
        });
    }

    /// <summary>
    /// Returns null until auto play has been started. The money and score limits are set only when
    /// their flags are on, while the JP stop, round count, offline, fast-stop and bonus flags are
    /// always copied.
    /// </summary>
    public T GetAutoPlayData<T>() where T : SlotOptionBase, new()
    {
        if (autoPlayData == null)
            return null;
        
        T t = new T();
        if (autoPlayData.isCoinOver)
            t.setStopMaxMoney(autoPlayData.valueCoinOver);
        if (autoPlayData.isCoinLess)
            t.setStopMinMoney(autoPlayData.valueCoinLess);
        t.setStopJP(autoPlayData.isJPWinStop);
        t.setRound(autoPlayData.playcount);
        if (autoPlayData.isScoreover)
            t.setBigScoreMoney(autoPlayData.valueScoreover);
        t.setOfflinespin(autoPlayData.isOfflineAutoPlay);
        t.setIsfastStop(autoPlayData.isAutoAllStop);
        t.setIsbounsgame(autoPlayData.isBonousOrFreestop);
        return t;
    }

    private void OnAutoPlayStart(AutoPlayData autoPlayData)
    {
        this.autoPlayData = autoPlayData;
        // isAutoPlay reads index 1. The first spin is raised right away instead of waiting for a
        // click.
        autoplay.index = 1;
        AutoCount = autoPlayData.playcount;
        spin.interactable = false;
        bet.interactable = false;
        betMax.interactable = false;
		UIManager.instance.GetUI<MessageLineUI>().AutopPlayMessage(true);

        onSpin.Invoke(this);

        if (ItemBoxController.Instance.IsUseGameCard)
            ItemBoxController.Instance.CloseCancelGameCardBtn(true);
    }

    public bool isAutoPlay
    {
        get
        {
            return autoplay.index == 1;
        }
    }

    public bool isAutoAllstop
    {
        get
        {
            return isAutoPlay && UIManager.instance.GetUI<AutoPlayUI>().isAutoAllstop;
        }
    }

    public IEnumerator CheckAutoPlayBonusStop()
    {
        // Auto play stops and the bonus message shows only when the matching stop option was
        // chosen.
        if (autoPlayData == null || !autoPlayData.isBonousOrFreestop)
            yield break;
        AutoplayStop();
        yield return UIManager.instance.GetUI<MessageLineUI>().AutoPlay_BonusOpen();
    }
    public IEnumerator CheckAutoPlayJPStop()
    {
        if (autoPlayData == null || !autoPlayData.isJPWinStop)
            yield break;
        AutoplayStop();
        yield return UIManager.instance.GetUI<MessageLineUI>().AutoPlay_BonusOpen();
    }

    public bool CheckAutoPlay()
    {
        if (!isAutoPlay)
            return false;
        // The stop check receives AutoCount + 1 and the current Score. If it says stop, or the
        // coins cannot cover the bet, auto play ends and false is returned.
        if (UIManager.instance.GetUI<AutoPlayUI>().CheckAutoPlayStopCondition(AutoCount + 1, this.Score))
        {
            AutoplayStop();
            return false;
        }
        else
            if (!CheckMoney())
        {
            AutoplayStop();
            return false;
        }
        return true;
    }

    public bool CheckMoney()
    {
        return CheckMoney(this.slotBet.BetMoney);
    }

    public bool CheckMoney(int betMoney)
    {
        // Below the bet, the register prompt is shown and false is returned, but if getting or
        // calling MainStageUI throws, the result is true. Equal amounts pass: 100 coins against a
        // 100 bet returns true.
        if (User.instance.userData.CurrentGainRateCoins < betMoney)
        {
            try
            {
                MainStageUI ui = UIManager.instance.GetUI<MainStageUI>();
                ui.IfNoMoney_Call_RegisterUI(null);
                return false;
            }
            catch
            {
                return true;
            }

        }
        return true;
    }

    public void AutoplayStop()
    {
        // Tells the server auto spin has stopped, then clears local state so isAutoPlay turns
        // false and GetAutoPlayData returns null.
        MessageHandler.instance.send(MessageTypeID.C_SLOT_COMMON_STOP_AUTO_SPIN_OPTION_REQUEST, null);
        // 自動數錢 疊換語系文字
        UIManager.instance.GetUI<MessageLineUI>().AutopPlayMessage(false);
        autoplay.index = 0;
        autoPlayData = null;
    }

    public void ShowAllstopBtn()
    {
        start.index = 1;
    }

    public void LockAllstopBtn()
    {
        allstop.interactable = false;
    }

    public void Idle()
    {
        introduction.interactable = true;
        history.interactable = true;
        autoplaySet.interactable = true;
        autoplayStop.interactable = true;
        bet.interactable = true;
        betMax.interactable = true;
        spin.interactable = true;
        allstop.interactable = true;
        score.interactable = true;
        scoreDouble.interactable = true;
        // Both GearsGameObject switches return to index 0, which makes isAutoPlay false;
        // autoPlayData is not cleared here.
        start.index = 0;
        autoplay.index = 0;
    }

    public Action onAllstop;

    [HideInInspector]
    public AutoPlayData autoPlayData;

    [SerializeField] public BigWinBase bigWinAnimation; 

    public IEnumerator BigWin()
    {
        return BigWin(this.slotBet.BetMoney);
    }

    public bool HaveBigWin()
    {
        return JPWinUI.HaveBigWin(Score, slotBet.BetMoney);
    }

    public IEnumerator BigWin(int betMoney)
    {       
        // With no custom animation, JPWinUI.ShowWin handles the win. With one, it plays only when
        // GetBigWinType reports a win type for this score and bet.
        if (bigWinAnimation == null)
            yield return JPWinUI.ShowWin(Score, betMoney);
        else
        {
            WinType winType;
            if(JPWinUI.GetBigWinType(Score, betMoney, out winType))
                yield return bigWinAnimation.ShowWin(winType, Score);
        }
    }

    public void LockAutoPlayStop(bool toLock)
    {
        autoplayStop.interactable = !toLock;
    }

    bool waitScore;

    private bool isScoreing = true;

    public IHistoryDataResponse mRecordAllData;
    public IHistoryDataResponse mOneRecordData;

    public IEnumerator WaitScore()
    {
        // A zero score skips the collect step and only merges the single record into the full
        // history.
        if (Score == 0)
        {
            MagicRecord.Record_OneDataUpdate(ref mOneRecordData, ref mRecordAllData);
            yield break;
        }
        
        MessageHandler.instance.send(MessageTypeID.C_SLOT_MARQUEEPOST, new SlotBasicGameMessageRequest());
        CheckAutoPlay();

        waitScore = true;
        start.index = 2;
 
        // The check runs once before the wait and then every frame. During auto play the score
        // buttons stay locked and score is clicked by code, which clears waitScore so the wait
        // ends at once.
        Func<bool> check = delegate ()
        {
            score.interactable = scoreDouble.interactable = !isAutoPlay;
            if (isAutoPlay) score.onClick.Invoke();
            return waitScore;
        };
        check();
        yield return new WaitWhile(check);

        start.index = 3;
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_gotscore);

        yield return (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).UpdatePlayerAttribute();

        flashScore.StartFlashByUpdate(Score, 0, "F0", o =>
        {
            isScoreing = false;
        });
        // The flash callback or a scoreDouble click clears this and ends the next wait.
        isScoreing = true;
        yield return new WaitWhile(delegate()
        {
            scoreDouble.interactable = !isAutoPlay;
            return isScoreing;
        });
        MagicRecord.Record_OneDataUpdate(ref mOneRecordData, ref mRecordAllData);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_gotscorenow);

        // Setting Score also refreshes the score label.
        Score = 0;

        // Outside a game-card round, the bet saved by Card_BetMax is restored.
        if (!ItemBoxController.Instance.IsUseGameCard)
            resetTempBetCount();
    }

    public void ShowHistory()
    {
        UIManager.instance.GetUI<MagicRecord>().UpdateDataAndShow(mRecordAllData, tableKind);
    }

    private int m_betTemp = -1;
    public int betTemp { get { return m_betTemp; } set { m_betTemp = value; } }

    public void resetTempBetCount()
    {
        // -1 means no saved bet, so repeated calls do nothing.
        if (betTemp < 0)//用已經復原，不處理。
            return;

        slotBet.Bet = betTemp;
        betTemp = -1;

        // The bet buttons unlock only when auto play is not going on, and CheckAutoPlay may stop
        // auto play here.
        if (!CheckAutoPlay())
            bet.interactable = betMax.interactable = true;
    }

    public void Card_BetMax(int cardBetCount)
    {
        betTemp = slotBet.Bet;
        // A saved bet of 0 or less becomes 1, so resetTempBetCount still sees a saved value and
        // restores at least one. The bet buttons then stay locked while the card bet is in force.
        betTemp = betTemp <= 0 ? 1 : betTemp;
        slotBet.Bet = cardBetCount;
        bet.interactable = betMax.interactable = false;
    }
}
