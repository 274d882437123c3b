/// <summary>
/// The kind of a rebate waiting in the bank (SRebateData.type). Each value is the bank change that
/// the rebate pays in as (BankMoneyChangeWayType), and its StringValue the string-table id of its
/// title.
/// </summary>
public enum RebateType
{
    [StringValue("1308006")]
    COMMISSION = 0x2,

    [StringValue("1308004")]
    MONTHLY_FEE_DAILY_PAY = 0x15,

    [StringValue("1308005")]
    UPLINE_INVITE_AWARD = 0x16,

    [StringValue("60200131")]
    WEEKLY_FEE_DAILY_PAY = 0x25,
}
