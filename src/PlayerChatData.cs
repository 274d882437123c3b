/// <summary>
/// A player in a chat player list: a public channel's players (with what the player has just done,
/// PlayerStatus) or a group's members (with their state, PlayerChatStatusType, and the time they
/// were last online: 0 for never, -1 for unknown).
/// </summary>
public class PlayerChatData
{
    private string name;
    private string facephoto;
    private int channelID;
    private int playerStatus;
    private int level;
    private int vip;
    private string goldCoin;
    private bool isOnline;
    private long time;

    public PlayerChatData()
    {
    }

    public string getName()
    {
        return name;
    }

    public string getFacephoto()
    {
        return facephoto;
    }

    public int getChannelID()
    {
        return channelID;
    }

    public int getPlayerStatus()
    {
        return playerStatus;
    }

    public int getLevel()
    {
        return level;
    }

    public int getVip()
    {
        return vip;
    }

    public string getGoldCoin()
    {
        return goldCoin;
    }

    public bool isIsOnline()
    {
        return isOnline;
    }

    public long getTime()
    {
        return time;
    }
}
