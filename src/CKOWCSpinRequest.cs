/// <summary>
/// Spin request of the KOWC (Xiang) slot: the bet count of the slot menu.
/// </summary>
public class CKOWCSpinRequest : SlotBasicGameMessageRequest
{
    private int betcount;

    public int getBetcount()
    {
        return betcount;
    }

    public void setBetcount(int betcount)
    {
        this.betcount = betcount;
    }
}
