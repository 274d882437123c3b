using System;
using System.Collections.Generic;

/// <summary>
/// The screen of the Fruit slot game (its machine and records are FruitController and the Fruit*
/// messages). Its own screen file is not part of the project; the seat flow opens it with the
/// machine's state, the lobby hides it when the seat is left and asks it whether the balance is
/// counting up a score.
/// </summary>
public class FruitTrayUI : BgSlotUI
{
    public FruitTrayUI() : base(global::Layer.Last)
    {
    }

    /// <summary>
    /// True while the game counts a won score into the balance, so that the lobby shows the
    /// balance counting up rather than jumping; the game sets it.
    /// </summary>
    public bool IsScoreUpdate { get; set; }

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
}
