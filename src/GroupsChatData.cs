/// <summary>
/// One line of a group chat as the chat room replays it.
/// </summary>
public class GroupsChatData
{
    public string Send_Word;
    public long Send_Time;
    public chatType Send_Type;
    public string Sender_Name;
    public string Sender_Facephoto;

    public GroupsChatData(string word, long time, chatType type, string senderName, string facephoto)
    {
        Send_Word = word;
        Send_Time = time;
        Send_Type = type;
        Sender_Name = senderName;
        Sender_Facephoto = facephoto;
    }
}
