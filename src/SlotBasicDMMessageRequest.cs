/// <summary>
/// Base of the doorman (lobby side) requests of a slot machine: hall type, game name and seat id.
/// </summary>
public class SlotBasicDMMessageRequest : IMessageRequest, ISlotBasicDMMessageRequest
{
    private string halltype;
    private string gamename;
    private string seatid;

    public SlotBasicDMMessageRequest()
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

    public string getGamename()
    {
        return gamename;
    }

    public void setGamename(string gamename)
    {
        this.gamename = gamename;
    }

    public string getSeatid()
    {
        return seatid;
    }

    public void setSeatid(string seatid)
    {
        this.seatid = seatid;
    }

    void ISlotBasicDMMessageRequest.setSeatId(string seatId)
    {
        this.seatid = seatId;
    }
}
