using System.Collections.Generic;

/// <summary>
/// One Warship spin: the bet on each farm and the row (0 to 3) that each of the two farms covers.
/// </summary>
public class CWARSHIPSpinRequest : SlotBasicGameMessageRequest
{
    private int betcount;
    private List<int> farms;

    public int getBetcount()
    {
        return betcount;
    }

    public void setBetcount(int betcount)
    {
        this.betcount = betcount;
    }

    public List<int> getFarms()
    {
        return farms;
    }

    public void setFarms(List<int> farms)
    {
        this.farms = farms;
    }
}
