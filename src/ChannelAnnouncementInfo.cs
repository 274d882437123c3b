/// <summary>
/// Bundles the parts of one announcement: a string table id with a flag for using it, free words, a
/// player name, a game type, a hall type, an SSimpleItem, a score string, a game id and a medal id.
/// Every field is private, starts at its default and is reached only through its get/set pair.
/// ChatMessage carries one of these in its announcementInfo field.
/// </summary>
public class ChannelAnnouncementInfo
{
    private int stringTableId;
    private bool useStringTable;
    private string words;
    private string name;
    private string gameType;
    private int hallType;
    /// <summary>
    /// This field is held by reference, and the getter returns the same SSimpleItem object, so
    /// edits made through it show up here.
    /// </summary>
    private SSimpleItem simpleItem;
    /// <summary>
    /// The score is kept as a string, so no numeric conversion happens in this class.
    /// </summary>
    private string score;

    private int gameId;
    private int medalId;

    public ChannelAnnouncementInfo()
    {
    }

    /// <summary>
    /// The getter uses a lowercase s (getstringTableId) while its setter is setStringTableId.
    /// Callers must use both names exactly as they stand.
    /// </summary>
    public int getstringTableId()
    {
        return stringTableId;
    }

    public void setStringTableId(int stringTableId)
    {
        this.stringTableId = stringTableId;
    }

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public SSimpleItem getSimpleItem()
    {
        return simpleItem;
    }

    public void setSimpleItem(SSimpleItem simpleItem)
    {
        this.simpleItem = simpleItem;
    }

    /// <summary>
    /// Reads useStringTable; the matching setter is setUseStringTable.
    /// </summary>
    public bool isUseStringTable()
    {
        return useStringTable;
    }

    public void setUseStringTable(bool useStringTable)
    {
        this.useStringTable = useStringTable;
    }

    public string getWords()
    {
        return words;
    }

    public void setWords(string words)
    {
        this.words = words;
    }

    public string getGameType()
    {
        return gameType;
    }

    public void setGameType(string gameType)
    {
        this.gameType = gameType;
    }

    public int getHallType()
    {
        return hallType;
    }

    public void setHallType(int hallType)
    {
        this.hallType = hallType;
    }

    public string getScore()
    {
        return score;
    }

    public void setScore(string score)
    {
        this.score = score;
    }

    public int getGameId()
    {
        return gameId;
    }

    public void setGameId(int gameId)
    {
        this.gameId = gameId;
    }

    public int getMedalId()
    {
        return medalId;
    }

    public void setMedalId(int medalId)
    {
        this.medalId = medalId;
    }

}
