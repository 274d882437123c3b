/// <summary>
/// One range of the referral commission table (LevelInfo_AMFConfig): the rate paid for the levels
/// from lvBeg to lvEnd.
/// </summary>
public class CommissionRateInfo
{
    private int rangeId;
    private int lvBeg;
    private int lvEnd;
    private float comRate;

    public CommissionRateInfo()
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

    public int getLvBeg()
    {
        return lvBeg;
    }

    public void setLvBeg(int lvBeg)
    {
        this.lvBeg = lvBeg;
    }

    public int getLvEnd()
    {
        return lvEnd;
    }

    public void setLvEnd(int lvEnd)
    {
        this.lvEnd = lvEnd;
    }

    public float getComRate()
    {
        return comRate;
    }

    public void setComRate(float comRate)
    {
        this.comRate = comRate;
    }
}
