using System;
using System.Collections;

/// <summary>
/// A payment method of the account platform's web payment (or one added in the deposit screen's
/// settings), as the platform's JSON gives it. A method may hold sub-methods (childs) or, when the
/// platform is asked for them, products. pm_hidden "n" shows the method; anything else hides it.
/// A method shows only its name, like a free-amount offer: the amount is chosen among its products
/// or on the platform's payment page.
/// </summary>
[Serializable]
public class DepositMethods : IPurchaseItemInfo
{
    public string pm_id;
    public string pm_name;
    public string pm_icon;
    public string pm_desc;
    public string pm_hidden = "n";
    public DepositMethods[] childs;

    public string getId()
    {
        return pm_id;
    }

    public int getType()
    {
        return (int)PurchaseType.FREE_EXCHANGE;
    }

    public string getIconId()
    {
        return pm_icon;
    }

    public double getFromValue()
    {
        return 0;
    }

    public int getFromValueNum()
    {
        return 0;
    }

    public string getFromText()
    {
        return string.Empty;
    }

    public int getToValueNum()
    {
        return 0;
    }

    public string getToText()
    {
        return pm_name;
    }

    public string getEventDesc()
    {
        return pm_desc;
    }

    public bool isRecommand()
    {
        return false;
    }

    public string getStoreProductId()
    {
        return string.Empty;
    }

    /// <summary>
    /// The sub-methods, or null for a method that has none.
    /// </summary>
    public IList getChilds()
    {
        return childs == null || childs.Length == 0 ? null : childs;
    }
}
