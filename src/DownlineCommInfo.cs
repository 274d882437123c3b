/// <summary>
/// A name with an int level and an int commission total. The total here is numeric, whereas
/// DownLineInfo keeps its commission values as strings.
/// </summary>
public class DownlineCommInfo
{
    private string name;
    private int level;
    private int totalComm;

    public DownlineCommInfo()
    {
    }
    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public int getLevel()
    {
        return level;
    }

    public void setLevel(int level)
    {
        this.level = level;
    }

    public int getTotalComm()
    {
        return totalComm;
    }

    public void setTotalComm(int totalComm)
    {
        this.totalComm = totalComm;
    }
}
