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

    public List<QuanotraDrawResult> getDrawItems()
    {
        return drawItems;
    }

    public List<QuanotraDrawResult> getRestOfItems()
    {
        return restOfItems;
    }

    public int getDrawCount()
    {
        return drawCount;
    }
}
