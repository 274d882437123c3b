/// <summary>
/// The notice of what a character's offline spins came to, sent after the character logs in.
/// </summary>
public class SOfflineSpinResultMessage
{
    private OfflineSpinResult result;

    public SOfflineSpinResultMessage()
    {
    }

    public OfflineSpinResult getResult()
    {
        return result;
    }

    public void setResult(OfflineSpinResult result)
    {
        this.result = result;
    }
}
