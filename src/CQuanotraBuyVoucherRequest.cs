/// <summary>
/// Buys count vouchers of the hall, paid with the player's money at the hall's voucher price.
/// </summary>
public class CQuanotraBuyVoucherRequest : SlotBasicGameMessageRequest
{
    private int count;

    public int getCount()
    {
        return count;
    }

    public void setCount(int count)
    {
        this.count = count;
    }
}
