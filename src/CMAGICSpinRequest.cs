/// <summary>
/// Spin request of the Magic slot: the bet count, the auto-play options and the serial of the game
/// card in use, if any.
/// </summary>
public class CMAGICSpinRequest : SlotBasicGameMessageRequest
{
    private int betcount;
    private MAGICOption option;
    private string itemSn;

    public int getBetcount()
    {
        return betcount;
    }

    public void setBetcount(int betcount)
    {
        this.betcount = betcount;
    }

    public MAGICOption getOption()
    {
        return option;
    }

    public void setOption(MAGICOption option)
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
