/// <summary>
/// Who a chat line comes from, which decides the row it is drawn with: Client is the player's own
/// line, Server another player's line, ServerChat_PrivateChat another player's private line, and
/// System a notice. ServerChat_Public (a line of the public channel's history) and Player (another
/// player's group line) are other players' lines too, drawn as Server lines. Offline is the last
/// line of a group chat that the server kept while the player was away.
/// </summary>
public enum chatType
{
    Client,
    Server,
    System,
    ServerChat_PrivateChat,
    Offline,
    ServerChat_Public = Server,
    Player = Server,
}
