using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spin reply of the Magic slot. The screen is 18 symbol ids in Response.order (rows from the
/// top, five cells a row, the last row only at columns 0, 2 and 4); the lines index that list. The
/// score, a whole number in text, is everything the spin pays: its lines and its bonus rounds. The
/// reply also carries the machine's unfull count and the machine history after this spin (today's
/// day first, the current unopened count first).
/// </summary>
public class SMAGICSpinResponse : ISpinResponseHistory, IErrorCode
{
    private int errorCode;
    private List<int> screensymbol;
    private MAGICLineResult line;
    private MAGICBounsResult bouns;
    private string score = "0";
    private int unfullCount;
    private List<SimpleHistoryData> history;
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
    /// Null when no line pays.
    /// </summary>
    public MAGICLineResult getLine()
    {
        return line;
    }

    public void setLine(MAGICLineResult line)
    {
        this.line = line;
    }

    /// <summary>
    /// Null when no bonus round is triggered.
    /// </summary>
    public MAGICBounsResult getBouns()
    {
        return bouns;
    }

    public void setBouns(MAGICBounsResult bouns)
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

    public void setHistory(List<SimpleHistoryData> history)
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
