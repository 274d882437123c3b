/// <summary>
/// Draws count cards of the hall, one voucher each: one for a flipped card, more for a fast draw.
/// </summary>
public class CQuanotraDrawRequest : SlotBasicGameMessageRequest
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
