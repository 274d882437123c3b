/// <summary>
/// One line of a private or customer-service conversation. isRead marks, on the player's own
/// lines, that the other side has read them. m_name is the speaker's name where a line carries its
/// own (a service reply), else empty.
/// </summary>
public class PrivateChatData
{
    public chatType Send_Type;
    public long Send_Time;
    public string Send_Word;
    public bool isRead;
    public string m_name;

    public PrivateChatData(chatType type, long time, string word, bool read, string name)
    {
        Send_Type = type;
        Send_Time = time;
        Send_Word = word;
        isRead = read;
        m_name = name;
    }
}
