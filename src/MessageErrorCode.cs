/// <summary>
/// The error codes that the server answers with; 1 is success. A code's StringValue is the
/// string-table id of the text shown for it. Codes are grouped by module like MessageTypeID:
/// account errors are 100nnn and bank errors 130nnn.
/// </summary>
public enum MessageErrorCode
{
    [StringValue("")]
    SUCCESS = 1,
    [StringValue("6008402")]
    GAME_SERVER_WAIT_TO_CLOSE = 2,  //遊戲伺服器等待關閉 現在禁止進入遊戲

    // Account (module 10)
    [StringValue("10003")]
    ACCOUNT_CHARACTER_NAME_USED = 100001,  //玩家名已被使用
    [StringValue("10004")]
    ACCOUNT_S_MORE_THAN_NAME_LENGTH = 100002,  //名稱長度不正確
    [StringValue("10005")]
    ACCOUNT_S_CAN_NOT_START_OR_END_WITH_ILLEGAL_CHARACTER = 100003,  //名稱含有非法字元
    [StringValue("6008401")]
    ACCOUNT_CHARACTER_COUNT_REACH_MAX = 100004,  //角色數目已達最大
    [StringValue("6008404")]
    ACCOUNT_CHARACTER_NOT_EXIST = 100005,
    [StringValue("6008403")]
    ACCOUNT_INVITE_CODE_CANT_USE_SECOND_INVITE_CODE_IN_SAME_ACCOUNT = 100006,
    [StringValue("6008403")]
    ACCOUNT_INVITE_CODE_NOT_EXIST = 100007,
    [StringValue("6008403")]
    ACCOUNT_INVITE_CODE_CANT_USE_SELF_ACCOUNT_PLAYER_CODE = 100008,
    [StringValue("6008403")]
    ACCOUNT_INVITE_CODE_ONLY_FIRST_PLAYER_CAN_USE_INVITE_CODE = 100009,
    [StringValue("6008403")]
    ACCOUNT_INVITE_CODE_CANT_GET_CODE_TYPE = 100010,
    [StringValue("6008502")]
    LOGIN_INVITE_CODE_IS_LOCKED = 100011,  //INVITE CODE IS LOCKED

    // Bank (module 13)
    [StringValue("1900029")]
    PASSWORD_CREATE_NOT_YET = 130001,  //尚未建立密碼
    [StringValue("11217")]
    PASSWORD_ERROR_DISABLE_TIME = 130002,  //密碼輸入錯誤五次以上
    [StringValue("1103005")]
    PASSWORD_ERROR = 130003,  //密碼錯誤
    [StringValue("11200")]
    GOLD_NOT_ENOUGH = 130004,  //金幣不足
    [StringValue("1102017")]
    PASSWORD_NOT_SAME = 130006,  //兩次輸入的密碼不一致

    // Slot machines (module 20)
    [StringValue("50029")]
    SEAT_TAKEN = 200003,  //座位已有人使用
}
