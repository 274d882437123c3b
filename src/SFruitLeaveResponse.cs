/// <summary>
/// Response to leaving the fruit slot game, carrying an error code and the hall type, with public
/// fields that can also be set directly.
/// </summary>
public class SFruitLeaveResponse : ISlotGameLeaveResponse
{
    public int errorCode;
    public string halltype;

    public SFruitLeaveResponse()
    {
    }

    public string getHalltype()
    {
        return this.halltype;
    }

    public void setHalltype(string halltype)
    {
        this.halltype = halltype;
    }

    public int getErrorCode()
    {
        return this.errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }
}
