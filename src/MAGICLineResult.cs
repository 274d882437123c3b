using System.Collections.Generic;

/// <summary>
/// The winning lines of one screen and the money they pay together.
/// </summary>
public class MAGICLineResult
{
    public List<MAGICBingoLine> lines = new List<MAGICBingoLine>();
    public int totalscore;
}
