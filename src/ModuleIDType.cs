/// <summary>
/// Which server module a request goes to: the one that the connection is logged into now
/// (DYNAMIC), the lobby, the chat server, the red-envelope server, or only the module that the
/// caller names by id (GAME_TYPE_ONLY).
/// </summary>
public enum ModuleIDType
{
    DYNAMIC = 0,
    LOBBY = 1,
    GAME_TYPE_ONLY = 2,
    CHAT_ONLY = 3,
    HONBO = 4,
}
