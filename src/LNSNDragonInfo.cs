/// <summary>
/// A dragon of a spin: the reel (wheel) it swims over, and whether it turns that whole reel wild.
/// </summary>
public class LNSNDragonInfo
{
    public int wheelidx;
    public bool showild;
}
