/// <summary>
/// One rebate or reward waiting in the bank: its RebateType, the day it belongs to, the downline
/// invite it came from and the coins, as a string.
/// </summary>
public class SRebateData
{
    public int type;
    public long belongsDate;
    public string downloadId;
    public string rebateCoins;
}
