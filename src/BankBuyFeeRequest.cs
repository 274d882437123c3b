/// <summary>
/// Buys a bank fee period with points; type picks the period (4 is the weekly fee).
/// </summary>
public class BankBuyFeeRequest
{
    public int type;
}
