/// <summary>
/// One line of the hall's winner marquee: who won and the item won.
/// </summary>
public class MarqueeTextContainer
{
    private string name;
    private SSimpleItem item;

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public SSimpleItem getItem()
    {
        return item;
    }

    public void setItem(SSimpleItem item)
    {
        this.item = item;
    }
}
