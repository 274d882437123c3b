/// <summary>
/// PlayerAttributeType
///
/// Define player's attribute types.
/// used on : Player level up , buy items in shop
/// </summary>
public class PlayerAttributeType
{
    /// <summary>
    /// 金币.
    /// </summary>
    public const int GOLD_COIN = 1;
    /// <summary>
    /// 试玩币
    /// </summary>
    public const int TRIAL_COIN = 2;
    /// <summary>
    /// 幸运币.
    /// </summary>
    public const int LUCKY_COIN = 3;
    /// <summary>
    /// 等级.
    /// </summary>
    public const int LEVEL = 4;
    /// <summary>
    /// VIP等级.
    /// </summary>
    public const int VIP = 5;
    /// <summary>
    /// 静音到期时间.
    /// </summary>
    public const int SILENT_EXPIRE_TIME = 6;
    /// <summary>
    /// 名字.
    /// </summary>
    public const int NAME = 7;
    /// <summary>
    /// 总经验值.
    /// </summary>
    public const int TOTAL_EXP = 8;
    /// <summary>
    /// VIP经验值.
    /// </summary>
    public const int VIP_EXP = 16;
    /// <summary>
    /// 邀请码.
    /// </summary>
    public const int INVITE_CODE = 18;
    /// <summary>
    /// 水晶.
    /// </summary>
    public const int CRYSTAL = 19;
    /// <summary>
    /// Time when player can talk , given by gmtool.
    /// banned time is stored by the second time
    /// </summary>
    public const int BAN_TALK_TIME_BY_GMTOOL = 22;
    /// <summary>
    /// 标识此帐号是主帐号还是子帐号.
    /// </summary>
    public const int AUTHENTICATE = 23;
    /// <summary>
    /// Player exp in current level
    /// </summary>
    public const int EXP_IN_CURRENT_LEVEL = 26;
    /// <summary>
    /// Player exp to next level
    /// </summary>
    public const int EXP_TO_NEXT_LEVEL = 27;

    public PlayerAttributeType() { }
}
