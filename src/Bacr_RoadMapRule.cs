/// <summary>
/// The road map of a baccarat table: what each result cell shows and how tall its columns are.
/// </summary>
public static class Bacr_RoadMapRule
{
    /// <summary>
    /// A cell of the road. none (0) is an empty cell; SetBigGetWinner turns Player 1, Banker 2 and
    /// Tie 3 back into the server's winner codes 0, 3 and 4.
    /// </summary>
    public enum ScoreType : byte
    {
        none = 0,
        Player = 1,
        Banker = 2,
        Tie = 3,
    }

    /// <summary>
    /// Rows of each road column; results fill a column top to bottom, then the next one.
    /// </summary>
    public const int ROW_NUM = 6;
}
