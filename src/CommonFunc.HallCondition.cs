/// <summary>
/// Whether the player may enter a hall of the hall picker (GameLvUI); kept apart from the other
/// helpers because it reads the MGDH hall settings.
/// </summary>
public static partial class CommonFunc
{
    public enum HallConditionType
    {
        SUCCESS,
        MONEY_IS_NOT_ENOUGH,
        IS_NOT_FORMAL_MEMBER
    }

    /// <summary>
    /// The hall's entry money is checked first (against the coins the player plays with), then a
    /// trial account may only enter the free hall. A game type that is not in the hall list has
    /// no condition.
    /// </summary>
    public static HallConditionType CheckIntoGameCondition(string gameType)
    {
        int hall = MGDH_Utility.AMFConfig.GameTypeList.IndexOf(gameType);
        decimal inHallMoney;
        switch ((MGDH.GameType)hall)
        {
            case MGDH.GameType.FREE:
                inHallMoney = (decimal)MGDH_Utility.AMFConfig.Free.inHallMoney;
                break;
            case MGDH.GameType.NORMAL:
                inHallMoney = (decimal)MGDH_Utility.AMFConfig.Normal.inHallMoney;
                break;
            case MGDH.GameType.RICE:
                inHallMoney = (decimal)MGDH_Utility.AMFConfig.Rich.inHallMoney;
                break;
            default:
                return HallConditionType.SUCCESS;
        }

        UserData userData = User.instance.userData;
        if (userData.CurrentCoins < inHallMoney)
            return HallConditionType.MONEY_IS_NOT_ENOUGH;
        if (userData.TrialAccount && (MGDH.GameType)hall != MGDH.GameType.FREE)
            return HallConditionType.IS_NOT_FORMAL_MEMBER;
        return HallConditionType.SUCCESS;
    }
}
