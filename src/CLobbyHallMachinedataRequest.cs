/// <summary>
/// Asks the lobby for a game's hall list, from one page to another.
/// </summary>
public class CLobbyHallMachinedataRequest
{
    private string gamename;
    private int pageFrom;
    private int pageTo;

    public CLobbyHallMachinedataRequest()
    {
    }

    public string getGamename()
    {
        return gamename;
    }

    public void setGamename(string gamename)
    {
        this.gamename = gamename;
    }

    public int getPageFrom()
    {
        return pageFrom;
    }

    public void setPageFrom(int pageFrom)
    {
        this.pageFrom = pageFrom;
    }

    public int getPageTo()
    {
        return pageTo;
    }

    public void setPageTo(int pageTo)
    {
        this.pageTo = pageTo;
    }
}
