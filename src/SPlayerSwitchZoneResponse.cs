/// <summary>
/// Allows the switch to another zone; the verify code logs into it.
/// </summary>
public class SPlayerSwitchZoneResponse
{
    private int errorCode;
    private string verifyCode;

    public SPlayerSwitchZoneResponse()
    {
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public string getVerifyCode()
    {
        return verifyCode;
    }

    public void setVerifyCode(string verifyCode)
    {
        this.verifyCode = verifyCode;
    }
}
