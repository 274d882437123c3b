/// <summary>
/// What one hole of the dig bonus holds: awardType 0 nothing, 1 the award that ends the dog, 2 coins
/// (addMoney), 3 a double; afterMoney is the digging dog's score after it.
/// </summary>
public class DOGGYDigAwardInfo
{
    public int awardType;
    public long addMoney;
    public long afterMoney;
}
