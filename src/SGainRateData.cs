/// <summary>
/// One gain rate that a machine offers: its id and the rate.
/// </summary>
public class SGainRateData
{
    private int gainRateID;
    private int rate;

    public SGainRateData()
    {
    }

    public int getGainRateID()
    {
        return gainRateID;
    }

    public void setGainRateID(int gainRateID)
    {
        this.gainRateID = gainRateID;
    }

    public int getRate()
    {
        return rate;
    }

    public void setRate(int rate)
    {
        this.rate = rate;
    }
}
