/// <summary>
/// A red envelope built in a chat group, sent to everyone in it: who built it, its id, start and
/// expiry times, its number of bags and the total money.
/// </summary>
public class HonboBuildResponse
{
    private int errorCode;
    private string nickname;
    private string honboid;
    private long starttime;
    private long expiretime;
    private int honbosize;
    private int totalmoney;

    public HonboBuildResponse()
    {
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public string getNickname()
    {
        return nickname;
    }

    public void setNickname(string nickname)
    {
        this.nickname = nickname;
    }

    public string getHonboid()
    {
        return honboid;
    }

    public void setHonboid(string honboid)
    {
        this.honboid = honboid;
    }

    public long getStarttime()
    {
        return starttime;
    }

    public void setStarttime(long starttime)
    {
        this.starttime = starttime;
    }

    public long getExpiretime()
    {
        return expiretime;
    }

    public void setExpiretime(long expiretime)
    {
        this.expiretime = expiretime;
    }

    public int getHonbosize()
    {
        return honbosize;
    }

    public void setHonbosize(int honbosize)
    {
        this.honbosize = honbosize;
    }

    public int getTotalmoney()
    {
        return totalmoney;
    }

    public void setTotalmoney(int totalmoney)
    {
        this.totalmoney = totalmoney;
    }
}
