using System.Collections.Generic;

/// <summary>
/// One round of the LNSN bonus game: its 25-cell screen (reel * 5 + row), the dragon of each of
/// the five reels, its ways and the money it pays.
/// </summary>
public class LNSNBounsData
{
    public List<int> screen = new List<int>();
    public List<LNSNDragonInfo> dragon = new List<LNSNDragonInfo>();
    public List<LNSNBingoWay> way = new List<LNSNBingoWay>();
    public int score;
}
