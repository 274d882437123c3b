/// <summary>
/// One chat line as a row shows it: the text, the speaker and the speaker's face photo.
/// </summary>
public class ChatMsg
{
    public string Content;
    public string UseName;
    public int Uid;
    public string Facephoto;
}
