/// <summary>
/// What a player in the channel's player list has just done (PlayerChatData.getPlayerStatus).
/// </summary>
public enum PlayerStatus
{
    enterTheRoom = 1,
    LeaveTheRoom = 2,
    Disconnect = 3,
}
