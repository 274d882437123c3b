/// <summary>
/// One chat group invite: a group id, a sender, a group name and a password.
/// </summary>
public class ChatInviteInfo
{
    public int groupID;
    public string sendInviteName;
    public string groupName;
    public string password;
}
