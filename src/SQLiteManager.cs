using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The chat history kept on the device, one row per message in the ChatLog table, for each
/// player (by nickname) of the device. A row belongs to a conversation: the other player of a
/// private chat, the channel id of a group, or the customer service. Read marks that the
/// message's receiver has read it: the other player for the player's own private messages, the
/// player for group messages.
/// </summary>
public class SQLiteManager
{
    private const string PrivateChat = "Private";
    private const string GroupChat = "Group";
    private const string ServiceChat = "Service";
    private const string ServiceID = "CustomerService";

    private SqliteConnection m_connection;

    public static SQLiteManager Instance
    {
        get { return InstanceMaker<SQLiteManager>.Instance; }
    }

    public SQLiteManager()
    {
        string path = string.Format("{0}/{1}.s3db", Application.persistentDataPath, GetType().Name);
        m_connection = new SqliteConnection(string.Format("URI=file:{0}", path));
        m_connection.Open();
        Execute("CREATE TABLE IF NOT EXISTS ChatLog (Owner TEXT, Kind TEXT, ID TEXT, Speaker TEXT, Content TEXT, Time INTEGER, Read TEXT, Face TEXT)");
    }

    /// <summary>
    /// The player's stored messages, oldest first.
    /// </summary>
    public List<ChatLogSchema> GetChatData()
    {
        List<ChatLogSchema> chats = new List<ChatLogSchema>();
        SqliteCommand command = Command("SELECT ID, Speaker, Content, Time, Read, Face FROM ChatLog WHERE Owner = @p0 ORDER BY Time, rowid", Owner);
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                chats.Add(new ChatLogSchema(reader.GetValue(0).ToString(), reader.GetValue(1).ToString(), reader.GetValue(2).ToString(),
                    reader.GetValue(3).ToString(), reader.GetValue(4).ToString(), reader.GetValue(5).ToString()));
            }
        }
        return chats;
    }

    /// <summary>
    /// Stores a private message (both ways), a group message (isGroup) or a customer service
    /// message (isService). A message without a time takes the game time.
    /// </summary>
    public void SaveChatData(ChatMessage message, bool isGroup, bool isService = false)
    {
        string owner = Owner;
        string kind;
        string id;
        if (isService)
        {
            kind = ServiceChat;
            id = ServiceID;
        }
        else if (isGroup)
        {
            kind = GroupChat;
            id = message.channel.ToString();
        }
        else
        {
            kind = PrivateChat;
            id = message.name == owner ? message.listeners : message.name;
        }
        long time = message.nowTime != 0 ? message.nowTime : User.instance.GameTime;
        Execute("INSERT INTO ChatLog (Owner, Kind, ID, Speaker, Content, Time, Read, Face) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
            owner, kind, id, message.name ?? string.Empty, message.words ?? string.Empty, time, "N", message.facephoto ?? string.Empty);
    }

    /// <summary>
    /// The player has read the group's messages.
    /// </summary>
    public void GroupsChatRead(string groupID)
    {
        Execute("UPDATE ChatLog SET Read = 'Y' WHERE Owner = @p0 AND Kind = @p1 AND ID = @p2", Owner, GroupChat, groupID);
    }

    /// <summary>
    /// The other player has read the player's private messages to them up to readTime.
    /// </summary>
    public void ChatReadByOther(string nickName, long readTime)
    {
        string owner = Owner;
        Execute("UPDATE ChatLog SET Read = 'Y' WHERE Owner = @p0 AND Kind = @p1 AND ID = @p2 AND Speaker = @p3 AND Time <= @p4",
            owner, PrivateChat, nickName, owner, readTime);
    }

    /// <summary>
    /// Deletes the player's stored messages that this speaker sent.
    /// </summary>
    public void DeleteChatBySpeaker(string speaker)
    {
        Execute("DELETE FROM ChatLog WHERE Owner = @p0 AND Speaker = @p1", Owner, speaker);
    }

    /// <summary>
    /// Deletes the player's stored messages of the group.
    /// </summary>
    public void DeleteGroupChat(string groupID)
    {
        Execute("DELETE FROM ChatLog WHERE Owner = @p0 AND Kind = @p1 AND ID = @p2", Owner, GroupChat, groupID);
    }

    private static string Owner
    {
        get { return User.instance.userData.NickName; }
    }

    private void Execute(string sql, params object[] values)
    {
        Command(sql, values).ExecuteNonQuery();
    }

    private SqliteCommand Command(string sql, params object[] values)
    {
        SqliteCommand command = m_connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            command.Parameters.AddWithValue("@p" + i, values[i]);
        }
        return command;
    }
}
