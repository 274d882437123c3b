using System.Collections.Generic;

/// <summary>
/// One item that the player holds: its serial number, item id, count, refine level and end, expiry
/// time and the item's own values: numbers (such as the score of a score card), or for a bundle
/// the SSimpleItems that it holds.
/// </summary>
public class SSimpleItem
{
    private string sn;
    private string itemId;
    private int count;
    private int refineLevel;
    private long refineEndTime;
    private long expireTime;
    private List<object> dynamicValues;

    public SSimpleItem()
    {
    }

    /// <summary>
    /// A copy of item; the copy shares item's dynamic values.
    /// </summary>
    public SSimpleItem(SSimpleItem item)
    {
        sn = item.sn;
        itemId = item.itemId;
        count = item.count;
        refineLevel = item.refineLevel;
        refineEndTime = item.refineEndTime;
        expireTime = item.expireTime;
        dynamicValues = item.dynamicValues;
    }

    public string getSn()
    {
        return sn;
    }

    public void setSn(string sn)
    {
        this.sn = sn;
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

    public int getRefineLevel()
    {
        return refineLevel;
    }

    public void setRefineLevel(int refineLevel)
    {
        this.refineLevel = refineLevel;
    }

    public long getRefineEndTime()
    {
        return refineEndTime;
    }

    public void setRefineEndTime(long refineEndTime)
    {
        this.refineEndTime = refineEndTime;
    }

    public long getExpireTime()
    {
        return expireTime;
    }

    public void setExpireTime(long expireTime)
    {
        this.expireTime = expireTime;
    }

    public List<object> getDynamicValues()
    {
        return dynamicValues;
    }

    public void setDynamicValues(List<object> dynamicValues)
    {
        this.dynamicValues = dynamicValues;
    }
}
