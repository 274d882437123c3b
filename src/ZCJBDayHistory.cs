/// <summary>
/// One day of a ZCJB machine's history: the free-game triggers, the spins, the money bet and the
/// money paid.
/// </summary>
public class ZCJBDayHistory : ISlotHistory
{
    private string date;
    private int bounscount;
    private int spin;
    private long totalbet;
    private long payout;

    public string getDate()
    {
        return date;
    }

    public void setDate(string date)
    {
        this.date = date;
    }

    public int getBounscount()
    {
        return bounscount;
    }

    public void setBounscount(int bounscount)
    {
        this.bounscount = bounscount;
    }

    public int getSpin()
    {
        return spin;
    }

    public void setSpin(int spin)
    {
        this.spin = spin;
    }

    public long getTotalbet()
    {
        return totalbet;
    }

    public void setTotalbet(long totalbet)
    {
        this.totalbet = totalbet;
    }

    public long getPayout()
    {
        return payout;
    }

    public void setPayout(long payout)
    {
        this.payout = payout;
    }
}
