/// <summary>
/// Pairs an item id string with an int count. They start as null and 0, and negative counts are not
/// checked.
/// </summary>
public class ItemField
{
    private string itemId;
    private int count;

    public ItemField()
    {
    }

    public string getItemId()
    {
        return itemId;
    }

    public void setItemId(string itemId)
    {
        this.itemId = itemId;
    }

    public int getCount()
    {
        return count;
    }

    public void setCount(int count)
    {
        this.count = count;
    }
}
