/// <summary>
/// One player's status: a name, a group id and an int status code.
/// </summary>
public class ChatStatusNotify
{
    public string playerName;
    public int groupID;
    public int playerStatus;
}
