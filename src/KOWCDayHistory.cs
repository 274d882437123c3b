/// <summary>
/// One day of a KOWC machine's history: bonus rounds, spins, total bet and total payout.
/// </summary>
public class KOWCDayHistory : ISlotHistory
{
    private long date;
    private int bounscount;
    private int spin;
    private long totalbet;
    private long payout;

    /// <summary>
    /// A day as the server sends it: its start (seconds), bonus rounds, spins, bet and payout.
    /// </summary>
    public KOWCDayHistory(long date, int bounscount, int spin, long totalbet, long payout)
    {
        this.date = date;
        this.bounscount = bounscount;
        this.spin = spin;
        this.totalbet = totalbet;
        this.payout = payout;
    }

    public int getBounscount()
    {
        return bounscount;
    }

    public int getSpin()
    {
        return spin;
    }

    public long getTotalbet()
    {
        return totalbet;
    }

    public long getPayout()
    {
        return payout;
    }

    /// <summary>
    /// The day, turned from the server's time to its time zone as the other histories do.
    /// </summary>
    public string getDate()
    {
        return TimerManager.instance.transDateTime(date, LoginConfig.serverTimeZone, 10000 * 1000).ToString();
    }
}
