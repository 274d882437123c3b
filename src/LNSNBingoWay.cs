using System.Collections.Generic;

/// <summary>
/// One winning way of the LNSN slot: the symbol it pays for, the screen cells it covers (reel * 5
/// + row) and the money it pays.
/// </summary>
public class LNSNBingoWay
{
    public int symbolid;
    public List<int> screenidx = new List<int>();
    public int score;
}
