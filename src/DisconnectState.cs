/// <summary>
/// Values are implicit from 0 and each StringValue is a message key; the numbered notes say where
/// the client goes after the drop.
/// </summary>
public enum DisconnectState
{
    [StringValue("1001001")]
    DEFAULT,                                  //1.預設值／初始

    [StringValue("1001002")]
    DISCONNECT_RETURN_LOGIN_IN_LOGIN,         //2.在login 中斷線 / ps:會返回loading

    [StringValue("1001003")]
    DISCONNECT_RETURN_LOGIN_IN_CREATEPLAYER,  //3.在CreatePlayer 中斷線/ps:會返回 loading

    [StringValue("1001004")]
    DISCONNECT_RETURN_LOBBY_IN_LOBBY,         //4.在大廳中斷線 / ps:保持在大廳

    [StringValue("1001005")]
    DISCONNECT_RETURN_LOBBY_IN_SEATLIST,      //5.在入座前中斷線/ps:會返回大廳

    [StringValue("1001006")]
    DISCONNECT_RETURN_LOBBY_IN_GAME,          //6.在遊戲中斷線 / ps:保持在原本遊戲狀態中
}
