/*
 * Tags each way the daily value changes with a StringValue string. Additions carry positive codes
 * and deductions negative ones, QUANOTRA_SHOP at -32 among them even without a SUB_ prefix.
 */
using UnityEngine;

/// <summary>
/// Codes jump between ranges. 0x65 to 0x67 are 101 to 103, 0x3e8 is 1000 and 0x7d2 is 2002, while
/// 0x1b (27) is skipped. A cast from 27 therefore has no named member and no StringValue.
/// </summary>
public enum DailyRevExpChangeWayType
{
    [StringValue("增加測試")]
    ADD_TEST = 0x1,

    [StringValue("加錢測試命令")]
    ADD_TEST_COMMAND = 0x2,

    [StringValue("6010703")]
    ADD_INVITE_CODE = 0x3,

    [StringValue("6010704")]
    ADD_SEND_GIFT = 0xa,

    [StringValue("6010705")]
    ADD_GIFT_RETURN = 0xb,

    [StringValue("6010706")]
    ADD_GIFT_TIME_OUT_RETURN = 0xc,

    [StringValue("6010707")]
    ADD_BANK_GET_CASH = 0x14,

    [StringValue("6010708")]
    ADD_MONTHLY_FEE_DAILY_PAY = 0x15,

    [StringValue("6010709")]
    ADD_MONTHLY_FEE_FIRST_PAY = 0x16,

    [StringValue("6010710")]
    ADD_BANK_CHANGE_POINT_TO_GOLD = 0x17,

    [StringValue("6010711")]
    ADD_GET_AUTO_RECOVER_LUCKY_COIN = 0x18,

    [StringValue("6010712")]
    ADD_USE_BONUS_PACK = 0x19,

    [StringValue("6010713")]
    ADD_CONTINUE_REWARD = 0x1a,

    [StringValue("6010714")]
    ADD_REBATE_COIN = 0x1c,

    [StringValue("6010715")]
    ADD_ROBOT_ADD_TRIAL = 0x1d,

    [StringValue("6010716")]
    ADD_USE_GOLDCOIN_CARD = 0x1e,

    [StringValue("6010717")]
    ADD_SCORE_HONBO = 0x65,

    [StringValue("6010718")]
    ADD_SCORE_CUSTOMHONBO = 0x66,

    [StringValue("6010719")]
    ADD_SCORE_LASTHONBOMONEY = 0x67,

    [StringValue("41307")]
    ADD_SCORE = 0x3e8,

    [StringValue("6010720")]
    ADD_JPSCORE = 0x3e9,

    [StringValue("6010721")]
    ADD_SCORE_COMMAND = 0x7d2,

    [StringValue("減少測試")]
    SUB_TEST = -1,

    [StringValue("扣錢測試命令")]
    SUB_TEST_COMMAND = -2,

    [StringValue("6010726")]
    SUB_SEND_GIFT = -10,

    [StringValue("6010722")]
    SUB_BANK_DEPOSIT = -20,

    [StringValue("6010723")]
    SUB_RESET_MISSION = -31,

	[StringValue("60200170")]
	QUANOTRA_SHOP = -32,

    /// <summary>
    /// Shares both the value -33 and the string "1308016" with
    /// BankMoneyChangeWayType.SUB_FROM_GMTOOL.
    /// </summary>
    [StringValue("1308016")]
    SUB_FROM_GMTOOL = -33,
    
    [StringValue("6010724")]
    SUB_SCORE_MAKEHONBO = -100,

    /// <summary>
    /// At -1000, this is the negative of ADD_SCORE's 0x3e8.
    /// </summary>
    [StringValue("21305")]
    SUB_BET = -1000,

}
