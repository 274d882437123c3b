using System;

/// <summary>
/// Wraps a date value that is converted from a DateTime.
/// </summary>
public class DailyExchangeRequest
{
    public long date;

    /// <summary>
    /// The time is converted using the local zone from LoginConfig and a factor of 10000 through
    /// TimerManager.
    /// </summary>
    public static DailyExchangeRequest getData(DateTime time)
    {
        DailyExchangeRequest response = new DailyExchangeRequest();
        response.date = TimerManager.instance.transLongTime(time, LoginConfig.localTimeZone, 10000);


        return response;
    }
}
