/// <summary>
/// A group member's state in the group's player list (PlayerChatData.getPlayerStatus): online and
/// offline players are members, invited players have not joined yet.
/// </summary>
public enum PlayerChatStatusType
{
    ONLINE = 1,
    OFFLINE = 2,
    INVITED = 3,
}
