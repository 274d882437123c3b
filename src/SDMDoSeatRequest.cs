/// <summary>
/// The doorman's seat request of the games that have no seat request of their own. The gain rate id
/// is set by DoSeat through IGainRateID.
/// </summary>
public class SDMDoSeatRequest : SlotBasicDMMessageRequest, IQuickEnterSeat, IGainRateID
{
    private bool quickEnterSeat;
    private int gainRateID;

    public bool isQuickEnterSeat()
    {
        return quickEnterSeat;
    }

    public void setQuickEnterSeat(bool quickEnterSeat)
    {
        this.quickEnterSeat = quickEnterSeat;
    }

    public int getGainRateID()
    {
        return gainRateID;
    }

    public void setGainRateID(int gainRateID)
    {
        this.gainRateID = gainRateID;
    }
}
