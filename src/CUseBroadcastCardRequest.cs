/// <summary>
/// Pairs a card serial with a message text.
/// </summary>
public class CUseBroadcastCardRequest
{
    private string cardSn;
    private string message;

    /// <summary>
    /// Starts both fields as empty strings rather than null, so the getters return non-null values
    /// unless a setter or the other constructor stores null.
    /// </summary>
    public CUseBroadcastCardRequest()
    {
        cardSn = string.Empty;
        message = string.Empty;
    }

    public CUseBroadcastCardRequest(string a_cardSn, string a_message)
    {
        cardSn = a_cardSn;
        message = a_message;
    }

    public string getCardSn()
    {
        return cardSn;
    }

    public void setCardSn(string cardSn)
    {
        this.cardSn = cardSn;
    }

    public string getMessage()
    {
        return message;
    }

    public void setMessage(string message)
    {
        this.message = message;
    }
}
