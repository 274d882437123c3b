/// <summary>
/// The player's cash after a recharge bonus.
/// </summary>
public class SAccountCashBonusMessage
{
    public long cashValue;
}
