/// <summary>
/// One game of the lobby: its game type, whether it shows, its icon (0 coming soon, 1 maintenance,
/// 2 open), its tip (1 new, 2 hot, 3 recommended, 4 activity) and its opening time.
/// </summary>
public class SHallTypeData
{
    private string gameType;
    private bool open;
    private int icon;
    private int tip;
    private long openTime;

    public SHallTypeData()
    {
    }

    public string getGameType()
    {
        return gameType;
    }

    public void setGameType(string gameType)
    {
        this.gameType = gameType;
    }

    public bool isOpen()
    {
        return open;
    }

    public void setOpen(bool open)
    {
        this.open = open;
    }

    public int getIcon()
    {
        return icon;
    }

    public void setIcon(int icon)
    {
        this.icon = icon;
    }

    public int getTip()
    {
        return tip;
    }

    public void setTip(int tip)
    {
        this.tip = tip;
    }

    public long getOpenTime()
    {
        return openTime;
    }

    public void setOpenTime(long openTime)
    {
        this.openTime = openTime;
    }
}
