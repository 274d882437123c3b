/// <summary>
/// The screen of the Hunter slot game. The game's own files are not part of the project; the
/// lobby opens this screen on a seat and hides it when the seat is left.
/// </summary>
public class HunterUI : BgSlotUI
{
    public HunterUI() : base(global::Layer.Last)
    {
    }
}
