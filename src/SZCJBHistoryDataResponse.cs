using System.Collections;
using System.Collections.Generic;

/// <summary>
/// History reply of a ZCJB machine: the days, newest first, and the unopened counts, the current
/// one first.
/// </summary>
public class SZCJBHistoryDataResponse : IHistoryDataResponse, IErrorCode
{
    private int errorCode;
    private List<ZCJBDayHistory> history = new List<ZCJBDayHistory>();
    private List<int> unopen = new List<int>();

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<int> getUnopen()
    {
        return unopen;
    }

    public void setUnopen(List<int> obj)
    {
        unopen = obj;
    }

    public IList getHistory()
    {
        return history;
    }

    /// <summary>
    /// Takes any list of ZCJBDayHistory entries.
    /// </summary>
    public void setHistory(IList obj)
    {
        history = new List<ZCJBDayHistory>();
        foreach (object day in obj)
        {
            history.Add((ZCJBDayHistory)day);
        }
    }

    public void setHistoryReverse()
    {
        List<ZCJBDayHistory> list = new List<ZCJBDayHistory>(history);
        list.Reverse();
        history = list;
    }
}
