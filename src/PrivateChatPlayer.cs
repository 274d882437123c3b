using System.Collections.Generic;

/// <summary>
/// A private conversation with one player (or with the customer service): the other side's name
/// and face photo, every line oldest first, and how many of the other side's lines are unread.
/// </summary>
public class PrivateChatPlayer
{
    public string Sender_Name = string.Empty;
    public string Sender_Facephoto = string.Empty;
    public List<PrivateChatData> Sender_Message_All = new List<PrivateChatData>();
    public int NewMessageCount;

    /// <summary>
    /// A line said now; the other side's line counts as unread.
    /// </summary>
    public void AddSender_Message(chatType type, string word)
    {
        AddSender_Message(type, word, User.instance.GameTime, true, false, string.Empty);
    }

    /// <summary>
    /// A line said at time. With isNewChat the other side's line counts as unread; isRead is the
    /// read mark, name the speaker's own name where the line carries one.
    /// </summary>
    public void AddSender_Message(chatType type, string word, long time, bool isNewChat, bool isRead, string name)
    {
        Sender_Message_All.Add(new PrivateChatData(type, time, word, isRead, name ?? string.Empty));
        if (isNewChat && type != chatType.Client)
        {
            NewMessageCount++;
        }
    }

    /// <summary>
    /// The last line, or null when nothing has been said.
    /// </summary>
    public PrivateChatData LastMessage()
    {
        return Sender_Message_All.Count > 0 ? Sender_Message_All[Sender_Message_All.Count - 1] : null;
    }
}
