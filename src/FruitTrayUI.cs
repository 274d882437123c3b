using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen of the Fruit slot game (its machine and records are FruitController and the Fruit*
/// messages). Its own screen file is not part of the project; the seat flow opens it with the
/// machine's state, which it shows: the tray's 15 cells (Tray/Cell0 to Cell14, three rows of five),
/// the bell and cherry lines, the jackpot and the spins since the last full tray. It plays through
/// the shared slot menu (slotMenu): a spin sends CFruitSpinRequest with the menu's bet (in auto play
/// with the settings of FruitController.AutoPlayData), the reply is kept as FruitController.SpinResult,
/// the tray shows its symbols and the lines won (Lines/Line1 to Line3, Bell, Cherry, Full) and the
/// menu collects the score into the balance; the lobby hides it when the seat is left.
/// </summary>
public class FruitTrayUI : BgSlotUI
{
    public const int CELLS = 15;
    public const int LINES = 3;

    /// <summary>
    /// The machine's control panel (bet, spin, auto play, score, rules and the record).
    /// </summary>
    public SlotMenu slotMenu;

    private bool m_isPlaying;

    public FruitTrayUI() : base(global::Layer.Last)
    {
    }

    /// <summary>
    /// True while the game counts a won score into the balance, so that the lobby shows the
    /// balance counting up rather than jumping.
    /// </summary>
    public bool IsScoreUpdate { get; set; }

    /// <summary>
    /// True from a spin until its score is collected.
    /// </summary>
    public bool isPlaying
    {
        get { return m_isPlaying; }
    }

    /// <summary>
    /// Opens the screen on the machine the seat check answered for, with the machine's unfull
    /// count, bell and cherry lines, jackpot and reels (the screen's show arguments, in that
    /// order); onShown runs once the screen is up.
    /// </summary>
    public static void ShowGame(int machineId, int unfull, List<string> bellline, List<string> cherryline, int machineJp, int[] symbols, Action onShown)
    {
        UIManager.instance.AsyShowUI<FruitTrayUI>(ui =>
        {
            if (onShown != null)
                onShown();
        }, true, machineId, unfull, bellline, cherryline, machineJp, symbols);
    }

    public override void init()
    {
        slotMenu = GetUIComponent<SlotMenu>("slotMenu");
        slotMenu.onSpin.AddListener(menu => Spin());
    }

    public override void showUI(params object[] args)
    {
        base.showUI(args);
        m_isPlaying = IsScoreUpdate = false;
        slotMenu.SetMachineNum((int)args[0]);
        ShowMachine((int)args[1], (List<string>)args[2], (List<string>)args[3], (int)args[4]);
        FruitSpinScoreData seat = new FruitSpinScoreData();
        seat.setSymbol(new List<int>((int[])args[5]));
        ShowTray(seat);
        slotMenu.Idle();
    }

    private void ShowMachine(int unfull, List<string> bellline, List<string> cherryline, int jackpot)
    {
        GetUIComponent<Text>("Unfull").text = unfull.ToString();
        GetUIComponent<Text>("BellLine").text = (bellline == null ? 0 : bellline.Count).ToString();
        GetUIComponent<Text>("CherryLine").text = (cherryline == null ? 0 : cherryline.Count).ToString();
        GetUIComponent<Text>("Jackpot").text = jackpot.ToString();
    }

    /// <summary>
    /// The tray's symbols (1 up, a sprite each) and what each line won.
    /// </summary>
    private void ShowTray(FruitSpinScoreData result)
    {
        List<int> symbols = result.getSymbol();
        for (int cell = 0; cell < CELLS; cell++)
            GetUIComponent<GearsSprite>("Tray/Cell" + cell).index = symbols[cell] - 1;
        for (int line = 1; line <= LINES; line++)
        {
            int score = 0;
            if (result.getLine() != null)
                result.getLine().FindAll(l => l.line == line).ForEach(l => score += l.socre);
            ShowWon("Lines/Line" + line, score);
        }
        ShowWon("Lines/Bell", result.getBell());
        ShowWon("Lines/Cherry", result.getCherry());
        ShowWon("Lines/Full", result.getFull() == null ? 0 : result.getFull().socre);
    }

    private void ShowWon(string path, int score)
    {
        GetUIComponent<GameObject>(path).SetActive(score > 0);
        GetUIComponent<Text>(path + "/Text").text = score.ToString();
    }

    /// <summary>
    /// Sends a spin at the menu's bet; without a bet, or with coins that do not cover it (the menu
    /// has asked for a deposit then), nothing is sent.
    /// </summary>
    private void Spin()
    {
        if (m_isPlaying)
            return;
        if (slotMenu.SlotBet.Bet <= 0 || !slotMenu.CheckMoney())
        {
            slotMenu.Idle();
            return;
        }
        m_isPlaying = true;
        // The auto-play count is what is left after this spin; the menu stops auto play at 0.
        if (slotMenu.isAutoPlay && slotMenu.AutoCount != int.MaxValue)
            slotMenu.AutoCount--;
        CFruitSpinRequest request = new CFruitSpinRequest();
        request.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
        request.setHalltype(User.instance.GameType);
        request.setBetcount(slotMenu.SlotBet.Bet);
        request.setOption(Option());
        if (ItemBoxController.Instance.IsUseGameCard)
            request.setItemSn(ItemBoxController.Instance.GetGameCardSn);
        MessageHandler.instance.send(MessageTypeID.C_FRUIT_SPIN, MessageTypeID.S_FRUIT_SPIN, request,
            o => slotMenu.StartCoroutine(RoundEnd((SFruitSpinResponse)o)), null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOBBY);
    }

    /// <summary>
    /// The auto-play settings that a spin carries: the menu's auto play, kept as
    /// FruitController.AutoPlayData; none outside auto play.
    /// </summary>
    private FruitOption Option()
    {
        if (!slotMenu.isAutoPlay)
            return null;
        AutoPlayData data = FruitController.Instance.AutoPlayData = slotMenu.autoPlayData;
        FruitOption option = new FruitOption();
        if (data.isCoinOver)
            option.setStopMaxMoney(data.valueCoinOver);
        if (data.isCoinLess)
            option.setStopMinMoney(data.valueCoinLess);
        if (data.isScoreover)
            option.setBigScoreMoney(data.valueScoreover);
        option.setStopJP(data.isJPWinStop);
        option.setRound(data.playcount);
        option.setIsfastStop(data.isAutoAllStop);
        option.setIsbounsgame(data.isBonousOrFreestop);
        option.setOfflinespin(data.isOfflineAutoPlay);
        return option;
    }

    /// <summary>
    /// The reply lands on the tray and its score is collected through the menu, then the next auto
    /// spin or the idle menu; a refused spin only shows its error.
    /// </summary>
    private IEnumerator RoundEnd(SFruitSpinResponse response)
    {
        FruitController.Instance.SpinResult = response;
        bool played = MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg);
        if (played)
        {
            FruitSpinScoreData result = response.getResult();
            ShowTray(result);
            ShowMachine(result.getUnfullCount(), result.getBelllist(), result.getCherrylist(), result.getMinjpmoney());
            MagicRecord.SetOneData(response, ref slotMenu.mOneRecordData);
            slotMenu.Score = int.Parse(result.getScore());
            IsScoreUpdate = true;
            yield return slotMenu.WaitScore();
            IsScoreUpdate = false;
        }
        m_isPlaying = false;
        if (played && slotMenu.CheckAutoPlay())
            Spin();
        else
            slotMenu.Idle();
    }
}
