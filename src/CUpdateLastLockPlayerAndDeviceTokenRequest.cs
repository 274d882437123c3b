/// <summary>
/// Carries two player GUIDs, one for the last lock and one for the current lock, plus a device
/// token string, each behind a get/set pair. The constructor sets nothing, so every field is null
/// until its setter runs. The GUIDs are stored by reference and not copied.
/// </summary>
public class CUpdateLastLockPlayerAndDeviceTokenRequest
{
    private GUID lastLockPlayerGUID;
    private GUID currentLockPlayerGUID;
    private string deviceToken;

    public CUpdateLastLockPlayerAndDeviceTokenRequest()
    {
    }

    public GUID getLastLockPlayerGUID()
    {
        return lastLockPlayerGUID;
    }

    public void setLastLockPlayerGUID(GUID lastLockPlayerGUID)
    {
        this.lastLockPlayerGUID = lastLockPlayerGUID;
    }

    public GUID getCurrentLockPlayerGUID()
    {
        return currentLockPlayerGUID;
    }

    public void setCurrentLockPlayerGUID(GUID currentLockPlayerGUID)
    {
        this.currentLockPlayerGUID = currentLockPlayerGUID;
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
