/// <summary>
/// Labels the status of a lobby game entry, from NONE at zero through MAINTAIN at six.
/// </summary>
public enum LobbyGameStatus
{
    NONE = 0,
    NEW = 1,
    HOT = 2,
    RECOMMEND = 3,
    ACTIVITY = 4,
    COMINGSOON = 5,
    MAINTAIN = 6,
}
