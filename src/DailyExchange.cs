/// <summary>
/// One gold change: a way code, change and result amounts as strings, and a time.
/// </summary>
public class DailyExchange
{
    public int changeWay;
    public string goldChangeValue;
    public string goldAfterChange;
    public long time;
}
