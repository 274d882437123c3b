/// <summary>
/// The continuous rewards' request (C_GET_CONTINUE_REWARD): type 0 asks for their state, 1 claims
/// the verification reward and 2 the purchase reward.
/// </summary>
public class CGetContinueRewardRequest
{
    private int type;

    public CGetContinueRewardRequest()
    {
    }

    public int getType()
    {
        return type;
    }

    public void setType(int type)
    {
        this.type = type;
    }
}
