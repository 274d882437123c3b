/// <summary>
/// A row of the local PushPinInfo table: a chat that the player (UserID, the nickname) pinned to
/// the top of the chat list, by kind (PushPinType) and name (PushPinID), and when (ticks). The
/// fields are the table's columns, in this order.
/// </summary>
public class PushPinInfo
{
    public string UserID;
    public string PushPinType;
    public string PushPinID;
    public long PushPinTime;
}
