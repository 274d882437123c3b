/// <summary>
/// The main screen of the Sango (三國) slot game. Its own file is not part of the project; it
/// keeps the steps of the round that the lobby and the player data read: the screen's step
/// (SangoState) and the reels' step (NowSlotstate). The start button can be pressed only while
/// the reels wait for it.
/// </summary>
public class SangoUI : BgSlotUI
{
    /// <summary>
    /// The reels' steps: waiting for the start button, and the won lines shown one by one,
    /// waiting on each line's animation.
    /// </summary>
    public enum SlotState
    {
        _WaitingButtonPress,
        _ShowLinesOneByOne_waitani,
    }

    public SangoUI() : base(global::Layer.Last)
    {
    }

    /// <summary>
    /// The screen's step; the game sets it as the round goes on.
    /// </summary>
    public ESangoUIState SangoState { get; set; }

    /// <summary>
    /// The reels' step; the game sets it as the round goes on.
    /// </summary>
    public SlotState NowSlotstate { get; set; }

    public bool GetStartButtonState()
    {
        return NowSlotstate == SlotState._WaitingButtonPress;
    }
}
