using System;
using System.Collections;

/// <summary>
/// One product of a payment method, as the account platform's JSON gives it: its id, the price
/// and currency paid and the points got. pm_id is the method it belongs to, which the deposit list
/// sets when it shows the products.
/// </summary>
[Serializable]
public class Payment_Products : IPurchaseItemInfo
{
    public string pm_id;
    public string pp_id;
    public string pp_name;
    public string pp_icon;
    public string pp_desc;
    public string pp_currency;
    public double pp_price;
    public int pp_point;
    public bool pp_hot;

    public string getId()
    {
        return pp_id;
    }

    public int getType()
    {
        return (int)PurchaseType.DEPOSIT;
    }

    public string getIconId()
    {
        return pp_icon;
    }

    public double getFromValue()
    {
        return pp_price;
    }

    public int getFromValueNum()
    {
        return (int)pp_price;
    }

    public string getFromText()
    {
        return pp_currency;
    }

    public int getToValueNum()
    {
        return pp_point;
    }

    public string getToText()
    {
        return pp_name;
    }

    public string getEventDesc()
    {
        return pp_desc;
    }

    public bool isRecommand()
    {
        return pp_hot;
    }

    public string getStoreProductId()
    {
        return pp_id;
    }

    public IList getChilds()
    {
        return null;
    }
}
