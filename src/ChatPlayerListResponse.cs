/*
 * Player list with an owner name and an error code; the list starts null.
 */
using System.Collections.Generic;
public class ChatPlayerListResponse
{
    public List<PlayerChatData> playerList;
    public string ownerName;
    public int errorCode;
}
