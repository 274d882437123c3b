/// <summary>
/// The result of renaming the character with a change-name card.
/// </summary>
public class SUseChangeNameCardResponse
{
    private int errorCode;

    public SUseChangeNameCardResponse()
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
