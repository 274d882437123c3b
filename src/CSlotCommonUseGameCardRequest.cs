/// <summary>
/// Extends SlotBasicGameMessageRequest with one item serial string, which stays null until
/// setItemSn runs.
/// </summary>
public class CSlotCommonUseGameCardRequest : SlotBasicGameMessageRequest
{

    private string itemSn;

    public CSlotCommonUseGameCardRequest()
    {
    }
    public string getItemSn()
    {
        return itemSn;
    }

    public void setItemSn(string itemSn)
    {
        this.itemSn = itemSn;
    }
}
