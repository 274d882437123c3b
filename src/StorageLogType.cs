/// <summary>
/// Which store a money log entry belongs to; it picks the change-way enum that names the entry
/// (BankMoneyChangeWayType, CashChangeWayType, DailyRevExpChangeWayType).
/// </summary>
public enum StorageLogType : byte
{
    STORAGE_BANK = 0,
    STORAGE_CASH = 1,
    STORAGE_DAILY_REV_EXP = 2,
}
