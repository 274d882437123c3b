/// <summary>
/// The screen of the Holmes slot game. The game's own files are not part of the project; the
/// lobby opens this screen on a seat and hides it when the seat is left.
/// </summary>
public class HolmesUI : BgSlotUI
{
    public HolmesUI() : base(global::Layer.Last)
    {
    }
}
