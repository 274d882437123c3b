/// <summary>
/// Pairs an id string with an int count, both at their defaults until the setters run.
/// </summary>
public class UpdateItem
{

    private string id;
    private int count;

    public UpdateItem()
    {
    }
    public string getId()
    {
        return id;
    }

    public void setId(string id)
    {
        this.id = id;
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
