/// <summary>
/// One light of a Halloween machine: its type, counted from 1, and whether it is lit.
/// </summary>
public class Slot3X3HalloweenLightStat
{
    public int lightType;
    public bool stat;
}
