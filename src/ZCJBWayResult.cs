using System.Collections.Generic;

/// <summary>
/// The ways of one screen and their summed money.
/// </summary>
public class ZCJBWayResult
{
    public List<ZCJBBingoWay> way = new List<ZCJBBingoWay>();
    public int totalscore;
}
