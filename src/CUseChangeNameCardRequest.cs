/// <summary>
/// Holds an item serial and a name string; both are null after construction until their setters
/// run.
/// </summary>
public class CUseChangeNameCardRequest
{
    private string itemSn;
    private string name;

    public CUseChangeNameCardRequest()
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

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }
}
