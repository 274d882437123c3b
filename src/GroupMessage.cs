using System.Collections.Generic;

/// <summary>
/// A chat group request or reply: create, join, leave, invite, kick, the member list, and the
/// server's invitations and notices. channel is the group's id.
/// </summary>
public class GroupMessage
{
    public int channel;
    public string groupName;
    public string password;
    /// <summary>
    /// The player who sends the request or the invitation, or who left.
    /// </summary>
    public string name;
    public string facephoto;
    public bool isPublic;
    public bool isInvite;
    /// <summary>
    /// The players to add on create, to invite, or to kick.
    /// </summary>
    public List<string> members;
    public int errorCode;

    public GroupMessage()
    {
        password = string.Empty;
    }

    public GroupMessage(int a_channel)
    {
        channel = a_channel;
        password = string.Empty;
    }

    /// <summary>
    /// Joins a group, by invitation or from the public list.
    /// </summary>
    public GroupMessage(int a_channel, string a_password, bool a_isInvite)
    {
        channel = a_channel;
        password = a_password;
        isInvite = a_isInvite;
    }

    /// <summary>
    /// Kicks the named members.
    /// </summary>
    public GroupMessage(int a_channel, List<string> a_members)
    {
        channel = a_channel;
        password = string.Empty;
        members = a_members;
    }

    /// <summary>
    /// Invites the named players, sent by the group's owner.
    /// </summary>
    public GroupMessage(int a_channel, string a_name, string a_password, string a_facephoto, List<string> a_members)
    {
        channel = a_channel;
        name = a_name;
        password = a_password;
        facephoto = a_facephoto;
        members = a_members;
    }

    /// <summary>
    /// Creates a group with the named friends as its first members.
    /// </summary>
    public GroupMessage(string a_groupName, string a_password, bool a_isPublic, List<string> a_members)
    {
        groupName = a_groupName;
        password = a_password;
        isPublic = a_isPublic;
        members = a_members;
    }
}
