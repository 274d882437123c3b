/// <summary>
/// Adds nothing to ItemBasic; its constructor only copies the given basic item.
/// </summary>
public class ItemChannelBroadcastCard : ItemBasic
{

    public ItemChannelBroadcastCard(ItemBasic basic)
        : base(basic)
    {
    }

}
