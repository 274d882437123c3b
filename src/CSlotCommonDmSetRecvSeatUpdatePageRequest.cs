/// <summary>
/// Adds a page number and a gain rate id to what SlotBasicDMMessageRequest provides; both ints
/// start at 0 and change only through their setters.
/// </summary>
public class CSlotCommonDmSetRecvSeatUpdatePageRequest : SlotBasicDMMessageRequest
{

    private int page;
    private int gainRateID;

    public CSlotCommonDmSetRecvSeatUpdatePageRequest()
    {
    }

    public int getPage()
    {
        return page;
    }

    public void setPage(int page)
    {
        this.page = page;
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
