using System.Collections.Generic;

/// <summary>
/// Spin reply of the KOWC (Xiang) slot: the 15 symbols, one a reel (counted from 1, as
/// XiangSlotMechine.SpinStop takes them), the reels of the win (0 to 14), which play, and the
/// score that the spin pays.
/// </summary>
public class SKOWCSpinResponse : IErrorCode
{
    private int errorCode;
    private List<int> symbol;
    private List<int> winReels;
    private int score;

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

    public List<int> getWinReels()
    {
        return winReels;
    }

    public void setWinReels(List<int> winReels)
    {
        this.winReels = winReels;
    }

    public int getScore()
    {
        return score;
    }

    public void setScore(int score)
    {
        this.score = score;
    }
}
