/// <summary>
/// ChatServiceResponse
/// chat service talk response class. 
/// contains the reply message
/// </summary>
public class ChatServiceResponse
{
    /// <summary>
    /// Time has a getter but no setter, so it keeps its default of zero unless filled in some other
    /// way.
    /// </summary>
    private string name;
    private string msg;
    private long time;

    public ChatServiceResponse() { }

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public string getMsg()
    {
        return msg;
    }

    public void setMsg(string msg)
    {
        this.msg = msg;
    }

    public long getTime()
    {
        return time;
    }
}
