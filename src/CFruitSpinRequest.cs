/*
 * Spin request that carries a bet count, a FruitOption of stop and play settings, and an item
 * serial number on top of SlotBasicGameMessageRequest's fields.
 */
using UCSS;

public class CFruitSpinRequest : SlotBasicGameMessageRequest
{
    private string itemSn;

    public void setItemSn(string itemSn)
    {
        this.itemSn = itemSn;
    }


    private int betcount;
    /// <summary>
    /// Held by reference, so changes made to the FruitOption after setOption also show up in this
    /// request.
    /// </summary>
    private FruitOption option;

    public int getBetcount()
    {
        return betcount;
    }

    public void setBetcount(int betcount)
    {
        this.betcount = betcount;
    }


    public FruitOption getOption()
    {
        return option;
    }

    public void setOption(FruitOption option)
    {
        this.option = option;
    }
}
