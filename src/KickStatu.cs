/// <summary>
/// Enumerates the session end and kick reasons from zero to eight. Each reason carries a
/// StringValue attribute, and only four of those strings are non-empty.
/// </summary>
public enum KickStatu
{
    [StringValue("")]
    NONE = 0,
    [StringValue("")]
    DISCONNECT = 1,
    [StringValue("")]
    KICK_BY_ERROR = 2,
    [StringValue("9000157")]
    KICK_BY_GM = 3,
    [StringValue("9000158")]
    KICK_BY_RELOGIN = 4,
    [StringValue("")]
    KICK_BY_ILEGAL = 5,
    [StringValue("")]
    KICK_BY_ACCOUNT_SESSION_FULL = 6,
    [StringValue("9000159")]
    KICK_BY_SERVER_SHUTDOWN = 7,
    [StringValue("6001051")]
    KICK_BY_SERVER_SINGLE_MAINTAIN = 8,
}
