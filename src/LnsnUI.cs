using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen of the LNSN slot game (its machine and states are LNSNSlotMachine and the LNSN*
/// states). Its own screen file is not part of the project; the seat flow opens it with the
/// machine's state, and it starts the machine on it (LNSNNormalState); its Bet button steps the
/// bet count (1 to the machine's BetMax), Spin starts a spin (C_LNSN_SLOT_SPIN) and hands the
/// machine the reply, and GetScore takes the round's score (the coins that it won come into the
/// balance then). Its slot menu (slotMenu) gives the auto play, the record and the rules page: auto
/// play runs the machine with the menu's settings (LNSNAutoPlayData), taking each round's score and
/// spinning on until the menu stops it, and each round goes into the menu's record. The states move
/// it from step to step and show the score on it, and the lobby asks it whether the balance is
/// counting up a score.
/// </summary>
public class LnsnUI : BgSlotUI
{
    /// <summary>
    /// The coins of one bet: a spin of betCount bets costs betCount * ONE_BET_MONEY.
    /// </summary>
    public readonly int ONE_BET_MONEY = 100;

    private LNSN_Game_State m_state = LNSN_Game_State.NOT_STARTED;
    private int m_score;
    private LNSNSlotMachine m_machine;
    private SlotMenu m_menu;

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

    public override void init()
    {
        m_machine = UIGameObject.GetComponent<LNSNSlotMachine>();
        GetUIComponent<Button>("Bet").onClick.AddListener(Bet);
        GetUIComponent<Button>("Spin").onClick.AddListener(Spin);
        GetUIComponent<Button>("GetScore").onClick.AddListener(GetScore);
        m_menu = GetUIComponent<SlotMenu>("slotMenu");
        m_menu.onSpin.AddListener(AutoPlay);
    }

    public override void showUI(params object[] args)
    {
        m_state = LNSN_Game_State.NOT_STARTED;
        base.showUI(args);
        SetScore(0);
        // Opened on a seat: the machine starts on the seat's reels and dragons.
        if (args.Length < 4)
            return;
        m_machine.gameData.Score = 0;
        GetUIComponent<Text>("Machine/Text").text = args[0].ToString();
        GetUIComponent<Text>("Bet/Text").text = (m_machine.gameData.BetCount * ONE_BET_MONEY).ToString();
        m_menu.SlotBet.Bet = m_machine.gameData.BetCount;
        m_machine.SetState(new LNSNNormalState(m_machine, this), (int[])args[2], (List<LNSNDragonInfo>)args[3], null);
    }

    /// <summary>
    /// One more bet count, back to 1 past the machine's BetMax; not while a round runs.
    /// </summary>
    private void Bet()
    {
        if (m_state != LNSN_Game_State.NOT_STARTED && m_state != LNSN_Game_State.SHOW_RESULT)
            return;
        LNSNGameData data = m_machine.gameData;
        data.BetCount = data.BetCount >= data.BetMax ? 1 : data.BetCount + 1;
        m_menu.SlotBet.Bet = data.BetCount;
        GetUIComponent<Text>("Bet/Text").text = (data.BetCount * ONE_BET_MONEY).ToString();
    }

    /// <summary>
    /// Starts a round at the bet count: the last round's score is taken first, the reels start and
    /// the spin goes to the server, whose reply the machine then plays.
    /// </summary>
    private void Spin()
    {
        if (m_state != LNSN_Game_State.NOT_STARTED && m_state != LNSN_Game_State.SHOW_RESULT)
            return;
        int betCount = m_machine.gameData.BetCount;
        if (betCount <= 0)
            return;
        if (User.instance.userData.CurrentGainRateCoins < betCount * ONE_BET_MONEY)
        {
            UIManager.instance.GetUI<MainStageUI>().IfNoMoney_Call_RegisterUI(null);
            return;
        }
        GetScore();
        // The auto-play count is what is left after this spin; the menu stops auto play at 0.
        if (m_menu.isAutoPlay && m_menu.AutoCount != int.MaxValue)
            m_menu.AutoCount--;
        CLNSNSpinRequest request = new CLNSNSpinRequest();
        request.setBetcount(betCount);
        request.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
        request.setHalltype(User.instance.GameType);
        m_machine.StartSpin(betCount);
        MessageHandler.instance.send(MessageTypeID.C_LNSN_SLOT_SPIN, MessageTypeID.S_LNSN_SLOT_SPIN, request, o =>
        {
            SLNSNSpinResponse response = (SLNSNSpinResponse)o;
            if (MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
            {
                MagicRecord.SetOneData(response, ref m_menu.mOneRecordData);
                m_machine.ReceiveSpinResponse(response);
            }
        }, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOBBY);
    }

    /// <summary>
    /// Takes the score of the round shown: the screen's score goes back to 0.
    /// </summary>
    private void GetScore()
    {
        if (m_state != LNSN_Game_State.SHOW_RESULT || m_machine.gameData.Score == 0)
            return;
        ChangeUIState(LNSN_Game_State.GetSCORE);
        m_machine.gameData.Score = 0;
        SetScore(0);
        m_machine.StartCoroutine((StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).UpdatePlayerAttribute());
        ChangeUIState(LNSN_Game_State.NOT_STARTED);
    }

    public void ChangeUIState(LNSN_Game_State state)
    {
        m_state = state;
        if (state == LNSN_Game_State.SHOW_RESULT)
            m_machine.StartCoroutine(RoundEnd());
    }

    /// <summary>
    /// The slot menu's auto play starts (its onSpin): the machine plays with the menu's settings,
    /// the first spin at once.
    /// </summary>
    private void AutoPlay(SlotMenu menu)
    {
        m_machine.gameData.AutoPlayData = JsonConvert.DeserializeObject<LNSNAutoPlayData>(JsonConvert.SerializeObject(menu.autoPlayData));
        m_machine.gameData.AutoPlayData.IsAutoPlay = true;
        Spin();
    }

    /// <summary>
    /// The round goes into the record; under auto play its score is taken and the next spin
    /// starts, unless the menu stops the auto play (its rounds done, a stop setting met, the coins
    /// short).
    /// </summary>
    private IEnumerator RoundEnd()
    {
        MagicRecord.Record_OneDataUpdate(ref m_menu.mOneRecordData, ref m_menu.mRecordAllData);
        if (!m_machine.gameData.AutoPlayData.IsAutoPlay)
            yield break;
        yield return new WaitForSeconds(1f);
        m_menu.Score = m_score;
        if (m_menu.CheckAutoPlay())
        {
            Spin();
            yield break;
        }
        GetScore();
        m_machine.gameData.AutoPlayData.IsAutoPlay = false;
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
