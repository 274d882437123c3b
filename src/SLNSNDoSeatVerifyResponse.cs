using System.Collections.Generic;

/// <summary>
/// The LNSN zone's answer to the seat check: the machine's reels and unfull count as the shared
/// answer has them, the dragons on the reels and the item that the seat plays with.
/// </summary>
public class SLNSNDoSeatVerifyResponse : SlotGameDoSeatVerifyResponse
{
    private List<LNSNDragonInfo> dragon;
    private string useItemId;

    public List<LNSNDragonInfo> getDragon()
    {
        return dragon;
    }

    public void setDragon(List<LNSNDragonInfo> dragon)
    {
        this.dragon = dragon;
    }

    public string getUseItemId()
    {
        return useItemId;
    }

    public void setUseItemId(string useItemId)
    {
        this.useItemId = useItemId;
    }
}
