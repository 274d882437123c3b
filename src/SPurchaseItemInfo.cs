using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One offer of the game server's deposit screen: what is paid (from) and what is got (to), by
/// its PurchaseType. A from or to text that is a number is a string table key. The store product
/// id is the app store's product that a deposit offer is bought as.
/// </summary>
public class SPurchaseItemInfo : IPurchaseItemInfo
{
    private string id;
    private int type;
    private string iconId;
    private double fromValue;
    private string fromText;
    private int toValueNum;
    private string toText;
    private string eventDesc;
    private bool recommand;
    private string storeProductId;
    private List<SPurchaseItemInfo> childs;

    public SPurchaseItemInfo()
    {
    }

    public string getId()
    {
        return id;
    }

    public void setId(string id)
    {
        this.id = id;
    }

    public int getType()
    {
        return type;
    }

    public void setType(int type)
    {
        this.type = type;
    }

    public string getIconId()
    {
        return iconId;
    }

    public void setIconId(string iconId)
    {
        this.iconId = iconId;
    }

    public double getFromValue()
    {
        return fromValue;
    }

    public void setFromValue(double fromValue)
    {
        this.fromValue = fromValue;
    }

    /// <summary>
    /// The from value as a whole number, which the offer list sorts by.
    /// </summary>
    public int getFromValueNum()
    {
        return (int)fromValue;
    }

    public string getFromText()
    {
        return fromText;
    }

    public void setFromText(string fromText)
    {
        this.fromText = fromText;
    }

    public int getToValueNum()
    {
        return toValueNum;
    }

    public void setToValueNum(int toValueNum)
    {
        this.toValueNum = toValueNum;
    }

    public string getToText()
    {
        return toText;
    }

    public void setToText(string toText)
    {
        this.toText = toText;
    }

    public string getEventDesc()
    {
        return eventDesc;
    }

    public void setEventDesc(string eventDesc)
    {
        this.eventDesc = eventDesc;
    }

    public bool isRecommand()
    {
        return recommand;
    }

    public void setRecommand(bool recommand)
    {
        this.recommand = recommand;
    }

    public string getStoreProductId()
    {
        return storeProductId;
    }

    public void setStoreProductId(string storeProductId)
    {
        this.storeProductId = storeProductId;
    }

    /// <summary>
    /// The offers under this one, or null for an offer that has none.
    /// </summary>
    public IList getChilds()
    {
        return childs;
    }

    public void setChilds(List<SPurchaseItemInfo> childs)
    {
        this.childs = childs;
    }
}
