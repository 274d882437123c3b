/// <summary>
/// The answer to CGetContinueRewardRequest (S_GET_CONTINUE_REWARD): the error code and the
/// continuous rewards' state after the request.
/// </summary>
public class SGetContinueRewardResponse
{
    private int errorCode;
    private ContinuiusRewardInfo rewardInfo;

    public SGetContinueRewardResponse()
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

    public ContinuiusRewardInfo getRewardInfo()
    {
        return rewardInfo;
    }

    public void setRewardInfo(ContinuiusRewardInfo rewardInfo)
    {
        this.rewardInfo = rewardInfo;
    }
}
