/// <summary>
/// The auto-play settings that a slot game's spin request carries (SlotMenu.GetAutoPlayData fills
/// them from AutoPlayData): the coin limits, the single-win limit, the rounds left and the stop
/// flags. A limit that is not set stays 0, which the server reads as no limit.
/// </summary>
public class SlotOptionBase
{
    private long stopMaxMoney;
    private long stopMinMoney;
    private bool stopJP;
    private int round;
    private long bigScoreMoney;
    private bool isOfflinespin;
    private bool isfastStop;
    private bool isbounsgame;

    public long getStopMaxMoney()
    {
        return stopMaxMoney;
    }

    public void setStopMaxMoney(long stopMaxMoney)
    {
        this.stopMaxMoney = stopMaxMoney;
    }

    public long getStopMinMoney()
    {
        return stopMinMoney;
    }

    public void setStopMinMoney(long stopMinMoney)
    {
        this.stopMinMoney = stopMinMoney;
    }

    public bool isStopJP()
    {
        return stopJP;
    }

    public void setStopJP(bool stopJP)
    {
        this.stopJP = stopJP;
    }

    public int getRound()
    {
        return round;
    }

    public void setRound(int round)
    {
        this.round = round;
    }

    public long getBigScoreMoney()
    {
        return bigScoreMoney;
    }

    public void setBigScoreMoney(long bigScoreMoney)
    {
        this.bigScoreMoney = bigScoreMoney;
    }

    public bool getIsOfflinespin()
    {
        return isOfflinespin;
    }

    public void setOfflinespin(bool isOfflinespin)
    {
        this.isOfflinespin = isOfflinespin;
    }

    public bool IsfastStop()
    {
        return isfastStop;
    }

    public void setIsfastStop(bool isfastStop)
    {
        this.isfastStop = isfastStop;
    }

    public bool getIsbounsgame()
    {
        return isbounsgame;
    }

    public void setIsbounsgame(bool isbounsgame)
    {
        this.isbounsgame = isbounsgame;
    }
}
