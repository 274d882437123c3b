/// <summary>
/// The screen of the Doggy slot game. Its screen file is not part of the project (the dig bonus
/// is, DoggyBonusDig); the lobby opens this screen on a seat and hides it when the seat is left.
/// </summary>
public class DoggyUI : BgSlotUI
{
    public DoggyUI() : base(global::Layer.Last)
    {
    }
}
