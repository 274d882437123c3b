/// <summary>
/// Carries a user GUID and a verify code, set together by the only constructor and replaceable
/// through setters. GUID is a class, so the instance shares that object rather than copying it.
/// </summary>
public class CPlayerLoginZoneRequest
{

    private GUID userId;
    private string verifyCode;

    public CPlayerLoginZoneRequest(GUID a_userId, string a_verifyCode)
    {
        userId = a_userId;
        verifyCode = a_verifyCode;
    }
    public GUID getUserId()
    {
        return userId;
    }

    public void setUserId(GUID userId)
    {
        this.userId = userId;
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
