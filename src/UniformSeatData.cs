/// <summary>
/// The seat that the player sits at, the same for every game: the seat id and the machine id.
/// </summary>
public class UniformSeatData
{
    private string seatId;
    private int machineid;

    public UniformSeatData()
    {
    }

    public string getSeatId()
    {
        return seatId;
    }

    public void setSeatId(string seatId)
    {
        this.seatId = seatId;
    }

    public int getMachineid()
    {
        return machineid;
    }

    public void setMachineid(int machineid)
    {
        this.machineid = machineid;
    }
}
