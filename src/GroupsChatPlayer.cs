using System.Collections.Generic;

/// <summary>
/// The chat of one group (by id and create time, since a later group may reuse an id): its name,
/// password and member count, every line oldest first, and how many lines are unread.
/// </summary>
public class GroupsChatPlayer
{
    public int m_GroupsID;
    public long m_createTime;
    public string m_GroupsName = string.Empty;
    public string m_GroupsPassword = string.Empty;
    public int m_MemberCount;
    public int m_NewMessageCount;
    public List<GroupsChatData> m_GroupsChatDataList = new List<GroupsChatData>();

    /// <summary>
    /// A line said now, or, for an offline summary, when the server kept it.
    /// </summary>
    public void AddSender_Message(ChatMessage cm, chatType type, bool isNewChat)
    {
        AddSender_Message(cm, type, cm.nowTime != 0 ? cm.nowTime : User.instance.GameTime, isNewChat);
    }

    /// <summary>
    /// Adds the line to the chat of cm's group; cm.listeners carries the group's name. With
    /// isNewChat any line but the player's own counts as unread.
    /// </summary>
    public void AddSender_Message(ChatMessage cm, chatType type, long time, bool isNewChat)
    {
        m_GroupsID = cm.channel;
        if (!string.IsNullOrEmpty(cm.listeners))
        {
            m_GroupsName = cm.listeners;
        }
        if (!string.IsNullOrEmpty(cm.password))
        {
            m_GroupsPassword = cm.password;
        }

        m_GroupsChatDataList.Add(new GroupsChatData(cm.words, time, type, cm.name, cm.facephoto));
        if (isNewChat && type != chatType.Client)
        {
            m_NewMessageCount++;
        }
    }

    /// <summary>
    /// Whether the chat still holds an offline summary in place of the lines the server kept.
    /// </summary>
    public bool CheckOfflineMessage()
    {
        return m_GroupsChatDataList.Exists(data => data.Send_Type == chatType.Offline);
    }

    /// <summary>
    /// Puts the lines the server kept while the player was away in place of the offline summary,
    /// and stores them on the device.
    /// </summary>
    public void AddOfflineMessage(List<ChatMessage> cmList)
    {
        m_GroupsChatDataList.RemoveAll(data => data.Send_Type == chatType.Offline);
        foreach (ChatMessage cm in cmList)
        {
            chatType type = cm.name == User.instance.userData.NickName ? chatType.Client : chatType.Player;
            AddSender_Message(cm, type, cm.nowTime != 0 ? cm.nowTime : User.instance.GameTime, false);
            SQLiteManager.Instance.SaveChatData(cm, true);
        }
    }
}
