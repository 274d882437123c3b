/// <summary>
/// Describes a move to another zone: a target zone id, a user GUID, a verify code and an int error
/// code, each read and written through a get/set pair. Three constructors fill nothing, only the
/// target, or the target, user and code. No constructor sets errorCode, so it stays 0 until
/// setErrorCode runs.
/// </summary>
public class CPlayerSwitchZoneRequest
{

    private string verifyCode;
    private string targetZoneId;
    private GUID userId;
    private int errorCode;

    public CPlayerSwitchZoneRequest()
    {
    }
    /// <summary>
    /// Leaves userId and verifyCode null; set them before use.
    /// </summary>
    public CPlayerSwitchZoneRequest(string targetZoneId)
    {
        this.targetZoneId = targetZoneId;
    }
    public CPlayerSwitchZoneRequest(string targetZoneId, GUID playerGUID, string sVerifyCode)
    {
        this.targetZoneId = targetZoneId;
        this.userId = playerGUID;
        this.verifyCode = sVerifyCode;
    }
    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public GUID getUserId()
    {
        return userId;
    }

    public void setUserId(GUID userId)
    {
        this.userId = userId;
    }

    public string getTargetZoneId()
    {
        return targetZoneId;
    }

    public void setTargetZoneId(string targetZoneId)
    {
        this.targetZoneId = targetZoneId;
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
