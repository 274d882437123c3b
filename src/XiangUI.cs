using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The screen of the Xiang (KOWC) slot game: its machine (XiangSlotMechine, 15 reels of one cell)
/// and the shared slot menu. The seat flow opens it with the seat check's answer, whose 15 symbols
/// it lays on the reels. The menu's spin sends the bet (C_KOWC_SLOT_SPIN), the reels stop on the
/// reply's symbols, the winning reels play and the score is collected through the menu. Its rules
/// button opens XiangIntroduction; its record button asks the machine's days (C_KOWC_HISTORY_DATA)
/// and opens XiangRecord with them. The lobby asks it whether the balance is counting up a score.
/// </summary>
public class XiangUI : BgSlotUI
{
    public SlotMenu slotMenu;
    public XiangSlotMechine slotMachine;

    /// <summary>
    /// The symbols that the reels show, counted from 1.
    /// </summary>
    private List<int> m_symbols;

    /// <summary>
    /// True while the reels turn and until the round's score is collected.
    /// </summary>
    public bool isPlaying { get; private set; }

    public XiangUI() : base(global::Layer.Last)
    {
    }

    /// <summary>
    /// True while the game counts a won score into the balance, so that the lobby shows the
    /// balance counting up rather than jumping.
    /// </summary>
    public bool IsScoreUpdate { get; set; }

    public override void init()
    {
        slotMenu = GetUIComponent<SlotMenu>("slotMenu");
        slotMachine = GetUIComponent<XiangSlotMechine>("slotMachine");
        slotMenu.onSpin.AddListener(menu => Spin());
        // A reel that has not started yet would miss its stop, so the all-stop cuts the wait down
        // to the earliest stop rather than ending it.
        slotMenu.onAllstop = () => slotMachine.SpinAllStop(true);
        GetUIComponent<Button>("Introduction").onClick.AddListener(() => UIManager.instance.ShowUI<XiangIntroduction>());
        GetUIComponent<Button>("Record").onClick.AddListener(ShowRecord);
    }

    public override void showUI(params object[] args)
    {
        base.showUI(args);
        m_symbols = ((SlotGameDoSeatVerifyResponse)args[0]).getSymbol();
        slotMenu.SetMachineNum(User.instance.seatData.CurrentSeatData.getMachineid());
        slotMachine.SlotInit(m_symbols.ConvertAll(s => new[] { s - 1 }).ToArray());
        isPlaying = false;
    }

    /// <summary>
    /// Starts a spin with the menu's bet; without a bet, or with coins that do not cover it (the
    /// menu has asked for a deposit then), nothing is sent.
    /// </summary>
    private void Spin()
    {
        if (isPlaying)
            return;
        if (slotMenu.SlotBet.Bet <= 0 || !slotMenu.CheckMoney())
        {
            slotMenu.Idle();
            return;
        }
        isPlaying = true;
        // The auto-play count is what is left after this spin; the menu stops auto play at 0.
        if (slotMenu.isAutoPlay && slotMenu.AutoCount != int.MaxValue)
            slotMenu.AutoCount--;
        slotMachine.SymbolPlayAll(false);
        slotMachine.TrySpinStart();
        CKOWCSpinRequest request = new CKOWCSpinRequest();
        request.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
        request.setHalltype(User.instance.GameType);
        request.setBetcount(slotMenu.SlotBet.Bet);
        MessageHandler.instance.send(MessageTypeID.C_KOWC_SLOT_SPIN, MessageTypeID.S_KOWC_SLOT_SPIN, request, o =>
        {
            SKOWCSpinResponse response = o as SKOWCSpinResponse;
            // A refused spin lands the reels back on the symbols they showed.
            if (response == null || !MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
                response = null;
            else
                m_symbols = response.getSymbol();
            slotMachine.SpinStop(m_symbols.ToArray(), () => slotMenu.StartCoroutine(RoundEnd(response)));
            if (response == null || slotMenu.isAutoAllstop)
                slotMachine.SpinAllStop(true);
            else
                slotMenu.ShowAllstopBtn();
        }, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE);
    }

    /// <summary>
    /// After the reels stop: the winning reels play, the score is collected into the balance,
    /// then the next auto spin or the idle menu.
    /// </summary>
    private IEnumerator RoundEnd(SKOWCSpinResponse response)
    {
        if (response != null)
        {
            slotMachine.SlotPlay(response.getWinReels().ToArray());
            slotMenu.Score = response.getScore();
            IsScoreUpdate = true;
            yield return slotMenu.WaitScore();
            IsScoreUpdate = false;
        }
        isPlaying = false;
        if (response != null && slotMenu.CheckAutoPlay())
            Spin();
        else
            slotMenu.Idle();
    }

    /// <summary>
    /// Asks the machine's days and opens the record with them.
    /// </summary>
    private void ShowRecord()
    {
        SlotBasicGameMessageRequest request = new SlotBasicGameMessageRequest();
        request.setHalltype(User.instance.GameType);
        request.setSeatid(User.instance.seatData.CurrentSeatData.getSeatId());
        MessageHandler.instance.send(MessageTypeID.C_KOWC_HISTORY_DATA, MessageTypeID.S_KOWC_HISTORY_DATA, request, o =>
        {
            SKOWCHistoryDataResponse response = (SKOWCHistoryDataResponse)o;
            if (MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString()))
                UIManager.instance.ShowUI<XiangRecord>(response);
        }, null, true);
    }
}
