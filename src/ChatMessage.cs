/// <summary>
/// One chat message as public fields: channel, listeners, words, sender name and face photo, a
/// password, two flags and two long times, plus an optional ChannelAnnouncementInfo. Eight
/// constructors each fill a different subset of fields. Four of them set password to an empty
/// string, while the four that take a password argument store it as passed, which may be null. Any
/// field a constructor skips keeps its default.
/// </summary>
public class ChatMessage
{
    public int channel;
    public string listeners;
    public string words;
    public string password;
    public string name;
    public int errorCode;
    public string facephoto;
    public bool isIndecent;
    public long nowTime;
    public long groupCreateTime;
    /// <summary>
    /// is Announcement 
    /// wether a message is announcement
    /// </summary>
    public bool isAnnouncement;
    /// <summary>
    /// announcement info
    /// store the content of the announcement
    /// </summary>
    public ChannelAnnouncementInfo announcementInfo;

    public ChatMessage() { password = string.Empty; }

    public ChatMessage(int a_channel)
    {
        channel = a_channel;
        password = string.Empty;
    }

    /// <summary>
    /// Argument order picks the overload: (string, int) lands here, while (int, string) goes to the
    /// channel-and-password constructor.
    /// </summary>
    public ChatMessage(string a_listeners, int a_channel)
    {
        listeners = a_listeners;
        channel = a_channel;
        password = string.Empty;
    }

    public ChatMessage(int a_channel, string a_password)
    {
        channel = a_channel;
        password = a_password;
    }

    /// <summary>
    /// With two string arguments, the first becomes the sender name, not listeners.
    /// </summary>
    public ChatMessage(string a_name, string a_password)
    {
        name = a_name;
        password = a_password;
    }

    // 受信時に使用するコンストラクタ
    public ChatMessage(string sender_name, string sender_word, string target_name, int a_channel, string a_facephoto = "")
    {
        // The optional face photo defaults to an empty string. This overload takes no password, so
        // it resets password to empty.
        name = sender_name;
        words = sender_word;
        listeners = target_name;
        channel = a_channel;
        facephoto = a_facephoto;
        password = string.Empty;
    } 

    // チャット送信の場合
    public ChatMessage(int a_channel, string a_words, string a_password, string a_name, string a_facephoto)
    {
        channel = a_channel;
        words = a_words;
        password = a_password;
        name = a_name;
        facephoto = a_facephoto;
    }

    // privateグループの送信
    public ChatMessage(string groups_name, int a_channel, string a_words, string a_password, string a_name, string a_facephoto)
    {
        // The group name goes into listeners, the same field other overloads use for a target
        // name.
        this.listeners = groups_name; // 送信先のグループ名
        this.channel = a_channel;
        this.words = a_words;
        this.password = a_password;
        this.name = a_name;
        this.facephoto = a_facephoto;
    }
}
