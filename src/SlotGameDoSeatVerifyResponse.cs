using System.Collections.Generic;

/// <summary>
/// The seat check reply of the games that share it: the machine's reels and its unfull count.
/// </summary>
public class SlotGameDoSeatVerifyResponse : ISlotGameDoSeatVerifyResponse
{
    private List<int> symbol;
    private int unfull;

    public SlotGameDoSeatVerifyResponse()
    {
    }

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
}
