/// <summary>
/// GameLogInfo
///
/// class contains the log data
/// </summary>
public class GameLogInfo
{

    public int machineId;
    /// <summary>
    /// The player GUID is a string here, not a GUID object.
    /// </summary>
    public string playerGUID;
    public string playerName;
    public string gameName;
    public string roundNumber;
    public long time;
    /// <summary>
    /// The money fields from bet to lastplayerluckyMoney are strings, while time and jackpot are
    /// longs.
    /// </summary>
    public string bet;
    public string luckyBet;
    public string score;
    public string luckyScore;
    public string lastplayerMoney;
    public string lastplayerluckyMoney;
    public long jackpot;
    public string gain;
}
