using System.Collections.Generic;

/// <summary>
/// The winners of an official red envelope, shown as scrolling text.
/// </summary>
public class HonboOfficialBulletResponse
{
    private int errorCode;
    private List<OfficialDrawData> list;

    public HonboOfficialBulletResponse()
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

    public List<OfficialDrawData> getList()
    {
        return list;
    }

    public void setList(List<OfficialDrawData> list)
    {
        this.list = list;
    }
}
