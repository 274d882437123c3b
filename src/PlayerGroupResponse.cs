using System.Collections.Generic;

/// <summary>
/// The chat groups that the player belongs to, and the last offline message of each group by group
/// id.
/// </summary>
public class PlayerGroupResponse
{
    public List<ChannelInfo> groupList;
    public Dictionary<int, ChatOfflineInfo> offlineList;
}
