/// <summary>
/// Spin request of the ZCJB slot: the bet count, the auto-play options and the serial of the game
/// card in use, if any.
/// </summary>
public class CZCJBSpinRequest : SlotBasicGameMessageRequest
{
    private int betcount;
    private ZCJBOption option;
    private string itemSn;

    public int getBetcount()
    {
        return betcount;
    }

    public void setBetcount(int betcount)
    {
        this.betcount = betcount;
    }

    public ZCJBOption getOption()
    {
        return option;
    }

    public void setOption(ZCJBOption option)
    {
        this.option = option;
    }

    public string getItemSn()
    {
        return itemSn;
    }

    public void setItemSn(string itemSn)
    {
        this.itemSn = itemSn;
    }
}
