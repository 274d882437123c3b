/// <summary>
/// Chooses the deposit route: FormalStore is 0 and OfficalWeb is 1.
/// </summary>
public enum DepositMode
{
    FormalStore,
    OfficalWeb,
}
