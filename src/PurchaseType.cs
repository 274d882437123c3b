/// <summary>
/// The kind of a deposit or exchange offer, as the server's purchase list gives it (getType()).
/// </summary>
public enum PurchaseType
{
    DEPOSIT = 0,
    EXCHANGE = 1,
    MONTH = 2,
    WEEK = 3,
    FREE_EXCHANGE = 4,
}
