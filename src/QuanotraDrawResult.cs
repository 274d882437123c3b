/// <summary>
/// 抽卡結果
/// </summary>
public class QuanotraDrawResult
{
    /// <summary>
    /// 是否中獎
    /// </summary>
    private bool winPrize;
    /// <summary>
    /// 抽到的獎項
    /// </summary>
    private SSimpleItem item;

    /// <summary>
    /// Holds one draw's outcome: whether it won, and which item it gave.
    /// </summary>
    public QuanotraDrawResult() { }


    /// <summary>
    /// 是否中獎
    /// </summary>
    /// <returns></returns>
    public bool isWinPrize()
    {
        // Only a stored flag; nothing here checks it against the item.
        return winPrize;
    }

    public void setWinPrize(bool winPrize)
    {
        this.winPrize = winPrize;
    }


    /// <summary>
    /// 那個項目中獎物品
    /// </summary>
    /// <returns></returns>
    public SSimpleItem getItem()
    {
        // Can be null if no item was ever set.
        return item;
    }

    public void setItem(SSimpleItem item)
    {
        this.item = item;
    }


}
