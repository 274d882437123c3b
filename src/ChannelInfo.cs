/// <summary>
/// Public-field record of one chat channel.
/// </summary>
public class ChannelInfo
{

    public string name;
    public bool isPublic;
    public int length;
    public int maxMember;
    public string ownerName;
    public int channelID;
    public bool hasPassword;
    public long createTime;
    public bool isAutoDispatchChannel;
    /// <summary>
    /// This is the only field with an initializer, so even the empty constructor leaves password as
    /// an empty string rather than null.
    /// </summary>
    public string password = string.Empty;


    public ChannelInfo() { }

    /// <summary>
    /// Fills defaults for a public channel: length 1, at most 400 members, no owner, no password,
    /// and not auto-dispatched.
    /// </summary>
    public ChannelInfo(string nam, int channel)
    {
        name = nam;
        isPublic = true;
        length = 1;
        maxMember = 400;
        ownerName = string.Empty;
        channelID = channel;
        hasPassword = false;
        password = string.Empty;
        isAutoDispatchChannel = false;
    }
}
