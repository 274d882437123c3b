using System.Collections.Generic;

/// <summary>
/// One winning line of the Magic slot: the line's id, the cells of the 18-cell screen along it
/// and how many of them, from the first, make the win.
/// </summary>
public class MAGICBingoLine
{
    public int lineid;
    public List<int> screenidx = new List<int>();
    public int count;
}
