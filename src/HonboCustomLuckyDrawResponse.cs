/// <summary>
/// One bag drawn from a group's red envelope: the group, the envelope, the bags left, who drew it
/// and the money won.
/// </summary>
public class HonboCustomLuckyDrawResponse
{
    private int errorCode;
    /// <summary>
    /// groupid and honboid are the same pair HonboCustomLuckyDrawRequest sends, so a reply can be
    /// tied to the envelope drawn.
    /// </summary>
    private int groupid;
    private string honboid;
    private int honbocount;
    /// <summary>
    /// The name of whoever drew, not necessarily the local player.
    /// </summary>
    private string nickname;
    /// <summary>
    /// Money in this one bag; HonboBuildResponse's totalmoney holds the whole envelope's sum.
    /// </summary>
    private int money;

    /// <summary>
    /// No constructor takes values, so each field stays 0 or null until its setter runs.
    /// </summary>
    public HonboCustomLuckyDrawResponse()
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

    public int getGroupid()
    {
        return groupid;
    }

    public void setGroupid(int groupid)
    {
        this.groupid = groupid;
    }

    public string getHonboid()
    {
        return honboid;
    }

    public void setHonboid(string honboid)
    {
        this.honboid = honboid;
    }

    public int getHonbocount()
    {
        return honbocount;
    }

    public void setHonbocount(int honbocount)
    {
        this.honbocount = honbocount;
    }

    public string getNickname()
    {
        return nickname;
    }

    public void setNickname(string nickname)
    {
        this.nickname = nickname;
    }

    public int getMoney()
    {
        return money;
    }

    public void setMoney(int money)
    {
        this.money = money;
    }
}
