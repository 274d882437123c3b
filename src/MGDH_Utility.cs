using System.Collections.Generic;

/// <summary>
/// Helpers of the MGDH mahjong game that the lobby uses: the game's hall table.
/// </summary>
public static class MGDH_Utility
{
    private static Config s_config;

    /// <summary>
    /// The hall table (MGDHBasicBin), read on first use.
    /// </summary>
    public static Config AMFConfig
    {
        get
        {
            if (s_config == null)
                s_config = new Config();
            return s_config;
        }
    }

    /// <summary>
    /// The halls' names in MGDH.GameType order, and each hall's settings.
    /// </summary>
    public class Config : AMFConfigLoader
    {
        public List<string> GameTypeList = new List<string>();
        public HallInfo Free = new HallInfo();
        public HallInfo Normal = new HallInfo();
        public HallInfo Rich = new HallInfo();

        internal Config()
        {
            LoadFromPath("MGDHBasicBin.bin");
            AMFunction.AMFTrans(amfConfigData, this);
        }
    }

    /// <summary>
    /// One hall: the coins a player needs to enter it, the coins of one bet and the bets that
    /// the player must be able to cover (the lobby shows defBetMoney * minBetLimit).
    /// </summary>
    public class HallInfo
    {
        public int inHallMoney;
        public int defBetMoney;
        public int minBetLimit;
    }
}
