using System.Collections.Generic;

/// <summary>
/// The answer to C_BULLETIN_GET_LIST_REQUEST: the error code and the bulletins in force.
/// </summary>
public class SBulletinListResponse
{
    private int errorCode;
    private List<BulletinTitleInfo> bulletins;

    public SBulletinListResponse()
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

    public List<BulletinTitleInfo> getBulletins()
    {
        return bulletins;
    }

    public void setBulletins(List<BulletinTitleInfo> bulletins)
    {
        this.bulletins = bulletins;
    }
}
