/// <summary>
/// ChannelStatusMessage is used to modify channel info.
///
/// Case as : set auto dispatch channel's open state
/// </summary>
public class ChannelStatusMessage
{
    public int channelId;
    public string listener;
    public bool isOpen;

    /// <summary>
    /// Sets a channel's open state for the given listener.
    /// </summary>
    public ChannelStatusMessage(int a_channelId, string a_listener, bool a_isOpen)
    {
        channelId = a_channelId;
        listener = a_listener;
        isOpen = a_isOpen;
    }

    public ChannelStatusMessage() { }
}
