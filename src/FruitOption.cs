/*
 * Spin settings sent inside CFruitSpinRequest, each behind a getter and setter. They cover money
 * bounds for stopping, a jackpot-stop flag, a round count, a threshold for the big-win
 * presentation, and the offline, fast-stop and bonus-game flags.
 */
using UCSS;
public class FruitOption
{
    /// <summary>
    /// stopMaxMoney, stopMinMoney and bigScoreMoney are public fields that also have setters, so
    /// they can be written either way.
    /// </summary>
    public long stopMaxMoney;

    public long stopMinMoney;

    /// <summary>
    /// Defaults to no jackpot stop and round 0; fast stop and bonus game also start off.
    /// </summary>
    private bool stopJP = false;
    private int round = 0;

    /// <summary>
    /// 中獎金額大於bigScoreMoney時,走走情境演出
    /// </summary>
    public long bigScoreMoney;

    /// <summary>
    /// Has no initializer, so it starts false like any bool field.
    /// </summary>
    private bool isOfflinespin;
    private bool isfastStop = false;
    private bool isbounsgame = false;

    public bool getIsbounsgame()
    {
        return isbounsgame;
    }

    public void setIsbounsgame(bool isbounsgame)
    {
        this.isbounsgame = isbounsgame;
    }

    public bool IsfastStop()
    {
        return isfastStop;
    }

    public void setIsfastStop(bool isfastStop)
    {
        this.isfastStop = isfastStop;
    }


    public long getStopMaxMoney() {
		return stopMaxMoney;
	}

	public void setStopMaxMoney(long stopMaxMoney) {
		this.stopMaxMoney = stopMaxMoney;
	}

	public long getStopMinMoney() {
		return stopMinMoney;
	}

	public void setStopMinMoney(long stopMinMoney) {
		this.stopMinMoney = stopMinMoney;
	}

	public bool isStopJP() {
		return stopJP;
	}

	public void setStopJP(bool stopJP) {
		this.stopJP = stopJP;
	}

	public int getRound() {
		return round;
	}

	public void setRound(int round) {
		this.round = round;
	}

	public long getBigScoreMoney() {
		return bigScoreMoney;
	}

	public void setBigScoreMoney(long bigScoreMoney) {
		this.bigScoreMoney = bigScoreMoney;
	}

	public bool getIsOfflinespin() {
		return isOfflinespin;
	}

	public void setOfflinespin(bool isOfflinespin) {
		this.isOfflinespin = isOfflinespin;
	}
}
