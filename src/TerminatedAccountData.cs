/// <summary>
/// A suspended player: the name, the reason and the start and end times; an end time of -1 has no
/// end.
/// </summary>
public class TerminatedAccountData
{
    private string playerName;
    private string reason;
    private long startTime;
    private long endTime;

    public TerminatedAccountData()
    {
    }

    public string getPlayerName()
    {
        return playerName;
    }

    public void setPlayerName(string playerName)
    {
        this.playerName = playerName;
    }

    public string getReason()
    {
        return reason;
    }

    public void setReason(string reason)
    {
        this.reason = reason;
    }

    public long getStartTime()
    {
        return startTime;
    }

    public void setStartTime(long startTime)
    {
        this.startTime = startTime;
    }

    public long getEndTime()
    {
        return endTime;
    }

    public void setEndTime(long endTime)
    {
        this.endTime = endTime;
    }
}
