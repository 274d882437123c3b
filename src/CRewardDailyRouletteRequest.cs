/// <summary>
/// Holds an int type and an order id string; type starts at 0 and orderID at null until set.
/// </summary>
public class CRewardDailyRouletteRequest
{

    private int type;
    private string orderID;

    public CRewardDailyRouletteRequest()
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

    public string getOrderID()
    {
        return orderID;
    }

    public void setOrderID(string orderID)
    {
        this.orderID = orderID;
    }
}
