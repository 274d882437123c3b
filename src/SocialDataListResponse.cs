using System.Collections.Generic;

/// <summary>
/// The player's friends, ignored players and the players waiting to be admitted as friends.
/// </summary>
public class SocialDataListResponse
{
    public List<PlayerSocialData> friendList;
    public List<PlayerSocialData> ignoreList;
    public List<PlayerSocialData> admittedList;
}
