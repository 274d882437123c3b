/// <summary>
/// The bank gold after a rebate or reward was collected into it.
/// </summary>
public class SGetRebateCoinResponse
{
    public int errorCode;
    public string bankGold;
}
