using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The KOWC machine's history reply: the day rows (newest first) and the spin counts of the rounds
/// without a bonus, the current one first.
/// </summary>
public class SKOWCHistoryDataResponse : IHistoryDataResponse, IErrorCode
{
    private int errorCode;
    private List<int> unopen = new List<int>();
    private List<KOWCDayHistory> history = new List<KOWCDayHistory>();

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

    public IList getHistory()
    {
        return history;
    }

    public void setUnopen(List<int> obj)
    {
        unopen = obj;
    }

    /// <summary>
    /// The list must hold KOWCDayHistory rows.
    /// </summary>
    public void setHistory(IList obj)
    {
        history = new List<KOWCDayHistory>();
        foreach (KOWCDayHistory day in obj)
        {
            history.Add(day);
        }
    }

    /// <summary>
    /// Reverses a copy of the rows, so a list handed to setHistory keeps its order.
    /// </summary>
    public void setHistoryReverse()
    {
        List<KOWCDayHistory> reversed = new List<KOWCDayHistory>(history);
        reversed.Reverse();
        history = reversed;
    }
}
