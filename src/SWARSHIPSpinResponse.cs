using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A Warship spin's result: the 30 symbols (reel by reel, 6 a reel, top first), the winning lines
/// as the cells they cross (the first leftLineCount run from the left reel, the others from the
/// right), the score won, the spins since the last bonus and the machine history after this spin
/// (today's day first, the current unopened count first).
/// </summary>
public class SWARSHIPSpinResponse : IErrorCode, ISpinResponseHistory
{
    private int errorCode;
    private List<int> symbol;
    private List<List<int>> winLines;
    private int leftLineCount;
    private int score;
    private int unfull;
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

    public List<int> getSymbol()
    {
        return symbol;
    }

    public void setSymbol(List<int> symbol)
    {
        this.symbol = symbol;
    }

    public List<List<int>> getWinLines()
    {
        return winLines;
    }

    public void setWinLines(List<List<int>> winLines)
    {
        this.winLines = winLines;
    }

    public int getLeftLineCount()
    {
        return leftLineCount;
    }

    public void setLeftLineCount(int leftLineCount)
    {
        this.leftLineCount = leftLineCount;
    }

    public int getScore()
    {
        return score;
    }

    public void setScore(int score)
    {
        this.score = score;
    }

    public int getUnfull()
    {
        return unfull;
    }

    public void setUnfull(int unfull)
    {
        this.unfull = unfull;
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
