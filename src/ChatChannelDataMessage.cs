/*
 * Pairs a player list with channels keyed by int; both start null.
 */
using System.Collections.Generic;

public class ChatChannelDataMessage
{
    public List<PlayerChatData> playerList;
    public Dictionary<int, ChannelInfo> channelData;
}
