/// <summary>
/// ChatSearchResponse
/// player request get callback class. 
/// contains the player's status, nick name , face photo .etc.
/// </summary>
public class ChatSearchResponse
{
    public string name;
    /// <summary>
    /// Level of player.
    /// </summary>
    public int level;
    /// <summary>
    /// vip is an int, while goldCoin is carried as a string.
    /// </summary>
    public int vip;
    public string goldCoin;
    public string facePhoto;
    public int errorCode;
}
