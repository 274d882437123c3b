/// <summary>
/// ChatServiceRequest
/// chat service talk request class. 
/// contains the request message
/// </summary>
public class ChatServiceRequest
{
    /// <summary>
    /// The message stays null until setMsg is called.
    /// </summary>
    private string msg;

    public ChatServiceRequest() { }

    public string getMsg()
    {
        return msg;
    }

    public void setMsg(string msg)
    {
        this.msg = msg;
    }
}
