/// <summary>
/// Builds a red envelope in a chat group: the number of bags, the money in each bag, the group and
/// the bank password that pays for it.
/// </summary>
public class HonboBuildRequest
{
    private int honbosize;
    private int money;
    private int groupid;
    private string password;

    public HonboBuildRequest()
    {
    }

    public HonboBuildRequest(int honbosize, int money, int groupid, string password)
    {
        this.honbosize = honbosize;
        this.money = money;
        this.groupid = groupid;
        this.password = password;
    }

    public int getHonbosize()
    {
        return honbosize;
    }

    public void setHonbosize(int honbosize)
    {
        this.honbosize = honbosize;
    }

    public int getMoney()
    {
        return money;
    }

    public void setMoney(int money)
    {
        this.money = money;
    }

    public int getGroupid()
    {
        return groupid;
    }

    public void setGroupid(int groupid)
    {
        this.groupid = groupid;
    }

    public string getPassword()
    {
        return password;
    }

    public void setPassword(string password)
    {
        this.password = password;
    }
}
