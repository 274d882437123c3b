/// <summary>
/// The reply to a game's seat check, with the error code. DoSeat keeps it as the current seat, so
/// it is a UniformSeatData and therefore a class, not an interface.
/// </summary>
public abstract class ISlotGameDoSeatVerifyResponse : UniformSeatData, IErrorCode
{
    private int errorCode;

    protected ISlotGameDoSeatVerifyResponse()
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
}
