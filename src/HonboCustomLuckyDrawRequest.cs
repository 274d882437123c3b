/// <summary>
/// Draws one bag of a player's red envelope in a chat group.
/// </summary>
public class HonboCustomLuckyDrawRequest
{
    private int groupid;
    private string honboid;

    public HonboCustomLuckyDrawRequest()
    {
    }

    public HonboCustomLuckyDrawRequest(int groupid, string honboid)
    {
        this.groupid = groupid;
        this.honboid = honboid;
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
}
