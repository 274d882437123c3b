/*
 * Tags the ways a bank balance changes with StringValue strings. Every ADD_ member has a positive
 * value and every SUB_ member a negative one.
 */
using UnityEngine;

/// <summary>
/// Values are sparse hexadecimal codes, so 0x14 is 20 and 0x1e is 30. An integer such as 25 cast to
/// this type gives an unnamed value with no StringValue.
/// </summary>
public enum BankMoneyChangeWayType
{
    [StringValue("增加測試")]
    ADD_TEST = 0x1,

    [StringValue("1308006")]
    ADD_INVITE_FRIEND_COMMISSION = 0x2,

    [StringValue("1308001")]
    ADD_BANK_DEPOSIT = 0xa,

    [StringValue("1308003")]
    ADD_MONTHLY_FEE_FIRST_PAY = 0x14,

    [StringValue("1308004")]
    ADD_MONTHLY_FEE_DAILY_PAY = 0x15,

    [StringValue("1308005")]
    ADD_UPLINE_INVITE_REWARD = 0x16,

    [StringValue("1308007")]
    ADD_HONBO = 0x1e,

    [StringValue("1308008")]
    ADD_CUSTOM_HONBO = 0x1f,

    [StringValue("1308009")]
    ADD_UNDRAW_HONBOMONEY = 0x20,

    [StringValue("1308015")]
    ADD_FROM_GMTOOL = 0x21,

	[StringValue("1308071")]
	ADD_BACARRAT_SCORE = 0x22,
    
	[StringValue("60200541")]
	ADD_BACARRAT_ACTIVITY_COMBO_SCORE = 0x23,

	[StringValue("60200130")] 
	ADD_WEEKLY_FEE_FIRST_PAY = 0x24,
    
	[StringValue("60200131")] 
	ADD_WEEKLY_FEE_DAILY_PAY = 0x25,

    [StringValue("減少測試")]
    SUB_TEST = -1,

    [StringValue("1308002")]
    SUB_BANK_GET_CASH = -10,

    /// <summary>
    /// At -33, this is the negative of ADD_FROM_GMTOOL's 0x21.
    /// </summary>
    [StringValue("1308016")]
    SUB_FROM_GMTOOL = -33,

}
