/*
 * Holds an item id, a count and an item serial, and tells whether the id equals CRYSTAL_ID.
 */
using System;
/// <summary>
/// ItemSimpleData
///
/// class for item type request
/// </summary>
public class ItemSimpleData
{
    public const string CRYSTAL_ID = "CRYSTAL";

    private string itemid;
    private int count;
    private string itemSn;

    public ItemSimpleData() { }

    /// <summary>
    /// string.Equals compares ordinally and case-sensitively, so "crystal" returns false. A null
    /// itemid throws NullReferenceException because Equals is called on it.
    /// </summary>
    public bool isCrystal()
    {
        if (itemid.Equals(CRYSTAL_ID))
        {
            return true;
        }
        return false;
    }

    public string getItemid()
    {
        return itemid;
    }

    public void setItemid(string itemid)
    {
        this.itemid = itemid;
    }

    public int getCount()
    {
        return count;
    }

    public void setCount(int count)
    {
        this.count = count;
    }

    public string getItemSn()
    {
        return itemSn;
    }

    public void setItemSn(string itemSn)
    {
        this.itemSn = itemSn;
    }
}
