/// <summary>
/// The Sango (三國) game's state that the lobby reads while a Sango screen is up: its main
/// screen and whether the balance is counting up a score. The game's own controller file is not
/// part of the project.
/// </summary>
public class SangoController : InstanceMaker<SangoController>
{
    /// <summary>
    /// True while the game counts a won score into the balance, so that the lobby shows the
    /// balance counting up rather than jumping; the game sets it.
    /// </summary>
    public bool IsScoreUpdate { get; set; }

    public SangoUI Sangoui
    {
        get { return UIManager.instance.GetUI<SangoUI>(); }
    }
}
