/// <summary>
/// The deposit page: the player's cash and the end times of the monthly and weekly fees.
/// </summary>
public class SRechargePageResponse
{
    public int errorCode;
    public long cashPoint;
    public long monthlyFeeEndTime;
    public long weeklyFeeEndTime;
}
