using System.Collections.Generic;

/// <summary>
/// The Quanotra seat check: the prizes left in the hall's pool, the draws made so far and the
/// hall's latest winners.
/// </summary>
public class SQuanotraDoSeatVerifyResponse : ISlotGameDoSeatVerifyResponse
{
    private List<QuanotraDrawResult> restOfItems;
    private int drawCount;
    private List<MarqueeTextContainer> hallRecords;

    public List<QuanotraDrawResult> getRestOfItems()
    {
        return restOfItems;
    }

    public void setRestOfItems(List<QuanotraDrawResult> restOfItems)
    {
        this.restOfItems = restOfItems;
    }

    public int getDrawCount()
    {
        return drawCount;
    }

    public void setDrawCount(int drawCount)
    {
        this.drawCount = drawCount;
    }

    public List<MarqueeTextContainer> getHallRecords()
    {
        return hallRecords;
    }

    public void setHallRecords(List<MarqueeTextContainer> hallRecords)
    {
        this.hallRecords = hallRecords;
    }
}
