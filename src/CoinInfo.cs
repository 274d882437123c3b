/// <summary>
/// Pairs an int coin type with a long amount. Both are 0 until set, and the long holds values
/// beyond int range.
/// </summary>
public class CoinInfo
{
    private int coinType;
    private long value;

    public CoinInfo()
    {
    }
    public int getCoinType()
    {
        return coinType;
    }

    public void setCoinType(int coinType)
    {
        this.coinType = coinType;
    }

    public long getValue()
    {
        return value;
    }

    public void setValue(long value)
    {
        this.value = value;
    }
}
