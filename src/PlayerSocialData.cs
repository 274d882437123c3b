/// <summary>
/// A player in one of the player's social lists (friends, ignored players, players asking to be
/// friends), with the face photo shown beside the name.
/// </summary>
public class PlayerSocialData
{
    public string name;
    public bool isOnline;
    public bool isTureFriend;
    public string facephoto;

    public PlayerSocialData()
    {
    }

    public PlayerSocialData(string name, bool isOnline, bool isTureFriend, string facephoto)
    {
        this.name = name;
        this.isOnline = isOnline;
        this.isTureFriend = isTureFriend;
        this.facephoto = facephoto;
    }
}
