using System.Collections.Generic;

/// <summary>
/// One winning way of a spin: the symbol it pays for, the screen cells it covers (reel * 4 + row
/// on the 5 x 4 screen) and the money it pays.
/// </summary>
public class ZCJBBingoWay
{
    public int symbolid;
    public List<int> screenidx = new List<int>();
    public int score;
}
