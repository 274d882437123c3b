/// <summary>
/// One bank book entry: when, how (a BankMoneyChangeWayType), the day it belongs to, the downline
/// it came from, and the amounts as strings.
/// </summary>
public class SSimpleBankLog
{
    public long eventDate;
    public int changeWay;
    public long belongsDate;
    public string downlineName;
    public string bankGoldAfterChange;
    public string bankGoldChangeValue;
}
