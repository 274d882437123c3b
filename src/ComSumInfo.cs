/// <summary>
/// Pairs an int range id with a comSum kept as a string, so no number in it is parsed here.
/// </summary>
public class ComSumInfo
{
    private int rangeId;
    private string comSum;

    public ComSumInfo()
    {
    }
    public int getRangeId()
    {
        return rangeId;
    }

    public void setRangeId(int rangeId)
    {
        this.rangeId = rangeId;
    }

    public string getComSum()
    {
        return comSum;
    }

    public void setComSum(string comSum)
    {
        this.comSum = comSum;
    }
}
