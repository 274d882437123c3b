/*
 * Tags the ways a cash balance changes with StringValue strings. ADD_ members are positive and
 * SUB_ members negative.
 */
using UnityEngine;

public enum CashChangeWayType
{

    [StringValue("增加測試")]
    ADD_TEST = 0x1,

    [StringValue("1301014")]
    ADD_BY_RECHRAGE_FROM_COOPERATOR = 0x2,

    [StringValue("1301017")]
    ADD_PAY_MONEY_BACK_BY_GMTOOL = 0x3,

    [StringValue("小樂儲值")]
    ADD_ROBOT_ADD_CASH = 0x4,

    [StringValue("減少測試")]
    SUB_TEST = -1,

    [StringValue("1301018")]
    SUB_DEDUCT_BY_GMTOOL = -2,

    /// <summary>
    /// At -4, this is the negative of ADD_ROBOT_ADD_CASH's 0x4.
    /// </summary>
    [StringValue("小樂轉點")]
    SUB_ROBOT_CHANGE_POINT_TO_GOLD = -4,
    
    [StringValue("1301016")]
    SUB_MONTHLY_FEE_PAY = -22,

    [StringValue("1301015")]
    SUB_CHANGE_POINT_TO_GOLD = -23,

	[StringValue("6000031")] 
    SUB_WEEKLY_FEE_PAY = -24,
}
