/// <summary>
/// A multiplying wild of a free game: its screen cell and the multiplier (1 to 3) that the free
/// game's ways are multiplied by.
/// </summary>
public class ZCJBBounsWildMulData
{
    public int screenidx;
    public int mul;
}
