using System.Collections.Generic;

/// <summary>
/// One free game: its 20-cell screen, its ways, its multiplying wilds, the turns it adds when it
/// triggers again and the money it pays (ways times the multipliers).
/// </summary>
public class ZCJBBounsData
{
    public List<int> screen = new List<int>();
    public List<ZCJBBingoWay> way;
    public List<ZCJBBounsWildMulData> wildmul = new List<ZCJBBounsWildMulData>();
    public int retrigglecount;
    public int score;
}
