/// <summary>
/// Stores seven values: honboid and nickname as strings, start and end times as longs, and count,
/// money and totalcount as ints. Each is behind a get/set pair with no checks.
/// </summary>
public class CustomSimpleData
{
    private string honboid;
    /// <summary>
    /// starttime and endtime are independent longs. Nothing here keeps endtime at or after
    /// starttime.
    /// </summary>
    private long starttime;
    private long endtime;
    /// <summary>
    /// count and totalcount are separate ints with no link enforced between them. A caller can set
    /// count above totalcount and nothing here objects.
    /// </summary>
    private int count;
    private string nickname;
    private int money;
    private int totalcount;

    public CustomSimpleData()
    {
    }

    public int getTotalcount()
    {
        return totalcount;
    }

    public void setTotalcount(int totalcount)
    {
        this.totalcount = totalcount;
    }

    public int getMoney()
    {
        return money;
    }

    public void setMoney(int money)
    {
        this.money = money;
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

    public long getEndtime()
    {
        return endtime;
    }

    public void setEndtime(long endtime)
    {
        this.endtime = endtime;
    }

    public int getCount()
    {
        return count;
    }

    public void setCount(int count)
    {
        this.count = count;
    }
}
