/// <summary>
/// The bank page: the gold in the bank, as a string.
/// </summary>
public class SBankPageResponse
{
    public int errorCode;
    public string bankGold;
}
