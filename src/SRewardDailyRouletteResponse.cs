using System.Collections.Generic;

/// <summary>
/// The daily roulette: the texts on the wheel, the index that it stops at, how big the reward is,
/// whether the player may spin or collect, and the id of this round.
/// </summary>
public class SRewardDailyRouletteResponse
{
    private int errorCode;
    private List<string> roulette;
    private int bingoIDX;
    private int rewardLevel;
    private bool isCanSpin;
    private bool isCanGetReward;
    private string orderID;

    public SRewardDailyRouletteResponse()
    {
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<string> getRoulette()
    {
        return roulette;
    }

    public void setRoulette(List<string> roulette)
    {
        this.roulette = roulette;
    }

    public int getBingoIDX()
    {
        return bingoIDX;
    }

    public void setBingoIDX(int bingoIDX)
    {
        this.bingoIDX = bingoIDX;
    }

    public int getRewardLevel()
    {
        return rewardLevel;
    }

    public void setRewardLevel(int rewardLevel)
    {
        this.rewardLevel = rewardLevel;
    }

    public bool getisCanSpin()
    {
        return isCanSpin;
    }

    public void setisCanSpin(bool isCanSpin)
    {
        this.isCanSpin = isCanSpin;
    }

    public bool getisCanGetReward()
    {
        return isCanGetReward;
    }

    public void setisCanGetReward(bool isCanGetReward)
    {
        this.isCanGetReward = isCanGetReward;
    }

    public string getOrderID()
    {
        return orderID;
    }

    public void setOrderID(string orderID)
    {
        this.orderID = orderID;
    }
}
