/// <summary>
/// The character locked for push notices and the device token that the server stored for it.
/// </summary>
public class SUpdateLastLockPlayerAndDeviceTokenResponse
{
    /// <summary>
    /// Starts at 0 and is only stored and returned here; this class gives no meaning to any value.
    /// </summary>
    private int errorCode;
    private GUID lastLockPlayerGUID;
    /// <summary>
    /// Held apart from lastLockPlayerGUID, and neither setter updates the other, so both must be
    /// set for them to match.
    /// </summary>
    private string lastLockPlayerGUIDString;
    private string deviceToken;

    /// <summary>
    /// Every setter below stores its argument as given, with no null or format check.
    /// </summary>
    public SUpdateLastLockPlayerAndDeviceTokenResponse()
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

    public GUID getLastLockPlayerGUID()
    {
        return lastLockPlayerGUID;
    }

    public void setLastLockPlayerGUID(GUID lastLockPlayerGUID)
    {
        this.lastLockPlayerGUID = lastLockPlayerGUID;
    }

    public string getLastLockPlayerGUIDString()
    {
        return lastLockPlayerGUIDString;
    }

    public void setLastLockPlayerGUIDString(string lastLockPlayerGUIDString)
    {
        this.lastLockPlayerGUIDString = lastLockPlayerGUIDString;
    }

    public string getDeviceToken()
    {
        return deviceToken;
    }

    public void setDeviceToken(string deviceToken)
    {
        this.deviceToken = deviceToken;
    }
}
