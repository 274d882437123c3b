using System.Collections.Generic;

/// <summary>
/// The free games that a spin's coins trigger: the coin cells, the number of free games first
/// given, every free game played (retriggers included) and their summed money.
/// </summary>
public class ZCJBBounsResult
{
    public List<int> screenidx = new List<int>();
    public int defreespinCount;
    public List<ZCJBBounsData> freegame = new List<ZCJBBounsData>();
    public int totalscore;
}
