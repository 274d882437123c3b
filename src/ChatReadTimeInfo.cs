/// <summary>
/// A nickname with a long read time and an int error code.
/// </summary>
public class ChatReadTimeInfo
{
    public string nickName;
    public long readTime;
    public int errorCode;
}
