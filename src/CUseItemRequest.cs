/// <summary>
/// Names the item serial to use and a target player name.
/// </summary>
public class CUseItemRequest
{
    private string useItemSn;
    private string targetPlayerName;

    /// <summary>
    /// Uses empty strings, not null, so a request built this way has both fields non-null.
    /// </summary>
    public CUseItemRequest()
    {
        useItemSn = string.Empty;
        targetPlayerName = string.Empty;
    }

    /// <summary>
    /// Stores the arguments exactly as given, including null.
    /// </summary>
    public CUseItemRequest(string itemSn, string targetName)
    {
        useItemSn = itemSn;
        targetPlayerName = targetName;
    }

    public string getUseItemSn()
    {
        return useItemSn;
    }

    public void setUseItemSn(string useItemSn)
    {
        this.useItemSn = useItemSn;
    }

    public string getTargetPlayerName()
    {
        return targetPlayerName;
    }

    public void setTargetPlayerName(string targetPlayerName)
    {
        this.targetPlayerName = targetPlayerName;
    }
}
