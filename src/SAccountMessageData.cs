/// <summary>
/// An account error that the server sends during login and character creation, with the seconds
/// left before a locked invite code opens again.
/// </summary>
public class SAccountMessageData
{
    private int errorCode;
    private int inviteCodeUnlockTime;

    public SAccountMessageData()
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

    public int getInviteCodeUnlockTime()
    {
        return inviteCodeUnlockTime;
    }

    public void setInviteCodeUnlockTime(int inviteCodeUnlockTime)
    {
        this.inviteCodeUnlockTime = inviteCodeUnlockTime;
    }
}
