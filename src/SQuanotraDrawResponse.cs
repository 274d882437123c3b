using System.Collections.Generic;

/// <summary>
/// The cards drawn, in order, with the prizes left in the hall's pool and the draws made so far.
/// </summary>
public class SQuanotraDrawResponse : IErrorCode
{
    private int errorCode;
    private List<QuanotraDrawResult> drawItems;
    private List<QuanotraDrawResult> restOfItems;
    private int drawCount;

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<QuanotraDrawResult> getDrawItems()
    {
        return drawItems;
    }

    public void setDrawItems(List<QuanotraDrawResult> drawItems)
    {
        this.drawItems = drawItems;
    }

    public List<QuanotraDrawResult> getRestOfItems()
    {
        return restOfItems;
    }

    public void setRestOfItems(List<QuanotraDrawResult> restOfItems)
    {
        this.restOfItems = restOfItems;
    }

    public int getDrawCount()
    {
        return drawCount;
    }

    public void setDrawCount(int drawCount)
    {
        this.drawCount = drawCount;
    }
}
