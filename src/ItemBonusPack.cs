/*
 * Bonus pack item that adds four lists to ItemBasic: fixed and random gold coin amounts as longs,
 * and fixed and random ItemInfo entries.
 */
using System.Collections.Generic;

public class ItemBonusPack : ItemBasic
{
    private List<long> fixGoldCoinList;
    private List<ItemInfo> fixItemList;
    private List<long> randomGoldCoinList;
    private List<ItemInfo> randomItemList;

    /// <summary>
    /// Copies the basic fields; all four lists stay null until their setters run.
    /// </summary>
    public ItemBonusPack(ItemBasic basic)
        : base(basic)
    {
    }

    /// <summary>
    /// Leaves every ItemBasic field at its default, as well as the four lists.
    /// </summary>
    public ItemBonusPack()
    {
    }
    public List<long> getFixGoldCoinList()
    {
        return fixGoldCoinList;
    }

    /// <summary>
    /// Stores the list by reference, so later edits by the caller show through the getter; the
    /// other three setters work the same way.
    /// </summary>
    public void setFixGoldCoinList(List<long> fixGoldCoinList)
    {
        this.fixGoldCoinList = fixGoldCoinList;
    }

    public List<ItemInfo> getFixItemList()
    {
        return fixItemList;
    }

    public void setFixItemList(List<ItemInfo> fixItemList)
    {
        this.fixItemList = fixItemList;
    }

    public List<long> getRandomGoldCoinList()
    {
        return randomGoldCoinList;
    }

    public void setRandomGoldCoinList(List<long> randomGoldCoinList)
    {
        this.randomGoldCoinList = randomGoldCoinList;
    }

    public List<ItemInfo> getRandomItemList()
    {
        return randomItemList;
    }

    public void setRandomItemList(List<ItemInfo> randomItemList)
    {
        this.randomItemList = randomItemList;
    }
}
