/// <summary>
/// The result of leaving a machine, with the hall that the player returns to.
/// </summary>
public class SlotGameLeaveResponse : ISlotGameLeaveResponse
{
    private int errorCode;
    private string halltype;

    public SlotGameLeaveResponse()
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

    public string getHalltype()
    {
        return halltype;
    }

    public void setHalltype(string halltype)
    {
        this.halltype = halltype;
    }
}
