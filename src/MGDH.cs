/// <summary>
/// Names of the MGDH mahjong game that the lobby uses.
/// </summary>
public static class MGDH
{
    /// <summary>
    /// The game's halls, in the order of MGDH_Utility.AMFConfig.GameTypeList; COUNT is the number
    /// of halls.
    /// </summary>
    public enum GameType
    {
        FREE,
        NORMAL,
        RICE,
        COUNT,
    }
}
