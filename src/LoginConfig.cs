/*
 * Holds login and lobby session settings as static fields with default values, so every caller
 * shares one copy. InitConfig puts all fields declared above it back to those defaults.
 * TrailAccountSetting does the same, except that IsActiveAdsStatus and IshasFirstRewardPlayer keep
 * their current values. Neither method resets IsQuanotraRestartDontAsk or
 * IsActiveDepositAdsDontAsk, which keep their values for the life of the process.
 */
using System;
public class LoginConfig
{

    /// <summary>
    /// The role count is kept as a string, with "0" as its default.
    /// </summary>
    public static string userRoleCount = "0";
    public static string userReconnectToken = string.Empty;
    /// <summary>
    /// Both reset methods restore this same value, so a change to the default must be repeated in
    /// them.
    /// </summary>
    public static long userReconnectTokenTimeOut = 1800000;
    /// <summary>
    /// Both time zone offsets start at zero and are set back to zero by each reset method.
    /// </summary>
    public static TimeSpan serverTimeZone = TimeSpan.Zero;
    public static TimeSpan localTimeZone = TimeSpan.Zero;

    public static string logincode = string.Empty;
    public static bool IsSetPassword = false;
    public static bool IsPurchaseStatus = false;
    public static bool IsPostFBStatus = false;
    public static bool IsVerifyCodeStatus = false;

    /// <summary>
    /// 這一次Lobby啟動
    /// 是否有彈跳出廣告開啟訊息
    /// 
    /// QUANOTRA OUT_GAME
    /// 工作:
    /// 1.廣告可被外部開啟
    /// </summary>
    public static bool IsActiveAdsStatus = false;


    /// <summary>
    /// 這次Lobby啟動
    /// 是否有彈跳出註冊新手獎勵
    /// 
    /// QUANOTRA OUT_GAME
    /// QUANOTRA 漁民廳
    /// 其他new(老虎機)
    /// </summary>
    public static bool IshasFirstRewardPlayer = false;
    
    /// <summary>
    /// 這次Lobby啟動
    /// 是否略過更新
    /// 主要是和FNBO的SDK整合使用
    /// 
    /// QUANOTRA OUT_GAME
    /// 工作:
    /// 1.SDK會重啟遊戲，此時服務會告訴現端可以略過，進而SDK確認更新完成。
    /// </summary>
    public static bool IsSkipUnnecessaryUpdate = false;
    
    /// <summary>
    /// Covers every field declared above it; a field added there must be reset here too, or it
    /// keeps its value across a reset.
    /// </summary>
    public static void InitConfig()
    {
        userRoleCount = "0";
        userReconnectToken = string.Empty;
        userReconnectTokenTimeOut = 1800000;

        serverTimeZone = TimeSpan.Zero;
        localTimeZone = TimeSpan.Zero;

        logincode = string.Empty;
        IsSetPassword = false;
        IsPurchaseStatus = false;
        IsPostFBStatus = false;
        IsVerifyCodeStatus = false;
        IsActiveAdsStatus = false;
        IshasFirstRewardPlayer = false;
        IsSkipUnnecessaryUpdate = false;
    }

    /// <summary>
    /// Resets the same fields as InitConfig apart from the ad and first-reward flags, which keep
    /// whatever this session set.
    /// </summary>
    public static void TrailAccountSetting()
    {
        userRoleCount = "0";
        userReconnectToken = string.Empty;
        userReconnectTokenTimeOut = 1800000;

        serverTimeZone = TimeSpan.Zero;
        localTimeZone = TimeSpan.Zero;

        logincode = string.Empty;
        IsSetPassword = false;
        IsPurchaseStatus = false;
        IsPostFBStatus = false;
        IsVerifyCodeStatus = false;

        IsSkipUnnecessaryUpdate = false;
    }
    /// <summary>
    /// QUANOTRA 方法
    /// 是否有ShewRestartDontAsk
    /// </summary>
    public static bool IsQuanotraRestartDontAsk = false;
    /// <summary>
    /// QUANOTRA 方法
    /// 是否有Deposit AD's DontAsk
    /// </summary>
    public static bool IsActiveDepositAdsDontAsk = false;
}
