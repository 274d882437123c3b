/// <summary>
/// The screen of the Ball slot game. The game's own screen file is not part of the project; the
/// lobby opens this screen on a seat, hides it when the seat is left, and asks it whether the
/// balance is counting up a score.
/// </summary>
public class BallUI : BgSlotUI
{
    public BallUI() : base(global::Layer.Last)
    {
    }

    /// <summary>
    /// True while the game counts a won score into the balance, so that the lobby shows the
    /// balance counting up rather than jumping; the game sets it.
    /// </summary>
    public bool IsScoreUpdate { get; set; }
}
