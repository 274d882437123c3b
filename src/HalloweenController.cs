/// <summary>
/// The Halloween game's state that the lobby reads while the Halloween screen is up. The game's
/// own controller file is not part of the project.
/// </summary>
public class HalloweenController : InstanceMaker<HalloweenController>
{
    /// <summary>
    /// True while the game counts a won score into the balance, so that the lobby shows the
    /// balance counting up rather than jumping; the game sets it.
    /// </summary>
    public bool IsScoreUpdate { get; set; }
}
