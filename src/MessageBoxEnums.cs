/// <summary>
/// MessageBoxPos lists Msg, ToLobby, ToLogin and Chat from zero to three. Each MessageBoxType
/// member carries a StringValue naming a window, for example BOX_YES_NO maps to Window_YesNo.
/// </summary>
public enum MessageBoxPos
{
    Msg = 0,
    ToLobby = 1,
    ToLogin = 2,
    Chat = 3,
}

public enum MessageBoxType
{
    [StringValue("Window_OK")]
    BOX_OK = 0,
    [StringValue("Window_YesNo")]
    BOX_YES_NO = 1,
    [StringValue("Window_YesSkip")]
    BOX_YES_SKIP = 2,
    [StringValue("Window_Custom_1btn")]
    BOX_Custom_1btn = 3,
    [StringValue("Window_Custom_2btn")]
    BOX_Custom_2btn = 4,
    [StringValue("Window_Disconnect_2btn")]
    BOX_Disconnect_2btn = 5,
    [StringValue("Window_Disconnect_OK")]
    BOX_Disconnect_OK = 6,
}
