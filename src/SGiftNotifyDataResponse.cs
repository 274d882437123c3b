using System.Collections.Generic;

/// <summary>
/// The player's gifts: those under way (each at the stage its exchange has reached) and the
/// finished ones.
/// </summary>
public class SGiftNotifyDataResponse
{
    private int errorCode;
    private List<NotifyData> notifyList;
    private List<NotifyData> recordList;

    public SGiftNotifyDataResponse()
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

    public List<NotifyData> getNotifyList()
    {
        return notifyList;
    }

    public void setNotifyList(List<NotifyData> notifyList)
    {
        this.notifyList = notifyList;
    }

    public List<NotifyData> getRecordList()
    {
        return recordList;
    }

    public void setRecordList(List<NotifyData> recordList)
    {
        this.recordList = recordList;
    }
}
