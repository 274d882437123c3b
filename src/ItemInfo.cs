/*
 * Item id string and int count behind get/set pairs; ItemBonusPack keeps lists of these for its
 * fixed and random items.
 */
using UnityEngine;

public class ItemInfo
{
    private string itemId;
    private int count;

    public ItemInfo()
    {
    }

    public string getItemId()
    {
        return itemId;
    }

    public void setItemId(string itemId)
    {
        this.itemId = itemId;
    }

    public int getCount()
    {
        return count;
    }

    public void setCount(int count)
    {
        this.count = count;
    }

}
