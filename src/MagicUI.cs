using System;

/// <summary>
/// The screen of the Magic slot game (its spins, bonus games and records are MagicGameMain,
/// MagicGameNetwork, the Magic* parts and MagicRecord). Its own screen file is not part of the
/// project; the seat flow opens it with the seat check's answer, whose screen it lays out on the
/// reels; it keeps the handler that a spin's reply goes to and the machine's control panel, and
/// the lobby asks it whether the balance is counting up a score.
/// </summary>
public class MagicUI : BgSlotUI
{
    /// <summary>
    /// Gets the reply of the spin that is out; MagicGameNetwork sets it before it sends.
    /// </summary>
    public Action<Response> onResponse;

    /// <summary>
    /// The machine's control panel (bet, spin, auto play, score and the round's record).
    /// </summary>
    public SlotMenu mMagicGameManager;

    public MagicUI() : base(global::Layer.Last)
    {
    }

    /// <summary>
    /// True while the game counts a won score into the balance, so that the lobby shows the
    /// balance counting up rather than jumping; the game sets it.
    /// </summary>
    public bool IsScoreUpdate { get; set; }

    public override void init()
    {
        mMagicGameManager = UIGameObject.GetComponent<SlotMenu>();
    }

    public override void showUI(params object[] args)
    {
        base.showUI(args);
        SlotGameDoSeatVerifyResponse seat = (SlotGameDoSeatVerifyResponse)args[0];
        mMagicGameManager.SetMachineNum(User.instance.seatData.CurrentSeatData.getMachineid());
        UIGameObject.GetComponent<MagicGameMain>().EnterGame(seat.getSymbol());
    }
}
