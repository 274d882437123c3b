/// <summary>
/// Identifies an offline chat by a group id and a target name.
/// </summary>
public class ChatOfflineMessage
{
    public int groupID;
    public string targetName;
}
