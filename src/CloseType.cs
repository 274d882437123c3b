/// <summary>
/// Gives why a connection closed: NONE is 0, DISCONNECT is 1, and kick reasons run from 2 to 8.
/// </summary>
public enum CloseType
{
    NONE = 0,
    DISCONNECT = 1,
    KICK_BY_ERROR = 2,
    KICK_BY_GM = 3,
    KICK_BY_RELOGIN = 4,
    KICK_BY_ILEGAL = 5,
    KICK_BY_ACCOUNT_SESSION_FULL = 6,
    KICK_BY_SERVER_SHUTDOWN = 7,
    KICK_BY_SERVER_SINGLE_MAINTAIN = 8,
}
