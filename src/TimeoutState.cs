/// <summary>
/// What a request's timeout does. The StringValue is the string-table id of the text shown; NONE
/// and TIMEOUT_CREATEPLAYER_PERIOD_SYNC show nothing, the RETURN states offer the way back.
/// </summary>
public enum TimeoutState
{
    [StringValue("")]
    NONE = 0,
    [StringValue("1002001")]
    TIMEOUT_NONE = 1,
    [StringValue("1002002")]
    TIMEOUT_RETURN_LOGIN = 2,
    [StringValue("1002003")]
    TIMEOUT_RETURN_LOBBY = 3,
    [StringValue("1002004")]
    TIMEOUT_RETURN_LOBBY_IN_SEATLIST = 4,
    [StringValue("1002005")]
    TIMEOUT_RETURN_LOBBY_IN_GAME = 5,
    [StringValue("")]
    TIMEOUT_CREATEPLAYER_PERIOD_SYNC = 6,
}
