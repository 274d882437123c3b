/*
 * Runs a slot machine scene whose screen is 20 cells, read as five reels of four cells. Awake
 * wires the buttons, a bet controller and a spin framework whose manual and auto stages call back
 * into this class. Each spin runs from Send to StopShow, then WinShow, EndShow and ScoreShow.
 * StopShow turns the server's symbols into per-reel queues and picks which reels get a slower
 * "listen" stop once two coin symbols have landed. The win stages chain animation steps through
 * Series.InvokeSeries and InvokeAction delays, and each step must call its continuation for the
 * next one to start. State written per spin (slotStopSounds, slotStopHaveListenSound,
 * SpinAnimator.OnEnd) is read by listeners added once in Awake. The waitDebit and isScoreing flags
 * decide when broadcast money updates are applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using UI.Main.Registered;
using ObdeZoLib;
using System.Text;

/// <summary>
/// 場景 - 招財進寶
/// </summary>
public class ZcjbScene : MonoBehaviour
{
    /// <summary>
    /// Scene buttons. Awake gives each one's GameObject to m_ButtonSControl, which switches them on
    /// or off by game phase, and adds the click listeners.
    /// </summary>
    public Button ButtonBet;
    public Button ButtonBetMax;
    public Button ButtonHistory;
    public Button ButtonInstruction;
    public Button ButtonSpin;
    public Button ButtonAllStop;
    public Button ButtonScore;
    public Button ButtonAutoPlay;
    public Button ButtonAutoPlayStop;

    /// <summary>
    /// Public, but Awake replaces it with a new instance, so any value set in the inspector is
    /// discarded.
    /// </summary>
    public MachineButtonControl m_ButtonSControl;

    /// <summary>
    /// Index 0 is set by Clear, 1 half a second after a manual stop begins, and 2 while a manual
    /// win waits for the Score button.
    /// </summary>
    public GearsGameObject GearsGameObjectStart;     // 開始/拉霸運作中
    /// <summary>
    /// Index 1 while auto play spins, 0 after auto stop or Clear. The bonus sequence in WinShow
    /// reads index 1 to decide whether to wait for a click.
    /// </summary>
    public GearsGameObject GearsGameObjectAutoPlay;  // 開始/停止

    public Text TextMachineID;
    public Text TextScore;
    public Text TextBet;
    /// <summary>
    /// Shows the remaining auto spin count, or "∞" when playcount holds the int.MaxValue sentinel.
    /// </summary>
    public Text TextAutoPlayCount;

    /// <summary>
    /// This class writes index 0 when a spin starts, 1 and then 3 and 4 when reels stop, and 2 on
    /// all-stop. StopShow configures per-reel Enable and DelayTurn on entries 1, 3 and 4 of its
    /// array.
    /// </summary>
    public SlotMachine SlotMachine;
    public SpinAnimator SpinAnimator;
    /// <summary>
    /// Overlay shown in place of the reels during win display, with one child per screen cell.
    /// SymbolsScore and Bless children are indexed by the same cell number.
    /// </summary>
    public Transform Symbols;
    public Transform SymbolsMask;
    public Transform SymbolsScore;
    public Transform Bless;
    public Transform FreeGame;
    public Transform FreeGameEnd;
    public GearsSprite GearsSpriteSlotMachineTitle;
    public Text TextFreeGameAddTurn;
    public Text TextSlotMachineTitle;
    public Text TextFreeGameEndMoney;

    public FlashScore FlashScore;
    public GearsSprite Background;

    public Transform WaitPlayer;
    public Button ButtonWait;
    public Text TextWait;

    /// <summary>
    /// Timings in seconds, read when the animation series are built, so changes apply from the next
    /// spin.
    /// </summary>
    public float BonusImageDelay = 3f;
    /// <summary>
    /// Number of on/off flash pairs per highlighted cell. PlaySymbols sets the flash rate to
    /// SymbolPlayTime / (SymbolFlashCount * 2), which is 1.4 / 8 = 0.175 with the defaults.
    /// </summary>
    public int SymbolFlashCount = 4;
    public float SymbolPlayTime = 1.4f;
    public float SymbolPlayDelayWay = 0.5f;
    public float SymbolPlayDelayBonus = 0.5f;
    public float FreeGameEndDelay = 0.5f;
    public float FreeGameEndTime = 3.0f;
    public float GodShowBigWinTime = 3f;

    /// <summary>
    /// Symbol ids as they appear in raw screen arrays. Sprite and reel indexes use the id minus
    /// one, so these constants are compared only against unadjusted response values.
    /// </summary>
    private const int symbolGodIndex = 1;
    private const int symbolBlessIndex = 12;
    private const int symbolCoinIndex = 13;
    /// <summary>
    /// Continuation that ScoreShowManual stores, so a manual spin finishes only when the player
    /// presses Score. The Score click passes it along, and Score checks it for null.
    /// </summary>
    private Action GetScoreEnd;

    /// <summary>
    /// Rebuilt in Awake. Its change callback updates TextBet and, outside auto play, moves the
    /// buttons to the ready or first-entry state.
    /// </summary>
    public SlotBetControllerWitchCard betController;
    public SlotGameSpinFramework<SZCJBSpinResponse> spinFramework;
    public Animator God;
    /// <summary>
    /// Holds the spin framework's callback for the request in flight. The network handler reaches
    /// it through ZcjbUI's scene reference instead of a captured local.
    /// </summary>
    public Action<SZCJBSpinResponse> Respone;

    [NonSerialized]
    public AutoPlayData autoPlayData = new AutoPlayData();
    /// <summary>
    /// Per-reel sound for the reel-stop listeners added in Awake. StopShow and StopShowFreeGame
    /// rewrite it before each spin stops, and the listeners read it only when they fire.
    /// </summary>
    private EffectSound[] slotStopSounds = new EffectSound[5];
    /// <summary>
    /// Per-reel flag: when true, the last turn event of that reel plays the expect sound. Rewritten
    /// by StopShow and cleared by StopShowFreeGame.
    /// </summary>
    private bool[] slotStopHaveListenSound = new bool[5];
    /// <summary>
    /// -1 means no bet is saved. Any other value is the bet to restore when card betting ends.
    /// </summary>
    private int tempBetCount = -1;
    /// <summary>
    /// Player attribute update held back by MoneyUpdateByBroadcase until Score applies it with the
    /// payout.
    /// </summary>
    private List<UpdateAttribute> m_dataScoreMoneyUpdate = new List<UpdateAttribute>();
    private bool scoreing = false;


    /// <summary>
    /// When true, Send builds a random response locally and never contacts the server. Set by
    /// SpinOffline.
    /// </summary>
    public bool isOffLine
    {
        get; set;
    }

    /// <summary>
    /// 紀錄非卡片下注時的值，以待離開卡片下注時復原下注值
    /// </summary>
    public int TempBetCount
    {
        // Plain pass-through. resetTempBetCount writes the backing field directly to go back to
        // -1.
        get
        {
            return tempBetCount;
        }

        set
        {
            tempBetCount = value;
        }
    }

    /// <summary>
    /// Clear runs first, so its resetTempBetCount restores any bet saved by Card_MaxBet before the
    /// bet is zeroed.
    /// </summary>
    void OnDisable()
    {
        Clear();
        betController.Bet = 0;
    }

    /// <summary>
    /// Saves the current bet before switching to the card's bet count. resetTempBetCount later
    /// restores it, turning a saved 0 into 1.
    /// </summary>
    public void Card_MaxBet(int cardBetCount)
    {
        TempBetCount = betController.Bet;
        betController.Bet = cardBetCount;
    }

    /// <summary>
    /// Flash components from the Symbols children, used with the same index as Symbols.GetChild(i)
    /// in ShowSymbolsAndHideSlot and PlaySymbols.
    /// </summary>
    Flash[] flashs;

    void Awake()
    {
        // The callback receives the bet count and its money value. TextBet shows the money. A
        // positive bet selects the ready-to-spin button layout and zero selects the first-entry
        // layout, but only outside auto play so auto spins keep their layout.
        betController = new SlotBetControllerWitchCard(20, 100, (bet, money) =>
        {
            TextBet.text = money.ToString();
            if (!spinFramework.isAutoPlay)
            {
                if (bet > 0)
                    m_ButtonSControl.OnGamePrepareFinish();//遊戲點數大於0時下注，SPIN
                else
                    m_ButtonSControl.OnFirstEnterGame();//還沒遊玩時下注，SPIN
            }
        });
        // Each spin stage has a manual and an auto delegate. The two modes share StartCheck and
        // Clear and differ in how they wait, count and score.
        spinFramework = new SlotGameSpinFramework<SZCJBSpinResponse>();
        spinFramework.Send = Send;
        spinFramework.CheckAutoPlay = CheckAutoPlay;//檢查是否可以連動   
        spinFramework.Manual.StartCheck = StartCheck;//檢查本地錢是否夠
        spinFramework.Auto.StartCheck = StartCheck;
        spinFramework.Manual.StartShow = StartShowManual;//開始表現
        spinFramework.Auto.StartShow = StartShowAuto;
        spinFramework.Manual.StopShow = StopShowManual;//停輪表現
        spinFramework.Auto.StopShow = StopShowAuto;
        spinFramework.Manual.WinShow = WinShowManual;
        spinFramework.Auto.WinShow = WinShowAuto;
        spinFramework.Manual.EndShow = EndShowManual;
        spinFramework.Auto.EndShow = EndShowAuto;
        spinFramework.Manual.ScoreShow = ScoreShowManual;
        spinFramework.Auto.ScoreShow = ScoreShowAuto;
        spinFramework.Manual.Clear = Clear;
        spinFramework.Auto.Clear = Clear;

        // Every button GameObject must be assigned before SetInitialization runs.
        m_ButtonSControl = new MachineButtonControl();
        m_ButtonSControl.m_ButtonObj_Start = ButtonSpin.gameObject;
        m_ButtonSControl.m_ButtonObj_AllStop = ButtonAllStop.gameObject;
        m_ButtonSControl.m_ButtonObj_Score = ButtonScore.gameObject;
        m_ButtonSControl.m_ButtonObj_Bet = ButtonBet.gameObject;
        m_ButtonSControl.m_ButtonObj_MaxBet = ButtonBetMax.gameObject;
        m_ButtonSControl.m_ButtonObj_AutoPlay = ButtonAutoPlay.gameObject;
        m_ButtonSControl.m_ButtonObj_AutoPlayStop = ButtonAutoPlayStop.gameObject;
        m_ButtonSControl.m_ButtonObj_Record = ButtonHistory.gameObject;
        m_ButtonSControl.m_ButtonObj_Introduction = ButtonInstruction.gameObject;

        m_ButtonSControl.SetInitialization();

        ButtonBet.onClick.AddListener(delegate
        {
            ++betController.Bet;
        });

        ButtonBetMax.onClick.AddListener(delegate
        {
            betController.Bet = betController.GetBetMax();
        });

        ButtonSpin.onClick.AddListener(delegate
        {
            spinFramework.TryManualStart();
        });

        // GetScoreEnd is whatever ScoreShowManual last stored, or null if no manual win is
        // pending.
        ButtonScore.onClick.AddListener(delegate
        {
            Score(GetScoreEnd);
        });

        ButtonAllStop.onClick.AddListener(AllStopOnClick);

        // Opens the auto play settings with ZcjbUI.AutoPlayStart as the start callback.
        ButtonAutoPlay.onClick.AddListener(delegate
        {
            UIManager.instance.ShowUI<AutoPlayUI>().AutoPlaySetting(
                UIManager.instance.GetUI<ZcjbUI>().AutoPlayStart,
                UIManager.instance.GetUI<ZcjbUI>().bet * 100, false);

        });

        // Resets the auto indicator, restores the score-phase buttons, stops the framework's auto
        // loop, hides the auto message and tells the server that auto spin stopped.
        ButtonAutoPlayStop.onClick.AddListener(delegate
        {
            GearsGameObjectAutoPlay.index = 0;
            m_ButtonSControl.OnShowGetScore();
            spinFramework.AutoStop();
            UIManager.instance.GetUI<MessageLineUI>().AutopPlayMessage(false);

            // click auto stop button, MessageTypeID.C_SLOT_COMMON_STOP_AUTO_SPIN_OPTION_REQUEST
            MessageHandler.instance.send(MessageTypeID.C_SLOT_COMMON_STOP_AUTO_SPIN_OPTION_REQUEST, null);
        });

        ButtonInstruction.onClick.AddListener(delegate
        {
            UIManager.instance.ShowUI<ZcjbIntroduction>();
        });

        ButtonHistory.onClick.AddListener(OpenRecord);

        // Click sounds are added as separate listeners after the action listeners on the same
        // buttons.
        ButtonBet.onClick.AddListener(delegate
        {
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_click);
        });
        ButtonBetMax.onClick.AddListener(delegate
        {
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_click);
        });
        ButtonAutoPlay.onClick.AddListener(delegate
        {
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_click);
        });
        ButtonAutoPlayStop.onClick.AddListener(delegate
        {
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_click);
        });
        ButtonInstruction.onClick.AddListener(delegate
        {
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_click);
        });
        ButtonHistory.onClick.AddListener(delegate
        {
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_click);
        });

        // For stop entries 1, 2 and 4, hooks the second-to-last turn event of each reel to play
        // slotStopSounds for that reel. The index copy gives each listener its own reel number
        // instead of the shared loop variable.
        Action<int> listenStopSound = (spinType) =>
        {
            var spin = SpinAnimator.array[spinType];
            for (int i = 0; i < spin.TurnGroupsEvent.Length; ++i)
            {
                var index = i;
                TurnEvent[] turnEvents = spin.TurnGroupsEvent[i].TurnsEvent;
                TurnEvent turnEvent = turnEvents[turnEvents.Length - 2];
                turnEvent.OnEnd.AddListener(delegate
                {
                    AudioManager.instance.EffectSound_Play(slotStopSounds[index]);
                });
            }
        };

        // Run once in Awake. Running them again would add duplicate listeners and play each sound
        // more than once.
        listenStopSound(1);
        listenStopSound(2);
        listenStopSound(4);

        // Hooks the last turn event of each reel in entries 1 and 4 to play the expect sound when
        // slotStopHaveListenSound is set for that reel.
        Action<int> listenExceptSound = (spinType) =>
        {
            var spin = SpinAnimator.array[spinType];
            for (int i = 0; i < spin.TurnGroupsEvent.Length; ++i)
            {
                var index = i;
                TurnEvent[] turnEvents = spin.TurnGroupsEvent[i].TurnsEvent;
                TurnEvent turnEvent = turnEvents[turnEvents.Length - 1];
                turnEvent.OnEnd.AddListener(delegate
                {
                    if (slotStopHaveListenSound[index])
                        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Dragon_Expect);
                });
            }
        };

        listenExceptSound(1);
        listenExceptSound(4);

        // GetComponentsInChildren skips inactive objects by default, so the overlay is switched on
        // just long enough to collect its Flash components.
        Symbols.gameObject.SetActive(true);
        flashs = Symbols.GetComponentsInChildren<Flash>();
        Symbols.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cancels coroutines on this component, forces SpinAnimator to entry 2 and moves the buttons
    /// to the score phase.
    /// </summary>
    void AllStopOnClick()
    {
        StopAllCoroutines();
        SpinAnimator.index = 2;
        m_ButtonSControl.OnShowGetScore();        
    }

    public void SpinOffline()
    {
        isOffLine = true;
    }

    /// <summary>
    /// Returns false and starts the no-money flow when coins are below the bet's money value. Any
    /// exception counts as a pass, so the spin goes ahead.
    /// </summary>
    bool StartCheck()
    {
        try
        {
            if (User.instance.userData.CurrentGainRateCoins < betController.BetMoney)
            {
                MainStageUI main = UIManager.instance.GetUI<MainStageUI>();
                main.IfNoMoney_Call_RegisterUI(null);
                return false;
            }

            return true;
        }
        catch
        {
            return true;
        }
    }

    void StartShowManual()
    {
        StartShow();
    }

    /// <summary>
    /// The stop stage starts right away, while the AllStop button state is delayed half a second,
    /// as the Chinese comment explains.
    /// </summary>
    void StopShowManual(SZCJBSpinResponse response, Action onEnd)
    {
        StopShow(response, onEnd);

        // 等待動畫生成Queue(0.5f)，避免當轉輪秒停時，會有參數不正確的情形
        InvokeAction.InvokeCoroutine(this, () => 
        {
            GearsGameObjectStart.index = 1;
            m_ButtonSControl.OnGameStart_AllStop();
        }, 0.5f);
    }

    void WinShowManual(SZCJBSpinResponse response, Action onEnd)
    {
        WinShow(response, onEnd);
    }

    /// <summary>
    /// With ways, starts a display that loops over the win groups and reschedules itself every
    /// SymbolPlayTime + SymbolPlayDelayWay, 1.9 s with the defaults. OnEnd is called at once, so
    /// the loop keeps running until coroutines are stopped, for example by Clear.
    /// </summary>
    void EndShowManual(SZCJBSpinResponse response, Action OnEnd)
    {
        bool haveWay = (response.getWay() != null && response.getWay().way.Count > 0);

        Func<float, Action<Action>> delay = (time) =>
        {
            return (onEnd) =>
            {
                InvokeAction.InvokeCoroutine(this, onEnd, time);
            };
        };

        // Groups come from MakeShowWayData, one per symbol id, with money and symbol lists in the
        // same order.
        Action<Action> d = new Action<Action>((onEnd) =>
        {
            List<int> listMoney;
            List<int> listSymbol;
            List<List<int>> listSlot = MakeShowWayData(response.getWay().way.ToArray(), out listMoney, out listSymbol);
            int indexWay = 0;
            Action playWay = null;
            playWay = () =>
            {
                // God groups get their own win sound. Other groups use the EffectSound value 70017
                // plus the group's position.
                if (listSymbol[indexWay] == symbolGodIndex)
                {
                    AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_sawin);
                }
                else
                {
                    AudioManager.instance.EffectSound_Play((EffectSound)(70017 + indexWay));
                }
                ShowSymbolsAndHideSlot(true);
                PlaySymbols(listSlot[indexWay], response.getScreensymbol());
                // The group's total money is written over the first cell of that group.
                SymbolsScore.GetChild(listSlot[indexWay][0]).GetComponent<Text>().text = listMoney[indexWay].ToString();
                // Wraps to 0 after the last group. With three groups the order is 0, 1, 2, 0, 1,
                // and so on.
                indexWay = (indexWay + 1 >= listSlot.Count) ? 0 : indexWay + 1;
                InvokeAction.InvokeCoroutine(this, playWay, SymbolPlayTime + SymbolPlayDelayWay);
            };
            playWay();
            onEnd();
        });

        if (haveWay)
        {
            d(delegate { });
        }

        OnEnd();
    }


    /// <summary>
    /// A score of "0" moves straight on. Otherwise the score is shown and OnEnd is kept in
    /// GetScoreEnd, so the manual stage waits for the Score button. getScore must hold an integer
    /// string for int.Parse.
    /// </summary>
    void ScoreShowManual(SZCJBSpinResponse response, Action OnEnd)
    {
        bool haveScore = int.Parse(response.getScore()) > 0; 

        if (!haveScore)
        {
            OnEnd();
            return;
        }
        GearsGameObjectStart.index = 2;
        m_ButtonSControl.OnGameStart_Score();
        TextScore.text = response.getScore();
        GetScoreEnd = OnEnd;
    }

    /// <summary>
    /// int.MaxValue means endless play and is never decremented. Otherwise the count drops before
    /// it is shown, so a playcount of 10 displays 9.
    /// </summary>
    void StartShowAuto()
    {
        if (autoPlayData.playcount == int.MaxValue)
        {
            TextAutoPlayCount.text = "∞";
        }
        else
        {
            TextAutoPlayCount.text = (--autoPlayData.playcount).ToString();
        }
        GearsGameObjectAutoPlay.index = 1;
        StartShow();
    }

    /// <summary>
    /// One second after stopping begins, auto all-stop cancels coroutines and jumps SpinAnimator to
    /// entry 2, as the AllStop button does.
    /// </summary>
    void StopShowAuto(SZCJBSpinResponse response, Action onEnd)
    {
        StopShow(response, onEnd);
        InvokeAction.InvokeCoroutine(this, () =>
        {
            if (autoPlayData.isAutoAllStop == true)
            {
                StopAllCoroutines();
                SpinAnimator.index = 2;
            }
        }, 1f);
    }

    void WinShowAuto(SZCJBSpinResponse response, Action onEnd)
    {
        WinShow(response, onEnd);
    }

    /// <summary>
    /// Unlike the manual version, each win group plays once. With two groups the order is: show
    /// group 0, wait 1.9 s, show group 1, wait 1.9 s, stop coroutines and hide the overlay, then
    /// OnEnd.
    /// </summary>
    void EndShowAuto(SZCJBSpinResponse response, Action OnEnd)
    {

        bool haveWay = (response.getWay() != null && response.getWay().way.Count > 0);
 
        Func<float, Action<Action>> delay = (time) =>
        {
            return (onEnd) =>
            {
                InvokeAction.InvokeCoroutine(this, onEnd, time);
            };
        };
        List<int> listMoney = new List<int>();
        List<List<int>> listSlot = new List<List<int>>();
        List<int> listSymbol = new List<int>();
        #region way
        Action<Action> d = new Action<Action>((onEnd) =>
        {
            Action<List<int>, int> showWay = (slots, money) =>
            {
                ShowSymbolsAndHideSlot(true);
                PlaySymbols(slots, response.getScreensymbol());
                SymbolsScore.GetChild(slots[0]).GetComponent<Text>().text = money.ToString();
            };
            List<Action<Action>> way = new List<Action<Action>>();
            // Overwrites the empty lists declared above with the grouped data.
            listSlot = MakeShowWayData(response.getWay().way.ToArray(), out listMoney, out listSymbol);
            for (int i = 0; i < listSlot.Count; i++)
            {
                var temp = i;
                way.Add((e) =>
                {
                    showWay(listSlot[temp], listMoney[temp]);
                    if (listSymbol[temp] == symbolGodIndex)
                    {
                        AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_sawin);
                    }
                    else
                    {
                        AudioManager.instance.EffectSound_Play((EffectSound)(70017 + temp));
                    }
                    e();
                });
                way.Add(delay(SymbolPlayTime + SymbolPlayDelayWay));
            }
            way.Add((e) => { onEnd(); });
            Series.InvokeSeries(way.ToArray());
        });
        #endregion
        // Stops coroutines before hiding, so no delayed display step can show the overlay again.
        Action<Action> hideSymbols = new Action<Action>((onEnd) =>
          {
              StopAllCoroutines();
              ShowSymbolsAndHideSlot(false);
              onEnd();
          });

        if (haveWay)
        {
            List<Action<Action>> seriesArray = new List<Action<Action>>();
            seriesArray.Add(d);
            seriesArray.Add(hideSymbols);            
            seriesArray.Add((onEnd) => OnEnd());
            Series.InvokeSeries(seriesArray.ToArray());
        }
        else
        {
            OnEnd();
        }
    }

    /// <summary>
    /// Auto play skips the button wait and pays out through Score with OnEnd as its continuation.
    /// </summary>
    void ScoreShowAuto(SZCJBSpinResponse response, Action OnEnd)
    {
        bool haveScore = int.Parse(response.getScore())> 0;

        if (!haveScore)
        {
            OnEnd();
            return;
        }
        TextScore.text = response.getScore();

        Score(OnEnd);
    }

    /// <summary>
    /// A saved 0 is restored as 1, a saved 5 as 5. The field then goes back to -1, so a second call
    /// does nothing.
    /// </summary>
    public void resetTempBetCount()
    {
        if (TempBetCount != -1)
        {
            betController.Bet = (TempBetCount == 0) ? 1 : TempBetCount;
            tempBetCount = -1;
        }
    }
   
    // 可以視為"畫面重置"/"重新初始化"，listener在OnDisable
    void Clear()
    {
        // Updates the stored history record before the display is reset.
        ZcjbUI ui = UIManager.instance.GetUI<ZcjbUI>();
        MagicRecord.Record_OneDataUpdate<SZCJBHistoryDataResponse, ZCJBDayHistory>(ref ui.mOneRecordData, ref ui.mRecordAllData);

        // Cancels any delayed steps still pending, including the looping manual win display.
        StopAllCoroutines();
        TextScore.text = "0";        
        resetTempBetCount();
        ShowSymbolsAndHideSlot(false);
        GearsGameObjectStart.index = 0;
        GearsGameObjectAutoPlay.index = 0;
        // Buttons are reset only outside auto play, so they stay in the auto layout between auto
        // spins.
        if (!spinFramework.isAutoPlay)
        {            
            m_ButtonSControl.OnGamePrepareFinish();//遊戲結束
        }
    }

    /// <summary>
    /// Outside auto play all buttons are disabled while the reels turn. Index 0 is the spinning
    /// entry.
    /// </summary>
    void StartShow()
    {
        if (!spinFramework.isAutoPlay)
        {
            m_ButtonSControl.OnGameStart();//遊戲中，停用全部按鈕
        }
        AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_start);
        SpinAnimator.index = 0;
    }

    void StopShow(SZCJBSpinResponse response = null, Action onEnd = null)
    {
        // Records the response in the history data before any error check.
        MagicRecord.SetOneData<SZCJBSpinResponse, SZCJBHistoryDataResponse>(response, ref UIManager.instance.GetUI<ZcjbUI>().mOneRecordData);

        // On a null response or a failed error code, nothing is set up for stopping.
        if (response == null || !MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            return;
        }

        // Delay values handed out in order to the listen reels of entry 4.
        // MakeResultQueueAndListenIndex never sets listenIndex below 1, so at most four reels, 1
        // to 4, take from this queue of four.
        Queue<int> queueListenDelay = new Queue<int>(new int[] { 40, 91, 142, 180 });
        Queue<EffectSound> listSound = new Queue<EffectSound>(new EffectSound[]
        {
                EffectSound.Play_event_Dragon_BonusIcon01,
                EffectSound.Play_event_Dragon_BonusIcon02,
                EffectSound.Play_event_Dragon_BonusIcon03,
                EffectSound.Play_event_Dragon_BonusIcon04,
                EffectSound.Play_event_Dragon_BonusIcon05
        });
        int coinAmount = 0;
        // Each reel gets the plain stop sound unless one of its coins leaves a possible total of
        // three: coins so far plus the reels still to come. A coin on reel 0 gives 4 + 1 = 5 and
        // upgrades it. On reel 4 only a third coin does, with 0 + 3.
        for (int i = 0; i < 5; ++i)
        {
            slotStopSounds[i] = EffectSound.Play_event_stop;
            for (int j = (i * 4); j < (i * 4) + 4; ++j)
            {
                if (response.getScreensymbol()[j] == symbolCoinIndex)
                {
                    coinAmount++;
                    if ((5 - i) - 1 + coinAmount >= 3)
                    {
                        // Each upgraded reel takes the next bonus sound, so the sounds rise from
                        // 01 upward. With five reels and one dequeue per reel, the five-item queue
                        // is never empty.
                        slotStopSounds[i] = listSound.Dequeue();
                        break;
                    }
                }
            }
        }


        int[] result = response.getScreensymbol().ToArray();
        int listenIndex;
        // Turns the 20 symbols into five per-reel queues and finds the first reel to stop slowly.
        SpinAnimator.result = MakeResultQueueAndListenIndex(result, out listenIndex);
								   
        DebugLog.Instance.AddLog(string.Join(",", response.getScreensymbol().Select(s => s.ToString()).ToArray()));
        DebugLog.Instance.AddLog(listenIndex.ToString());

        // Reels before listenIndex stop in entry 1, and the rest in entries 3 and 4. When
        // listenIndex is int.MaxValue, every reel is in entry 1.
        for (int i = 0; i < SlotMachine.Slots.Length; i++)
        {
            SpinAnimator.array[1].Enable[i] = (i < listenIndex);
            SpinAnimator.array[3].Enable[i] = (i >= listenIndex);
            SpinAnimator.array[4].Enable[i] = (i >= listenIndex);
        }

        // Runs one second after stopping begins. When a listen reel exists, each reel from
        // listenIndex on takes entry 1's delay at listenIndex for entry 3, and the next queued
        // delay for entry 4, before those entries are started.
        Action dispatchFirst = () =>
        {
            SpinAnimator.index = 1;
            if (listenIndex < 5)
            {
                var firstTurnDelay = SpinAnimator.array[4].DelayTurn[listenIndex - 1];
                for (int i = listenIndex; i < SlotMachine.Slots.Length; ++i)
                {
                    SpinAnimator.array[3].DelayTurn[i] = SpinAnimator.array[1].DelayTurn[listenIndex];
                    SpinAnimator.array[4].DelayTurn[i] = queueListenDelay.Dequeue();
                }
                SpinAnimator.index = 3;
                SpinAnimator.index = 4;
            }
        };
        Queue<float> firstListenDelay = new Queue<float>();
        firstListenDelay.Enqueue(0.4f);
        firstListenDelay.Enqueue(0.3f);
        firstListenDelay.Enqueue(0.2f);

        // The reel that brought the second coin (listenIndex - 1) through reel 3 gets the expect
        // sound, and reel 4 never does. With listenIndex 2, reels 1, 2 and 3 are set.
        if (listenIndex < int.MaxValue)
        {
            for (int i = 0; i < 5; ++i)
            {
                slotStopHaveListenSound[i] = i >= listenIndex - 1;
            }
            slotStopHaveListenSound[4] = false;
        }
        else
        {
            for (int i = 0; i < 5; ++i)
            {
                slotStopHaveListenSound[i] = false;
            }
        }

        float firstDelay = 1f;
        InvokeAction.InvokeCoroutine(this, dispatchFirst, firstDelay);
        // Listeners pile up on SpinAnimator.OnEnd. WinShow and WinShowFreeGame remove them all
        // first, so each spin's stop has a single continuation.
        SpinAnimator.OnEnd.AddListener(delegate
        {
            onEnd();
        });
    }

    /// <summary>
    /// Same stop sounds as StopShow, but the threshold is two coins and every reel stops in entry 1
    /// with no listen phase. The stop end chains into WinShowFreeGame for this free game.
    /// </summary>
    void StopShowFreeGame(ZCJBBounsData bonusData = null, Action onEnd = null)
    {
        for (int i = 0; i < 5; ++i)
        {
            slotStopHaveListenSound[i] = false;
        }

        Queue<EffectSound> listSound = new Queue<EffectSound>(new EffectSound[]
        {
                EffectSound.Play_event_Dragon_BonusIcon01,
                EffectSound.Play_event_Dragon_BonusIcon02,
                EffectSound.Play_event_Dragon_BonusIcon03,
                EffectSound.Play_event_Dragon_BonusIcon04,
                EffectSound.Play_event_Dragon_BonusIcon05
        });
        int coinAmount = 0;
        for (int i = 0; i < 5; ++i)
        {
            slotStopSounds[i] = EffectSound.Play_event_stop;
            for (int j = (i * 4); j < (i * 4) + 4; ++j)
            {
                if (bonusData.screen[j] == symbolCoinIndex)
                {
                    coinAmount++;
                    // With a threshold of two, a coin on reel 3 upgrades when one coin is already
                    // counted, since 1 + 1 = 2.
                    if ((5 - i) - 1 + coinAmount >= 2)
                    {
                        slotStopSounds[i] = listSound.Dequeue();
                        break;
                    }
                }
            }
        }

        int[] result = bonusData.screen.ToArray();
        int listenIndex;
        SpinAnimator.result = MakeResultQueueAndListenIndex(result, out listenIndex);

        for (int i = 0; i < SlotMachine.Slots.Length; i++)
        {
            SpinAnimator.array[1].Enable[i] = true;
            SpinAnimator.array[3].Enable[i] = false;
            SpinAnimator.array[4].Enable[i] = false;
        }


        Action startSpin1 = () =>
        {
            SpinAnimator.index = 1;
        };
        float firstDelay = 1f;

        InvokeAction.InvokeCoroutine(this, startSpin1, firstDelay);
        SpinAnimator.OnEnd.AddListener(delegate
        {
            WinShowFreeGame(bonusData, onEnd);
        });
    }

    /// <summary>
    /// Builds the base-game win sequence: way highlight and way score, then the bonus, then big
    /// win, then a 0.5 s pause, the final score and OnEnd. Each part is added only when its flag is
    /// set.
    /// </summary>
    void WinShow(SZCJBSpinResponse response, Action OnEnd)
    {
        SpinAnimator.OnEnd.RemoveAllListeners();
        // getScore is parsed as a float for the big win check and as an int for haveScore, so it
        // must be an integer string.
        int score = (int)float.Parse(response.getScore());        
        bool haveWay = (response.getWay() != null && response.getWay().way.Count > 0);
        bool haveBigWin = JPWinUI.HaveBigWin(score, betController.BetMoney);
        bool haveBouns = response.getBouns() != null;
        bool haveScore = int.Parse(response.getScore()) > 0;
        bool pureWay = haveScore && !haveBouns && !haveBigWin;

        if (!spinFramework.isAutoPlay)
        {
            m_ButtonSControl.OnShowGetScore();
        }

        // The title shows the response's unfull count until a bonus replaces it with the free spin
        // count.
        TextSlotMachineTitle.text = response.getUnfullCount().ToString();

        Func<float, Action<Action>> delay = (time) =>
        {
            return (onEnd) =>
            {
                InvokeAction.InvokeCoroutine(this, onEnd, time);
            };
        };

        // Sets TextScore to the response total, replacing the sums added by the way and free game
        // steps.
        Action<Action> addWinScore = (onEnd) =>
        {
            TextScore.text = response.getScore();
            onEnd();
        };

        Action<Action> showScore = (onEnd) =>
        {
            AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_win);
            List<int> screenidx = new List<int>();
            // Collects every cell of every way so FocusSymbols can undim them all at once.
            foreach (var way in response.getWay().way)
            {
                screenidx.AddRange(way.screenidx);
            }

            FocusSymbols(screenidx, response.getScreensymbol());
            onEnd();
        };

        // Adds the way total to the shown score, so "0" with a way total of 50 becomes "50", then
        // hides the overlay.
        Action<Action> addWayScore = (onEnd) =>
        {
            TextScore.text = (int.Parse(TextScore.text) + response.getWay().totalscore).ToString();
            ShowSymbolsAndHideSlot(false);
            onEnd();
        };

        Action<Action> showBouns = (onEnd) =>
        {
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_bonus);
            List<Action<Action>> bounsSeries = new List<Action<Action>>();

            // Flashes the bonus trigger cells over the reels, then the series waits 1.4 s plus
            // SymbolPlayDelayBonus before hiding them.
            Action<Action> showBounsFirstSymbol = (end) =>
            {
                ShowSymbolsAndHideSlot(true);
                PlaySymbols(response.getBouns().screenidx, response.getScreensymbol());
                end();
            };
            Action<Action> hideBounsFirstSymbol = (end) =>
            {
                ShowSymbolsAndHideSlot(false);
                end();
            };
            Action<Action> changeBounsBGM = (end) =>
            {
                AudioManager.instance.BGM_Change(BGM.BGM_Rich_Main, 1.0f);

                // After the free games, puts the base screen back on the reels: the 20 symbols go
                // four per reel in response order, each minus one for the sprite index.
                int[][] r =
                {
                    new int[4], new int[4], new int[4], new int[4], new int[4]
                };
                Queue<int> show = new Queue<int>(response.getScreensymbol().ToArray());
                foreach (int[] rr in r)
                {
                    for (int i = 0; i < rr.Length; i++)
                    {
                        rr[i] = show.Dequeue() - 1;
                    }
                }

                SlotMachine.SetSymbol(r);

                MessageHandler.instance.send(MessageTypeID.C_SLOT_MARQUEEPOST, new SlotBasicGameMessageRequest());

                end();
            };
            Action<Action> showBonusImage = (end) =>
            {
                AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_bonusword);
                God.SetTrigger("Bonus");
                FreeGame.gameObject.SetActive(true);
                end();
            };
            Action<Action> hideBonusImage = (end) =>
            {
                FreeGame.gameObject.SetActive(false);
                AudioManager.instance.BGM_Change(BGM.BGM_Rich_Bonus, 1.0f);
                end();
            };
            // One-shot wait: the text depends on the platform. The click hides the panel,
            // continues the series and removes the listener so a later wait starts clean.
            Action<Action> waitPlayerClick = (end) => {
                WaitPlayer.gameObject.SetActive(true);
                if (Application.platform != RuntimePlatform.WindowsPlayer)
                    TextWait.text = StringTable_AMFConfig.instance.GetString(1901060);
                else
                    TextWait.text = StringTable_AMFConfig.instance.GetString(1906301);
                UnityEngine.Events.UnityAction action = null;
                action = delegate
                {
                    WaitPlayer.gameObject.SetActive(false);
                    end();
                    ButtonWait.onClick.RemoveAllListeners();
                };
                ButtonWait.onClick.AddListener(action);
            };

            // 連轉中且設定免費遊戲停止時，等待玩家點擊進入免費遊戲
            if (GearsGameObjectAutoPlay.index == 1 && autoPlayData.isBonousOrFreestop == true) {
                bounsSeries.Add(waitPlayerClick);
            }


            bounsSeries.Add(showBounsFirstSymbol);
            bounsSeries.Add(delay(1.4f));
            bounsSeries.Add(delay(SymbolPlayDelayBonus));
            bounsSeries.Add(hideBounsFirstSymbol);
            bounsSeries.Add((end) =>
            {
                TextFreeGameAddTurn.text = response.getBouns().defreespinCount.ToString();
                showBonusImage(end);
            });
            bounsSeries.Add(delay(BonusImageDelay));
            bounsSeries.Add(hideBonusImage);
            bounsSeries.Add((end) =>
            {
                Background.index = 1;
                end();
            });
            bounsSeries.Add((end) =>
            {
                GearsSpriteSlotMachineTitle.index = 1;
                end();
            });
            bounsSeries.Add((end) =>
            {
                TextSlotMachineTitle.text = response.getBouns().defreespinCount.ToString();
                end();
            });
            bounsSeries.Add(delay(0.5f));

            // Each free game is copied into bonusDataTemp so every closure keeps its own game
            // rather than the loop variable.
            foreach (var bonusData in response.getBouns().freegame)
            {
                var bonusDataTemp = bonusData;
                Action<Action> bounsSpinEnd = (end) =>
                {
                    // The title counts down one per free spin. With defreespinCount 2 and a
                    // retrigger of 1 on the second game, it reads 2, 1, 0, then 1, then 0.
                    TextSlotMachineTitle.text = (int.Parse(TextSlotMachineTitle.text) - 1).ToString();
                    SpinAnimator.index = 0;
                    AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_start);
                    // StopShowFreeGame calls end through WinShowFreeGame once the reels stop and
                    // its win display ends, so the next step waits for the whole free spin.
                    StopShowFreeGame(bonusDataTemp, end);
                };
                bounsSeries.Add(bounsSpinEnd);
                bounsSeries.Add(delay(0.5f));
                if (bonusDataTemp.retrigglecount > 0)
                {
                    bounsSeries.Add((end) =>
                    {
                        TextFreeGameAddTurn.text = bonusDataTemp.retrigglecount.ToString();
                        showBonusImage(end);
                    });
                    bounsSeries.Add(delay(BonusImageDelay));
                    bounsSeries.Add(hideBonusImage);
                    bounsSeries.Add((end) =>
                    {
                        // A retrigger adds its count to the remaining spins shown in the title.
                        TextSlotMachineTitle.text = (int.Parse(TextSlotMachineTitle.text) + bonusDataTemp.retrigglecount).ToString();
                        end();
                    });
                    bounsSeries.Add(delay(0.2f));
                }
            }

            bounsSeries.Add((end) =>
            {
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_clearing_word);
                end();
            });
            bounsSeries.Add(delay(FreeGameEndDelay));
            bounsSeries.Add((end) =>
            {
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_clearing_end);
                end();
            });
            bounsSeries.Add((end) =>
            {
                TextFreeGameEndMoney.text = response.getBouns().totalscore.ToString();
                end();
            });
            bounsSeries.Add((end) =>
            {
                FreeGameEnd.gameObject.SetActive(true);
                end();
            });
			bounsSeries.Add(delay(FreeGameEndTime));
			bounsSeries.Add((end) =>
			{
				FreeGameEnd.gameObject.SetActive(false);
				end();
			});
			bounsSeries.Add((end) =>
			{
				Background.index = 0;
				end();
			});
			bounsSeries.Add((end) =>
			{
				GearsSpriteSlotMachineTitle.index = 0;
				end();
			});
			bounsSeries.Add(changeBounsBGM);
			bounsSeries.Add((end) =>
            {
                onEnd();
            });
            Series.InvokeSeries(bounsSeries.ToArray());
        };

        // Starts the god animation, then shows the big win after GodShowBigWinTime. JPWinUI calls
        // onEnd when it finishes, and exceptions from the trigger or scheduling are swallowed.
        Action<Action> showBigWin = (onEnd) =>
        {
            try
			{
				God.SetTrigger("BigWin");
				InvokeAction.InvokeCoroutine(this, () =>
				{
					AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Bigwin);
					JPWinUI.ShowWin(score, betController.BetMoney, () =>
					{
						onEnd();
					});
				}, GodShowBigWinTime);
            }
            catch
            {

            }
        };

        // With way, bonus and big win all present, the order is: highlight, 1 s, way score, 0.5 s,
        // bonus sequence, big win, 0.5 s, final score, OnEnd.
        List<Action<Action>> seriesArray = new List<Action<Action>>();
        if (haveWay)
        {
            seriesArray.Add(showScore);
            seriesArray.Add(delay(1.0f));
            seriesArray.Add(addWayScore);
            seriesArray.Add(delay(0.5f));
        }
        if (haveBouns)
        {
            seriesArray.Add(showBouns);
        }
        if (haveBigWin)
        {
            seriesArray.Add(showBigWin);
        }
        seriesArray.Add(delay(0.5f));
        seriesArray.Add(addWinScore);
        seriesArray.Add((onEnd) =>
        {
            OnEnd();
        });
        Series.InvokeSeries(seriesArray.ToArray());
    }

    /// <summary>
    /// Runs one free spin's win display. Without ways it goes straight to onEnd, so wild
    /// multipliers alone show nothing and add no score.
    /// </summary>
    void WinShowFreeGame(ZCJBBounsData bonusData, Action onEnd)
    {
        SpinAnimator.OnEnd.RemoveAllListeners();
        bool haveWay = (bonusData.way != null && bonusData.way.Count > 0);
        bool haveWildmul = bonusData.wildmul != null;
        bool haveWayOrHaveWildmul = haveWay || haveWildmul;

        Func<float, Action<Action>> delay = (time) =>
        {
            return (end) =>
            {
                InvokeAction.InvokeCoroutine(this, end, time);
            };
        };

        // Undims every way cell and every wild cell together before the separate displays.
        Action<Action> showScore = (end) =>
        {
            if (haveWay || haveWildmul)
            {
                AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_win);
            }

            List<int> screenidx = new List<int>();
            if (haveWay)
            {
                foreach (var way in bonusData.way)
                {
                    screenidx.AddRange(way.screenidx);
                }
            }
            if (haveWildmul)
            {
                foreach (var wild in bonusData.wildmul)
                {
                    screenidx.Add(wild.screenidx);
                }
            }

            FocusSymbols(screenidx, bonusData.screen);
            end();
        };

        Action<Action> hideSymbols = (end) =>
        {
            ShowSymbolsAndHideSlot(false);
            end();
        };

        // Plays each wild first with its multiplier sprite, then adds the game's score to
        // TextScore, then plays each way group. The way cells skip wilds already drawn.
        Action<Action> showWays = (end) =>
        {
            ShowSymbolsAndHideSlot(true);
            List<int> wildTempList = new List<int>();

            Action<ZCJBBounsWildMulData> showWildmul = (wild) =>
            {
                // Passing wildTempList skips the full overlay reset inside PlaySymbols, so the
                // wilds drawn earlier stay visible.
                PlaySymbols(new List<int>() { wild.screenidx }, bonusData.screen, wild.mul, wildTempList);
                wildTempList.Add(wild.screenidx);
            };
            Action<List<int>, int> showWay = (slots, money) =>
            {
                // Removes wild cells from the group, so their multiplier animation is not redrawn
                // as a plain way cell.
                slots = slots.Where(s => !wildTempList.Contains(s)).ToList();
                PlaySymbols(slots, bonusData.screen, -1, wildTempList);
                slots.AddRange(wildTempList);
                // The multiplied money stays local and is not displayed. A free game may come
                // without a wild list.
                if (haveWildmul)
                {
                    foreach (var wild in bonusData.wildmul)
                    {
                        money *= wild.mul;
                    }
                }
            };
            List<Action<Action>> list = new List<Action<Action>>();

            if (haveWildmul)
            {
                foreach (var wildmulData in bonusData.wildmul)
                {
                    var wildTemp = wildmulData;
                    list.Add((e) =>
                    {
                        AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_bonus_wild);
                        showWildmul(wildTemp);
                        e();
                    });
                    list.Add(delay(SymbolPlayTime + SymbolPlayDelayWay));
                }
            }
            list.Add((e) =>
            {
                TextScore.text = (int.Parse(TextScore.text) + bonusData.score).ToString();
                e();
            });
            if (haveWay)
            {
                List<int> listMoney = new List<int>();
                List<int> listSymbol = new List<int>();
                List<List<int>> listSlots = MakeShowWayData(bonusData.way.ToArray(), out listMoney, out listSymbol);
                for (int i = 0; i < listSlots.Count; ++i)
                {
                    int temp = i;
                    list.Add((e) =>
                    {
                        // Compares against 1, the value of symbolGodIndex, to pick the god win
                        // sound.
                        if (listSymbol[temp] == 1)
                        {
                            AudioManager.instance.EffectSound_Play(EffectSound.play_event_rich_sawin);
                        }
                        else
                        {
                            AudioManager.instance.EffectSound_Play((EffectSound)(70017 + temp));
                        }
                        showWay(listSlots[temp], listMoney[temp]);
                        e();
                    });
                    list.Add(delay(SymbolPlayTime + SymbolPlayDelayWay));
                }
            }
            list.Add((e) =>
            {
                end();
            });

            Series.InvokeSeries(list.ToArray());
        };

        // Stops coroutines before hiding, so no pending display step brings the overlay back.
        Action<Action> hideSymbols2 = (end) =>
        {
            StopAllCoroutines();
            ShowSymbolsAndHideSlot(false);
            end();
        };

        List<Action<Action>> seriesArray = new List<Action<Action>>();
        if (haveWay)
        {
            seriesArray.Add(showScore);
            seriesArray.Add(delay(1.0f));
            seriesArray.Add(hideSymbols);
            seriesArray.Add(delay(0.5f));
            seriesArray.Add(showWays);
            seriesArray.Add(hideSymbols2);
            seriesArray.Add(delay(0.5f));
        }
        seriesArray.Add((end) =>
        {
            onEnd();
        });
        Series.InvokeSeries(seriesArray.ToArray());
    }

    void Send(Action<SZCJBSpinResponse> respone)
    {

        // The offline path builds a response and calls respone at once, with no server, debit or
        // waitDebit change.
        if (isOffLine)
        {
            SZCJBSpinResponse requestOffLine = new SZCJBSpinResponse();
            requestOffLine.setScreensymbol(new List<int>(new int[20]));
            Func<int> randomer = () =>
            {
                // Range with int bounds excludes the maximum, so the values are 1 to 10.
                return UnityEngine.Random.Range(1, 11);
            };
            for (int i = 0; i < requestOffLine.getScreensymbol().Count; ++i)
            {
                requestOffLine.getScreensymbol()[i] = randomer();
            }
            // Replaces the random screen just filled with a fixed 20-symbol screen.
            requestOffLine.setScreensymbol(new List<int>(new int[] { 1, 6, 7, 3, 4, 7, 7, 4, 7, 7, 5, 5, 4, 9, 9, 3, 5, 5, 5, 10 }));
            Func<bool> rng = () =>
            {
                return UnityEngine.Random.Range(0, 2) == 0;
            };
            // Each coin flip is 50/50, so about three spins in four get a non-zero score.
            bool haveWay = rng();
            bool haveBouns = rng();

            if (haveWay || haveBouns)
            {
                if (rng())
                {
                    requestOffLine.setScore("100");
                }
                else
                {
                    requestOffLine.setScore("10000000");
                }
            }
            else
            {
                requestOffLine.setScore("0");
            }
            if (haveWay)
            {
                requestOffLine.setWay(new ZCJBWayResult());
                requestOffLine.getWay().way = new List<ZCJBBingoWay>();
                requestOffLine.getWay().way.Add(new ZCJBBingoWay()
                {
                    screenidx = new List<int>(new int[]
                    {
                        1, 3, 5
                    })
                });
                requestOffLine.getWay().way.Add(new ZCJBBingoWay()
                {
                    screenidx = new List<int>(new int[]
                    {
                        8, 10, symbolBlessIndex
                    })
                });
            }
            if (haveBouns)
            {
                requestOffLine.setBouns(new ZCJBBounsResult());
                requestOffLine.getBouns().screenidx = new List<int>(new int[] { 17, 18, 19 });
                requestOffLine.getBouns().defreespinCount = 2;
                // Three free games. The second one retriggers once and has one wild at cell 19,
                // with a multiplier of 1 or 2 from Range(1, 3).
                requestOffLine.getBouns().freegame = new List<ZCJBBounsData>(new ZCJBBounsData[3]);
                requestOffLine.getBouns().freegame[0] = new ZCJBBounsData();
                requestOffLine.getBouns().freegame[0].way = new List<ZCJBBingoWay>();
                requestOffLine.getBouns().freegame[0].way.Add(new ZCJBBingoWay()
                {
                    screenidx = new List<int>(new int[]
                    {
                        1, 3, 5
                    })
                });
                requestOffLine.getBouns().freegame[0].way.Add(new ZCJBBingoWay()
                {
                    screenidx = new List<int>(new int[]
                    {
                        8, 10, symbolBlessIndex
                    })
                });
                requestOffLine.getBouns().freegame[0].screen = new List<int>(new int[20]);
                // Free game screens are sized to 20 cells and filled with random symbols 1 to 10,
                // using the base screen's count as the length.
                for (int i = 0; i < requestOffLine.getScreensymbol().Count; ++i)
                {
                    requestOffLine.getBouns().freegame[0].screen[i] = randomer();
                }
                requestOffLine.getBouns().freegame[1] = new ZCJBBounsData();
                requestOffLine.getBouns().freegame[1].retrigglecount = 1;
                requestOffLine.getBouns().freegame[1].way = new List<ZCJBBingoWay>();
                requestOffLine.getBouns().freegame[1].way.Add(new ZCJBBingoWay()
                {
                    screenidx = new List<int>(new int[]
                    {
                        1, 3, 5
                    })
                });
                requestOffLine.getBouns().freegame[1].way.Add(new ZCJBBingoWay()
                {
                    screenidx = new List<int>(new int[]
                    {
                        8, 10, symbolBlessIndex
                    })
                });
                requestOffLine.getBouns().freegame[1].screen = new List<int>(new int[20]);
                for (int i = 0; i < requestOffLine.getScreensymbol().Count; ++i)
                {
                    requestOffLine.getBouns().freegame[1].screen[i] = randomer();
                }
                requestOffLine.getBouns().freegame[1].wildmul = new List<ZCJBBounsWildMulData>();
                requestOffLine.getBouns().freegame[1].wildmul.Add(new ZCJBBounsWildMulData());
                requestOffLine.getBouns().freegame[1].wildmul[0].mul = UnityEngine.Random.Range(1, 3);
                requestOffLine.getBouns().freegame[1].wildmul[0].screenidx = 19;
                requestOffLine.getBouns().freegame[1].screen[19] = 3;
                requestOffLine.getBouns().freegame[2] = new ZCJBBounsData();
                requestOffLine.getBouns().freegame[2].way = new List<ZCJBBingoWay>();
                requestOffLine.getBouns().freegame[2].way.Add(new ZCJBBingoWay()
                {
                    screenidx = new List<int>(new int[]
                    {
                        1, 3, 5
                    })
                });
                requestOffLine.getBouns().freegame[2].way.Add(new ZCJBBingoWay()
                {
                    screenidx = new List<int>(new int[]
                    {
                        8, 10, symbolBlessIndex
                    })
                });
                requestOffLine.getBouns().freegame[2].screen = new List<int>(new int[20]);
                for (int i = 0; i < requestOffLine.getScreensymbol().Count; ++i)
                {
                    requestOffLine.getBouns().freegame[2].screen[i] = randomer();
                }
            }
            respone(requestOffLine);
            return;
        }
        // The framework's callback is kept in Respone for the network handler to call.
        Respone = respone;
        CZCJBSpinRequest request = new CZCJBSpinRequest();
        request.setBetcount(betController.Bet);
        request.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
        Debuger.Log("Server曾經回傳說Seatid有誤造成轉不停 因此在此為Seatid做紀錄: " + request.getSeatid());
        request.setHalltype(User.instance.GameType);
        ZCJBOption option = new ZCJBOption();
        // The server receives the auto play limits. Stop thresholds are sent only when their
        // switch is on.
        option.setRound(autoPlayData.playcount);

        if (autoPlayData.isCoinOver)
        {
            option.setStopMaxMoney(autoPlayData.valueCoinOver);//增加或減少餘額上限
        }

        if (autoPlayData.isCoinLess)
        {
            option.setStopMinMoney(autoPlayData.valueCoinLess);//消耗餘額下限
        }

        if (autoPlayData.isScoreover)
        {
            option.setBigScoreMoney(autoPlayData.valueScoreover);//單次贏分超過下限
        }

        option.setIsfastStop(autoPlayData.isAutoAllStop);//超過下限停止連轉
        option.setStopJP(autoPlayData.isJPWinStop);//JP結算停止連轉
        option.setIsbounsgame(autoPlayData.isBonousOrFreestop);//免費遊戲時停止連轉
        option.setOfflinespin(autoPlayData.isOfflineAutoPlay);
        request.setOption(option);
        // When a game card is in use, its serial number goes with the request.
        if (ItemBoxController.Instance.IsUseGameCard)
        {
            request.setItemSn(ItemBoxController.Instance.GetGameCardSn);
        }
        // Set before sending, so broadcast money updates that arrive during the spin are applied
        // at once rather than held for Score.
        waitDebit = true;
        MessageHandler.instance.send(MessageTypeID.C_ZCJB_SLOT_SPIN, MessageTypeID.S_ZCJB_SLOT_SPIN, request, (o) =>
        {
            UIManager.instance.GetUI<ZcjbUI>().zcjbScene.Respone((SZCJBSpinResponse)o);
        }, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOBBY, 20f);

        // Called after the send when a game card is in use.
        if (ItemBoxController.Instance.IsUseGameCard)
        {
            ItemBoxController.Instance.CloseCancelGameCardBtn(true);
        }
    }

    /// <summary>
    /// The first rule that matches stops auto play and resets the buttons: count used up, score
    /// above the threshold, coins above the maximum or below the minimum, or a bonus while
    /// stop-on-free-game is on. For example, a 1000 minimum with 900 coins stops it.
    /// </summary>
    bool CheckAutoPlay(SZCJBSpinResponse response)
    {
        bool haveBonus = (response.getBouns() != null);

        if (autoPlayData.playcount <= 0)
        {
            UIManager.instance.GetUI<ZcjbUI>().zcjbScene.m_ButtonSControl.OnGamePrepareFinish();
            return false;
        }
        if (autoPlayData.isScoreover && int.Parse(response.getScore()) > autoPlayData.valueScoreover)
        {
            UIManager.instance.GetUI<ZcjbUI>().zcjbScene.m_ButtonSControl.OnGamePrepareFinish();
            return false;
        }
        if (autoPlayData.isCoinOver && User.instance.userData.CurrentGainRateCoins > autoPlayData.valueCoinOver)
        {
            UIManager.instance.GetUI<ZcjbUI>().zcjbScene.m_ButtonSControl.OnGamePrepareFinish();
            return false;
        }
        if (autoPlayData.isCoinLess && User.instance.userData.CurrentGainRateCoins < autoPlayData.valueCoinLess)
        {
            UIManager.instance.GetUI<ZcjbUI>().zcjbScene.m_ButtonSControl.OnGamePrepareFinish();
            return false;
        }
        if (autoPlayData.isBonousOrFreestop && haveBonus)
        {
            UIManager.instance.GetUI<ZcjbUI>().zcjbScene.m_ButtonSControl.OnGamePrepareFinish();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds one queue per reel from its four cells in reverse order, cell 3 first, each minus one
    /// for the sprite index. listenIndex is the first reel to start with at least two coins already
    /// counted, or int.MaxValue if none does.
    /// </summary>
    Queue<int>[] MakeResultQueueAndListenIndex(int[] result, out int listenIndex)
    {
        int listenAmount = 2;
        Queue<int>[] showResult = new Queue<int>[5];
        listenIndex = int.MaxValue;
        int coinAmount = 0;

        for (int i = 0; i < 5; ++i)
        {
            showResult[i] = new Queue<int>(4);
            // Checked before the current reel's cells are counted, so reel 0 never qualifies and
            // listenIndex is at least 1. Coins in cells 1 and 6 give listenIndex 2.
            if (listenIndex == int.MaxValue && coinAmount >= listenAmount)
            {
                listenIndex = i;
            }
            for (int j = 0; j < 4; ++j)
            {
                showResult[i].Enqueue(result[i * 4 + 3 - j] - 1);
                if (result[i * 4 + 3 - j] == symbolCoinIndex)
                {
                    ++coinAmount;
                }
            }
        }

        return showResult;
    }

    /// <summary>
    /// Merges ways by symbol id: cells are concatenated and scores summed. Ways (3, [0, 4], 10),
    /// (5, [1, 5], 20) and (3, [8], 5) give slots [[0, 4, 8], [1, 5]], money [15, 20] and symbols
    /// [3, 5].
    /// </summary>
    List<List<int>> MakeShowWayData(ZCJBBingoWay[] ways, out List<int> moneys, out List<int> symbols)
    {
        Dictionary<int, List<int>> results = new Dictionary<int, List<int>>();
        Dictionary<int, int> money = new Dictionary<int, int>();
        foreach (var way in ways)
        {
            if (!results.ContainsKey(way.symbolid))
            {
                results[way.symbolid] = new List<int>();
                money[way.symbolid] = 0;
            }
            results[way.symbolid].AddRange(way.screenidx);
            money[way.symbolid] += way.score;
        }
        // Keys and Values of the same Dictionary enumerate in matching order, so the three
        // returned lists line up index by index.
        moneys = money.Values.ToList();
        symbols = results.Keys.ToList();
        return results.Values.ToList();
    }

    /// <summary>
    /// Switches between the reels and the overlay. It always resets every overlay cell, even when
    /// hiding: dimmed to 0.25 grey, animations and flash off, score text empty and bless child
    /// hidden.
    /// </summary>
    void ShowSymbolsAndHideSlot(bool show)
    {
        SlotMachine.gameObject.SetActive(!show);
        Symbols.gameObject.SetActive(show);
        SymbolsScore.gameObject.SetActive(show);
        Bless.gameObject.SetActive(show);
        for (int i = 0; i < Symbols.childCount; ++i)
        {
            // Each Symbols child must carry three SpritSheet components, for bless, coin and god
            // in that order, as PlaySymbols expects.
            Symbols.GetChild(i).GetComponents<SpritSheet>()[0].enabled = false;
            Symbols.GetChild(i).GetComponents<SpritSheet>()[1].enabled = false;
            Symbols.GetChild(i).GetComponents<SpritSheet>()[2].enabled = false;
            flashs[i].enabled = false;
            Symbols.GetChild(i).GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f, 1f);
            SymbolsScore.GetChild(i).GetComponent<Text>().text = string.Empty;
            Bless.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets every cell's sprite and animates the cells in slot. With unOverride null it first
    /// resets the whole overlay. Otherwise it keeps the current state and leaves the sprites of the
    /// listed cells alone.
    /// </summary>
    void PlaySymbols(List<int> slot, List<int> screen, int bless = -1, List<int> unOverride = null)
    {
        if (unOverride == null)
        {
            ShowSymbolsAndHideSlot(true);
        }
        for (int i = 0; i < Symbols.childCount; ++i)
        {
            if (unOverride == null || !unOverride.Contains(i))
            {
                Symbols.GetChild(i).GetComponent<GearsSprite>().index = screen[i] - 1;
            }
            if (!slot.Contains(i))
            {
                continue;
            }

            //flash
            Flash flash = flashs[i];
            flash.rate = SymbolPlayTime / (SymbolFlashCount * 2);
            int temp = 0;
            // Counts flash changes and stops after SymbolFlashCount * 2 of them, 8 by default, so
            // the flash lasts about SymbolPlayTime.
            flash.onChange = () =>
            {
                ++temp;
                if (temp >= (SymbolFlashCount * 2))
                {
                    flash.onChange = null;
                    flash.enabled = false;
                }
            };
            // Bless, coin and god cells do not flash. They play their own sprite sheet instead,
            // paced so all its frames fit in SymbolPlayTime.
            flash.enabled = !(screen[i] == symbolBlessIndex || screen[i] == symbolCoinIndex || screen[i] == symbolGodIndex);

            SpritSheet[] spriteSheets = Symbols.GetChild(i).GetComponents<SpritSheet>();
            spriteSheets[0].Rate = SymbolPlayTime / spriteSheets[0].array.Length;
            spriteSheets[1].Rate = SymbolPlayTime / spriteSheets[1].array.Length;
            spriteSheets[2].Rate = SymbolPlayTime / spriteSheets[2].array.Length;

            spriteSheets[0].enabled = screen[i] == symbolBlessIndex;
            spriteSheets[1].enabled = screen[i] == symbolCoinIndex;
            spriteSheets[2].enabled = screen[i] == symbolGodIndex;

            Symbols.GetChild(i).GetComponent<Image>().color = Color.white;
            Bless.GetChild(i).gameObject.SetActive(screen[i] == symbolBlessIndex);
            spriteSheets = Bless.GetChild(i).GetComponents<SpritSheet>();
            spriteSheets[0].Rate = SymbolPlayTime / spriteSheets[0].array.Length;
            spriteSheets[1].Rate = SymbolPlayTime / spriteSheets[1].array.Length;
            spriteSheets[2].Rate = SymbolPlayTime / spriteSheets[2].array.Length;
            spriteSheets[0].enabled = false;
            spriteSheets[1].enabled = false;
            spriteSheets[2].enabled = false;
            // The bless overlay uses sheet 0 by default, or sheet bless - 1 for a wild multiplier.
            // A multiplier of 2 selects sheet 1, so bless must be 1 to 3 when it is given.
            if (bless < 0)
            {
                spriteSheets[0].enabled = true;
            }
            else
            {
                spriteSheets[bless - 1].enabled = true;
            }
        }
    }

    /// <summary>
    /// Shows the overlay with every cell's symbol and undims only the listed cells, without
    /// starting any animation.
    /// </summary>
    void FocusSymbols(List<int> slot, List<int> screen)
    {
        ShowSymbolsAndHideSlot(true);
        for (int i = 0; i < Symbols.childCount; ++i)
        {
            Symbols.GetChild(i).GetComponent<GearsSprite>().index = screen[i] - 1;
            if (!slot.Contains(i))
            {
                continue;
            }
            Symbols.GetChild(i).GetComponent<Image>().color = Color.white;
        }
    }

    void Score(Action onEnd)
    {
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_gotscore);

        (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).UpdatePlayerAttribute(m_dataScoreMoneyUpdate);

        // Starts the payout from the TextScore value, or from 0 when a payout is already running.
        // The completion callback continues the stage and clears isScoreing.
        this.FlashScore.StartFlashByUpdate(isScoreing ? 0 : int.Parse(TextScore.text), 0, "F0",
            (o) =>
            {
                if (onEnd != null)
                {
                    onEnd();
                }
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_gotscorenow);
                isScoreing = false;
            });

        if (!isScoreing)
        {
            isScoreing = true;
        }
    }

    /// <summary>
    /// For MoneyUpdateByBroadcase()
    /// 時序關係造成給分與減錢打架，需判斷其中一個必須先動作
    /// </summary>
    bool waitDebit = false;
    /// <summary>
    /// True from the start of a FlashScore payout until its completion callback runs.
    /// </summary>
    bool isScoreing = false;
    /// <summary>
    /// While a spin's debit is pending, updates apply at once. Otherwise they are stored for Score,
    /// and a newer broadcast replaces an older one.
    /// </summary>
    public void MoneyUpdateByBroadcase(List<UpdateAttribute> data)
    {
        if (!waitDebit)
        {
            m_dataScoreMoneyUpdate = data;
        }
        else
        {
            (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).UpdatePlayerAttribute(data);
        }
    }
    /// <summary>
    /// Reading this has a side effect. The first read after Send clears waitDebit and returns
    /// false. After that it is false while a payout runs and true otherwise.
    /// </summary>
    public bool IsScoreUpdate
    {
        get
        {
            if (waitDebit)
            {
                waitDebit = false;
                return false;
            }
            else if (isScoreing)
            {
                return false;
            }
            return true;
        }
    }

    private void OpenRecord()
    {
        // When the record UI cannot show the cached data, all history records are requested again.
        if (!UIManager.instance.GetUI<MagicRecord>().UpdateDataAndShow(UIManager.instance.GetUI<ZcjbUI>().mRecordAllData, 1)) {
            UIManager.instance.GetUI<ZcjbUI>().GetAllRecordData();
        }
    }
}
