using System.Collections.Generic;

/// <summary>
/// A Warship spin's result: the 30 symbols (reel by reel, 6 a reel, top first), the winning lines
/// as the cells they cross (the first leftLineCount run from the left reel, the others from the
/// right), the score won and the spins since the last bonus.
/// </summary>
public class SWARSHIPSpinResponse : IErrorCode
{
    private int errorCode;
    private List<int> symbol;
    private List<List<int>> winLines;
    private int leftLineCount;
    private int score;
    private int unfull;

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
}
