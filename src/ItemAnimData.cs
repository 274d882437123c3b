/// <summary>
/// One item effect queued on ItemAnimUI: the item, the player who used it, and how it shows. With
/// usecardplay the item is shown as a card (IsSpinReward: as a spin reward) with ItemValue as its
/// amount; otherwise its own animation plays.
/// </summary>
public class ItemAnimData
{
    public string ItemID;
    public string SourcePlayerName;
    public bool usecardplay;
    public int ItemValue;
    public bool IsSpinReward;

    public ItemAnimData(string itemID, string sourcePlayerName, bool usecardplay, int itemValue, bool isSpinReward)
    {
        ItemID = itemID;
        SourcePlayerName = sourcePlayerName;
        this.usecardplay = usecardplay;
        ItemValue = itemValue;
        IsSpinReward = isSpinReward;
    }
}
