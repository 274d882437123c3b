/// <summary>
/// Spin request of the LNSN slot: the bet count, the auto-play options and the serial of the game
/// card in use, if any.
/// </summary>
public class CLNSNSpinRequest : SlotBasicGameMessageRequest
{
    private int betcount;
    private SlotOptionBase option;
    private string itemSn;

    public int getBetcount()
    {
        return betcount;
    }

    public void setBetcount(int betcount)
    {
        this.betcount = betcount;
    }

    public SlotOptionBase getOption()
    {
        return option;
    }

    public void setOption(SlotOptionBase option)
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
