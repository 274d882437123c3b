/// <summary>
/// One run of offline spins: the game and machine, when it ran, how many spins at which bet, the
/// bonus games, why it stopped and the money before, at best, won and after.
/// </summary>
public class OfflineSpinResult
{
    private string gameType;
    private int machineID;
    private long startTime;
    private long stopTime;
    private int spinCount;
    private long singleBet;
    private bool isBonusFull;
    private int bonusCount;
    private int stopReason;
    private string startMoney;
    private string maxSingleSpinScore;
    private string gain;
    private string stopMoney;

    public OfflineSpinResult()
    {
    }

    /// <summary>
    /// The game type (the hall list's name, such as "FRUIT").
    /// </summary>
    public string getGameType()
    {
        return gameType;
    }

    public void setGameType(string gameType)
    {
        this.gameType = gameType;
    }

    public int getMachineID()
    {
        return machineID;
    }

    public void setMachineID(int machineID)
    {
        this.machineID = machineID;
    }

    /// <summary>
    /// Server time in seconds since 1970.
    /// </summary>
    public long getStartTime()
    {
        return startTime;
    }

    public void setStartTime(long startTime)
    {
        this.startTime = startTime;
    }

    /// <summary>
    /// Server time in seconds since 1970.
    /// </summary>
    public long getStopTime()
    {
        return stopTime;
    }

    public void setStopTime(long stopTime)
    {
        this.stopTime = stopTime;
    }

    public int getSpinCount()
    {
        return spinCount;
    }

    public void setSpinCount(int spinCount)
    {
        this.spinCount = spinCount;
    }

    public long getSingleBet()
    {
        return singleBet;
    }

    public void setSingleBet(long singleBet)
    {
        this.singleBet = singleBet;
    }

    /// <summary>
    /// Whether the spins played on in the bonus game.
    /// </summary>
    public bool getIsBonusFull()
    {
        return isBonusFull;
    }

    public void setIsBonusFull(bool isBonusFull)
    {
        this.isBonusFull = isBonusFull;
    }

    public int getBonusCount()
    {
        return bonusCount;
    }

    public void setBonusCount(int bonusCount)
    {
        this.bonusCount = bonusCount;
    }

    /// <summary>
    /// The string-table id of why the spins stopped.
    /// </summary>
    public int getStopReason()
    {
        return stopReason;
    }

    public void setStopReason(int stopReason)
    {
        this.stopReason = stopReason;
    }

    /// <summary>
    /// Money is sent as text, as the other coin values.
    /// </summary>
    public string getStartMoney()
    {
        return startMoney;
    }

    public void setStartMoney(string startMoney)
    {
        this.startMoney = startMoney;
    }

    public string getMaxSingleSpinScore()
    {
        return maxSingleSpinScore;
    }

    public void setMaxSingleSpinScore(string maxSingleSpinScore)
    {
        this.maxSingleSpinScore = maxSingleSpinScore;
    }

    public string getGain()
    {
        return gain;
    }

    public void setGain(string gain)
    {
        this.gain = gain;
    }

    public string getStopMoney()
    {
        return stopMoney;
    }

    public void setStopMoney(string stopMoney)
    {
        this.stopMoney = stopMoney;
    }
}
