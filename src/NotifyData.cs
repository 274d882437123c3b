/// <summary>
/// One send-gift notify from the server: who gives to whom, the stage the exchange has reached, and
/// when it was made (server time in milliseconds).
/// </summary>
public class NotifyData
{
    public int stage;
    public string senderName;
    public string targerName;
    public long createTime;
}
