/// <summary>
/// The flag bonus screen of the Sango (三國) game. Its own file is not part of the project; while
/// it is up a Sango round is in play.
/// </summary>
public class SangoFlagUI : GameUI
{
    public SangoFlagUI() : base(global::Layer.Last)
    {
    }
}
