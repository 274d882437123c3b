/// <summary>
/// The player's open id for the certification page.
/// </summary>
public class SOPIDResponse
{
    private int errorCode;
    private string opID;

    public SOPIDResponse()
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

    public string getOpID()
    {
        return opID;
    }

    public void setOpID(string opID)
    {
        this.opID = opID;
    }
}
