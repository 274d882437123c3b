/*
 * One row of slot history: timestamp, unopened count, spin count, payout and total bet, returned
 * through the ISlotHistory getters.
 */
using UnityEngine;
public class SimpleHistoryData : ISlotHistory {

	public long time;
	public long topUnopen;
	public int totalSpin;
	public long payout;
	public long totalbet;

    public int getBounscount()
    {
        // topUnopen is a long, so values outside the int range wrap in this cast.
        return (int)topUnopen;
    }

    public string getDate()
    {
        // The date is converted with the server's time zone and formatted with DateTime's default
        // ToString, so the text follows the device's culture.
        System.DateTime dt = TimerManager.instance.transDateTime(time, LoginConfig.serverTimeZone, 10000 * 1000);
        Debug.Log(dt);
        return dt.ToString();
    }

    public long getPayout()
    {
        return payout;
    }

    public int getSpin()
    {
        return totalSpin;
    }

    public long getTotalbet()
    {
        return totalbet;
    }
}
