/// <summary>
/// The screen of the Boxing slot game. The game's own files are not part of the project; the
/// lobby opens this screen on a seat and hides it when the seat is left.
/// </summary>
public class BoxingUI : BgSlotUI
{
    public BoxingUI() : base(global::Layer.Last)
    {
    }
}
