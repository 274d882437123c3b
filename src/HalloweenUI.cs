/// <summary>
/// The first screen of the Halloween slot game (the machine is HalloweenSlotMachine); the game now
/// plays on newHalloweenUI. Its own file is not part of the project; the lobby asks whether it is
/// up, and then asks HalloweenController whether the balance is counting up a score.
/// </summary>
public class HalloweenUI : BgSlotUI
{
    public HalloweenUI() : base(global::Layer.Last)
    {
    }
}
