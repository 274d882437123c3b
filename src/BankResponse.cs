/// <summary>
/// The bank's answer: the gold now in the bank (a string, as the bank page gives it), and after
/// too many wrong passwords the time until the bank opens again. Point exchanges and fee purchases
/// also carry the new VIP level and experience, the cash points left and the fee's end time.
/// </summary>
public class BankResponse : IBankResponse
{
    public int errorCode;
    public string bankGold;
    public long disableTime;
    public int vip;
    public long vipExp;
    public long accountCashPoint;
    public long endTime;

    public int GetErrorCode()
    {
        return errorCode;
    }

    public int GetVip()
    {
        return vip;
    }

    public long GetVipExp()
    {
        return vipExp;
    }

    public long GetAccountCashPoint()
    {
        return accountCashPoint;
    }

    public long GetEndTime()
    {
        return endTime;
    }
}
