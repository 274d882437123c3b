/// <summary>
/// CharacterSampleInfo
///
/// Simple player character info class ,used to post window
/// </summary>
public class CharacterSampleInfo
{
    /// <summary>
    /// The guid is also carried separately as guidString.
    /// </summary>
    public GUID guid;
    public string name;
    public int level;
    /// <summary>
    /// Player's gold coin string.
    /// gold coin has to use string when post to client.
    /// </summary>
    public string gold;
    /// <summary>
    /// Player's Vip value.
    /// </summary>
    public int vip;
    /// <summary>
    /// face photo file name.
    /// on the client , the face photos are existed in 
    /// assets folder.
    /// </summary>
    public string facephoto;
    /// <summary>
    /// online tag.
    /// true means online.
    /// false means offline.
    /// </summary>
    public bool isOnline;

    /// <summary>
    /// An offline spin flag and a serial number are sent alongside the online state.
    /// </summary>
    public bool isOfflineSpin;

    public int serialNum;

    public string guidString;
}
