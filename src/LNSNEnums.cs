/// <summary>
/// Holds two enums. LNSN_Game_State runs from NOT_STARTED at zero to BONUS_GAME at eight, and
/// LNSN_SMB lists NONE, WILD, BONUS, letter and number members from zero to eleven.
/// </summary>
public enum LNSN_Game_State
{
    NOT_STARTED = 0,
    STARTED = 1,
    RECEIVE_RESPONSE = 2,
    STOP_ALL_SLOT = 3,
    STOP_AUTOPLAY = 4,
    STOP_AUTOPLAY_GETSCORE = 5,
    SHOW_RESULT = 6,
    GetSCORE = 7,
    BONUS_GAME = 8,
}

public enum LNSN_SMB
{
    NONE = 0,
    WILD = 1,
    SA = 2,
    SB = 3,
    SC = 4,
    A = 5,
    K = 6,
    Q = 7,
    J = 8,
    C10 = 9,
    C9 = 10,
    BONUS = 11,
}
