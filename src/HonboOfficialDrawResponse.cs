/// <summary>
/// The money that the player drew from the official red envelope; zero or less means it was empty.
/// </summary>
public class HonboOfficialDrawResponse
{
    private int errorCode;
    private int money;

    public HonboOfficialDrawResponse()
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

    public int getMoney()
    {
        return money;
    }

    public void setMoney(int money)
    {
        this.money = money;
    }
}
