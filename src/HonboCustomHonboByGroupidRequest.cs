/// <summary>
/// Asks for the red envelopes still open in a chat group.
/// </summary>
public class HonboCustomHonboByGroupidRequest
{
    private int groupid;

    public HonboCustomHonboByGroupidRequest()
    {
    }

    public HonboCustomHonboByGroupidRequest(int groupid)
    {
        this.groupid = groupid;
    }

    public int getGroupid()
    {
        return groupid;
    }

    public void setGroupid(int groupid)
    {
        this.groupid = groupid;
    }
}
