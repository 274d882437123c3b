/// <summary>
/// The screen of the Halloween slot game. Its own file is not part of the project; the seat list
/// opens it with the seat check's answer (SSlot3X3HalloweenSeatVerifyResponse), and the lobby
/// hides it when the seat is left.
/// </summary>
public class newHalloweenUI : BgSlotUI
{
    public newHalloweenUI() : base(global::Layer.Last)
    {
    }
}
