/// <summary>
/// The result of logging into a zone, the server time and, when the zone sends it, the player.
/// </summary>
public class SPlayerLoginZoneResult
{
    private int result;
    private long serverTime;
    private SSimplePlayer player;

    public SPlayerLoginZoneResult()
    {
    }

    public int getResult()
    {
        return result;
    }

    public void setResult(int result)
    {
        this.result = result;
    }

    public long getServerTime()
    {
        return serverTime;
    }

    public void setServerTime(long serverTime)
    {
        this.serverTime = serverTime;
    }

    public SSimplePlayer getPlayer()
    {
        return player;
    }

    public void setPlayer(SSimplePlayer player)
    {
        this.player = player;
    }
}
