/// <summary>
/// The ball bonus screen of the Sango (三國) game. Its own file is not part of the project; while
/// it is up a Sango round is in play.
/// </summary>
public class SangoBallUI : GameUI
{
    public SangoBallUI() : base(global::Layer.Last)
    {
    }
}
