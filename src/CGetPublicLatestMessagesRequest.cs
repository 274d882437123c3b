/// <summary>
/// Asks for the latest messages of a public chat channel.
/// </summary>
public class CGetPublicLatestMessagesRequest
{
    private int channelID;

    public CGetPublicLatestMessagesRequest()
    {
    }

    public int getChannelID()
    {
        return channelID;
    }

    public void setChannelID(int channelID)
    {
        this.channelID = channelID;
    }
}
