using System.Collections.Generic;

/// <summary>
/// The Warship seat check: the machine's 30 symbols (5 reels of 6, reel by reel), the spins since
/// its last bonus, the rows of the two farms at the last bet, and the game card in use.
/// </summary>
public class SWARSHIPDoSeatVerifyResponse : ISlotGameDoSeatVerifyResponse
{
    private List<int> symbol;
    private int unfull;
    private List<int> lastBetFrames;
    private string useItemId;

    public List<int> getSymbol()
    {
        return symbol;
    }

    public void setSymbol(List<int> symbol)
    {
        this.symbol = symbol;
    }

    public int getUnfull()
    {
        return unfull;
    }

    public void setUnfull(int unfull)
    {
        this.unfull = unfull;
    }

    public List<int> getLastBetFrames()
    {
        return lastBetFrames;
    }

    public void setLastBetFrames(List<int> lastBetFrames)
    {
        this.lastBetFrames = lastBetFrames;
    }

    public string getUseItemId()
    {
        return useItemId;
    }

    public void setUseItemId(string useItemId)
    {
        this.useItemId = useItemId;
    }
}
