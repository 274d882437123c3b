/// <summary>
/// Holds two strings, an openid and a serverid; both are null after construction until their
/// setters run, and there is no other logic.
/// </summary>
public class CRefreshImmedicateAuthDataRequest
{
    private string openid;
    private string serverid;

    public CRefreshImmedicateAuthDataRequest()
    {
    }

    public string getServerid()
    {
        return serverid;
    }

    public void setServerid(string serverid)
    {
        this.serverid = serverid;
    }

    public string getOpenid()
    {
        return openid;
    }

    public void setOpenid(string openid)
    {
        this.openid = openid;
    }
}
