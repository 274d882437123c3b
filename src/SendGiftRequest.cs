using System.Collections.Generic;

/// <summary>
/// Sends a gift of money and items to another player; items maps an item serial number to the count
/// sent.
/// </summary>
public class SendGiftRequest
{
    public string targetName;
    public long sendMoney;
    public Dictionary<string, int> items = new Dictionary<string, int>();
}
