/// <summary>
/// The daily wheel's check at login (Port_DailyWheelingRewrd_Check): the day's state that the
/// server answers opens the wheel when the player may spin or claim.
/// </summary>
public partial class DailyWheelingRewardsUI
{
    static void Get_DailyWheelingRewrd_Check(object serverobj)
    {
        if (!(serverobj is SRewardDailyRouletteResponse) || !GetShow(serverobj))
        {
            return;
        }
        UIManager.instance.AsyShowUI<DailyWheelingRewardsUI>(null, false, serverobj);
    }
}
