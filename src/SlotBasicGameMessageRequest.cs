/// <summary>
/// Base of the requests sent to a game's zone: hall type, seat id and the currency that the seat
/// plays with.
/// </summary>
public class SlotBasicGameMessageRequest : IMessageRequest, ISlotBasicGameMessageRequest
{
    private string halltype;
    private string seatid;
    private int currencyid;

    public SlotBasicGameMessageRequest()
    {
    }

    public string getHalltype()
    {
        return halltype;
    }

    public void setHalltype(string halltype)
    {
        this.halltype = halltype;
    }

    public string getSeatid()
    {
        return seatid;
    }

    public void setSeatid(string seatid)
    {
        this.seatid = seatid;
    }

    public int getCurrencyid()
    {
        return currencyid;
    }

    public void setCurrencyid(int currencyid)
    {
        this.currencyid = currencyid;
    }

    void ISlotBasicGameMessageRequest.setSeatId(string seatId)
    {
        this.seatid = seatId;
    }
}
