/// <summary>
/// Describes one downline player: an id, a face photo, a name, a level, and gold, commission value
/// and commission rate. Every field is private and reached through a get/set pair, and level is the
/// only numeric one.
/// </summary>
public class DownLineInfo
{
    /// <summary>
    /// The id is a plain string, unlike the GUID objects other request classes carry.
    /// </summary>
    private string downLineGuid;
    private string facephoto;
    private string name;
    private int level;
    private string gold;
    /// <summary>
    /// comValue and comRate are strings, so no arithmetic or rounding happens in this class. Any
    /// formatting is fixed by whoever sets them.
    /// </summary>
    private string comValue;
    private string comRate;

    public DownLineInfo()
    {
    }
    public string getFacephoto()
    {
        return facephoto;
    }

    public void setFacephoto(string facephoto)
    {
        this.facephoto = facephoto;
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

    public string getGold()
    {
        return gold;
    }

    public void setGold(string gold)
    {
        this.gold = gold;
    }

    public string getComValue()
    {
        return comValue;
    }

    public void setComValue(string comValue)
    {
        this.comValue = comValue;
    }

    public string getComRate()
    {
        return comRate;
    }

    public void setComRate(string comRate)
    {
        this.comRate = comRate;
    }

    public string getDownLineGuid()
    {
        return downLineGuid;
    }

    public void setDownLineGuid(string downLineGuid)
    {
        this.downLineGuid = downLineGuid;
    }
}
