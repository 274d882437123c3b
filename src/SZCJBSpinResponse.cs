using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spin reply of the ZCJB slot. The screen is 20 symbol ids (1 to 13), reel by reel, four cells a
/// reel from the top (cell = reel * 4 + row). The score, a whole number in text, is everything the
/// spin pays: its ways and its free games. The reply also carries the machine's unfull count and
/// the machine history after this spin (today's day first, the current unopened count first).
/// </summary>
public class SZCJBSpinResponse : ISpinResponseHistory, IErrorCode
{
    private int errorCode;
    private List<int> screensymbol;
    private ZCJBWayResult way;
    private ZCJBBounsResult bouns;
    private string score = "0";
    private int unfullCount;
    private List<ZCJBDayHistory> history;
    private List<int> unopen;

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<int> getScreensymbol()
    {
        return screensymbol;
    }

    public void setScreensymbol(List<int> screensymbol)
    {
        this.screensymbol = screensymbol;
    }

    /// <summary>
    /// Null when the screen pays no way.
    /// </summary>
    public ZCJBWayResult getWay()
    {
        return way;
    }

    public void setWay(ZCJBWayResult way)
    {
        this.way = way;
    }

    /// <summary>
    /// Null when the spin triggers no free games.
    /// </summary>
    public ZCJBBounsResult getBouns()
    {
        return bouns;
    }

    public void setBouns(ZCJBBounsResult bouns)
    {
        this.bouns = bouns;
    }

    public string getScore()
    {
        return score;
    }

    public void setScore(string score)
    {
        this.score = score;
    }

    public int getUnfullCount()
    {
        return unfullCount;
    }

    public void setUnfullCount(int unfullCount)
    {
        this.unfullCount = unfullCount;
    }

    public IList getHistory()
    {
        return history;
    }

    public void setHistory(List<ZCJBDayHistory> history)
    {
        this.history = history;
    }

    public List<int> getUnopen()
    {
        return unopen;
    }

    public void setUnopen(List<int> unopen)
    {
        this.unopen = unopen;
    }
}
