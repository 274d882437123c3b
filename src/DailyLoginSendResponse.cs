/// <summary>
/// Reply holding an int error code and a flag read through isGetItem; both default to 0 and false
/// until set.
/// </summary>
public class DailyLoginSendResponse
{
    private int errorCode;
    private bool getItem;

    public DailyLoginSendResponse()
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

    public bool isGetItem()
    {
        return getItem;
    }

    public void setGetItem(bool getItem)
    {
        this.getItem = getItem;
    }
}
