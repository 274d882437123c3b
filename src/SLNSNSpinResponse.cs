using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spin reply of the LNSN slot. The screen is 25 symbol ids (LNSN_SMB), five a reel (cell = reel
/// * 5 + row; a reel shows as many rows as its grid size, 3,4,5,4,3, and the rest are 0). The
/// dragons (one a reel) say which reels turn wild. The score is everything the spin pays: its ways
/// and its bonus rounds. The machine history after this spin comes with it (today's day first,
/// the current unopened count first).
/// </summary>
public class SLNSNSpinResponse : IErrorCode, ISpinResponseHistory
{
    private int errorCode;
    private List<int> screensymbol;
    private List<LNSNDragonInfo> dragon;
    private List<LNSNBingoWay> way;
    private LNSNBounsResult bouns;
    private int score;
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

    public List<LNSNDragonInfo> getDragon()
    {
        return dragon;
    }

    public void setDragon(List<LNSNDragonInfo> dragon)
    {
        this.dragon = dragon;
    }

    public List<LNSNBingoWay> getWay()
    {
        return way;
    }

    public void setWay(List<LNSNBingoWay> way)
    {
        this.way = way;
    }

    /// <summary>
    /// Null when the spin triggers no bonus game.
    /// </summary>
    public LNSNBounsResult getBouns()
    {
        return bouns;
    }

    public void setBouns(LNSNBounsResult bouns)
    {
        this.bouns = bouns;
    }

    public int getScore()
    {
        return score;
    }

    public void setScore(int score)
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
