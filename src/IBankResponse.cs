/// <summary>
/// Reads a bank reply's error code, VIP level and experience, account cash point and end time.
/// </summary>
public interface IBankResponse
{

    int GetErrorCode();

	int GetVip();
    
	long GetVipExp();
    
	long GetAccountCashPoint();

	long GetEndTime();
}
