/// <summary>
/// Offline chat summary: a count, the last words, a face photo and a password.
/// </summary>
public class ChatOfflineInfo
{
    public int count;
    public string lastWord;
    public string facephoto;
    public string password;
}
