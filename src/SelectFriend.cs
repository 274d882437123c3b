/// <summary>
/// A friend in the group member list's friend section, with whether the player has ticked them to
/// be invited.
/// </summary>
public class SelectFriend
{
    public PlayerSocialData data;
    public bool Select;

    public SelectFriend(PlayerSocialData data, bool select)
    {
        this.data = data;
        Select = select;
    }
}
