/// <summary>
/// Settings for one hall, read by Quanotra_Gamehall.setInfo to set up that hall's button.
/// </summary>
public class QuanotraHallOption
{

    /// <summary>
    /// 進入此大廳的等級
    /// </summary>
    private int enterHallLevel;

    /// <summary>
    /// 一般大廳最大人數
    /// </summary>
    private int maxUser;

    /// <summary>
    /// 此大廳是否為GM大廳
    /// </summary>
    private bool isGmHall;

    /// <summary>
    /// 此大廳是否為活動大廳
    /// </summary>
    private bool isActivityHall;

    /// <summary>
    /// 大廳類別
    /// </summary>
    private string halltype;

    /// <summary>
    /// 此大廳需要的大廳評等文字
    /// </summary>
    private int hallstringTableId;

    /// <summary>
    /// 此大廳是否可以購買Voucher
    /// </summary>
    private bool canBuyQuanotraVoucher;

    /// <summary>
    /// 此大廳的Voucher價格
    /// </summary>
    private int quanotraVoucherNeedGoldCoin;

    /// <summary>
    /// 此大廳的Voucher ID
    /// </summary>
    private string quanotraVoucherId;

    /// <summary>
    /// 一輪翻幾張
    /// </summary>
    private int cardCountOneRound;


    /// <summary>
    /// 是否會顯示最大Prize奪取活動文案
    /// </summary>
    private bool showBiggestPrize;

    /// <summary>
    /// 翻卡活動最大獎金
    /// </summary>
    private int biggestPrizeGoldCoin;


    /// <summary>
    /// 這個大廳拿來判斷活動用的setting
    /// </summary>
    private GameActivitySettings gameActivitySettings;


    /// <summary>
    /// Every field starts at its default (0, false or null) until a setter runs.
    /// </summary>
    public QuanotraHallOption() { }




    /// <summary>
    /// 一般大廳最大人數
    /// </summary>
    /// <returns></returns>
    public int getMaxUser()
    {
        return maxUser;
    }

    /// <summary>
    /// 一般大廳最大人數
    /// </summary>
    public void setMaxUser(int maxUser)
    {
        this.maxUser = maxUser;
    }

    /// <summary>
    /// 是否為GM大廳
    /// </summary>
    /// <returns></returns>
    public bool getisGmHall()
    {
        // Shown code never reads this; the GM button is set up by hall type alone.
        return isGmHall;
    }
    /// <summary>
    /// 是否為GM大廳
    /// </summary>
    public void setGmHall(bool isGmHall)
    {
        this.isGmHall = isGmHall;
    }

    /// <summary>
    /// 是否為活動大廳
    /// </summary>
    /// <returns></returns>
    public bool getisActivityHall()
    {
        return isActivityHall;
    }
    /// <summary>
    /// 是否為活動大廳
    /// </summary>
    public void setActivityHall(bool isActivityHall)
    {
        this.isActivityHall = isActivityHall;
    }





    /// <summary>
    /// 大廳種類
    /// </summary>
    /// <returns></returns>
    public string getHalltype()
    {
        // Must exactly match one of "HALL_GM", "HALL_ACTIVITY", "HALL_100", "HALL_500",
        // "HALL_1000", "HALL_2000" or "HALL_5000". Any other value matches no case in
        // Quanotra_Gamehall.setInfo, so no button is set up for it.
        return halltype;
    }
    /// <summary>
    /// 大廳種類
    /// </summary>
    public void setHalltype(string halltype)
    {
        this.halltype = halltype;
    }


    /// <summary>
    /// 此大廳需要的大廳評等文字
    /// </summary>
    /// <returns></returns>
    public int getHallstringTableId()
    {
        // This is a string table id, not the text.
        return hallstringTableId;
    }
    /// <summary>
    /// 此大廳需要的大廳評等文字
    /// </summary>
    public void setHallstringTableId(int hallstringTableId)
    {
        this.hallstringTableId = hallstringTableId;
    }


    /// <summary>
    /// 此大廳是否可以購買Voucher
    /// </summary>
    /// <returns></returns>
    public bool isCanBuyQuanotraVoucher()
    {
        return canBuyQuanotraVoucher;
    }

    /// <summary>
    /// 此大廳是否可以購買Voucher
    /// </summary>
    public void setCanBuyQuanotraVoucher(bool canBuyQuanotraVoucher)
    {
        this.canBuyQuanotraVoucher = canBuyQuanotraVoucher;
    }

    /// <summary>
    /// 此大廳的Voucher價格
    /// </summary>
    /// <returns></returns>
    public int getQuanotraVoucherNeedGoldCoin()
    {
        return quanotraVoucherNeedGoldCoin;
    }

    /// <summary>
    /// 此大廳的Voucher價格
    /// </summary>
    public void setQuanotraVoucherNeedGoldCoin(int quanotraVoucherNeedGoldCoin)
    {
        this.quanotraVoucherNeedGoldCoin = quanotraVoucherNeedGoldCoin;
    }

    /// <summary>
    /// 此大廳的Voucher ID
    /// </summary>
    /// <returns></returns>
    public string getQuanotraVoucherId()
    {
        return quanotraVoucherId;
    }

    /// <summary>
    /// 此大廳的Voucher ID
    /// </summary>
    public void setQuanotraVoucherId(string quanotraVoucherId)
    {
        this.quanotraVoucherId = quanotraVoucherId;
    }

    /// <summary>
    /// 一輪翻幾張
    /// </summary>
    /// <returns></returns>
    public int getCardCountOneRound()
    {
        // Shown code never reads this.
        return cardCountOneRound;
    }

    /// <summary>
    /// 一輪翻幾張
    /// </summary>
    public void setCardCountOneRound(int cardCountOneRound)
    {
        this.cardCountOneRound = cardCountOneRound;
    }

    /// <summary>
    /// 是否會顯示最大Prize奪取活動文案
    /// </summary>
    /// <returns></returns>
    public bool isShowBiggestPrize()
    {
        return showBiggestPrize;
    }

    /// <summary>
    /// 是否會顯示最大Prize奪取活動文案
    /// </summary>
    public void setShowBiggestPrize(bool showBiggestPrize)
    {
        this.showBiggestPrize = showBiggestPrize;
    }

    /// <summary>
    /// 翻卡活動最大獎金
    /// </summary>
    /// <returns></returns>
    public int getBiggestPrizeGoldCoin()
    {
        // Shown with "N0" grouping on the hall buttons, so 50000 appears as "50,000".
        return biggestPrizeGoldCoin;
    }

    /// <summary>
    /// 翻卡活動最大獎金
    /// </summary>
    public void setBiggestPrizeGoldCoin(int biggestPrizeGoldCoin)
    {
        this.biggestPrizeGoldCoin = biggestPrizeGoldCoin;
    }

    /// <summary>
    /// 這個大廳拿來判斷活動用的setting
    /// </summary>
    /// <returns></returns>
    public GameActivitySettings getGameActivitySettings()
    {
        // May be null. setInfo then keeps the activity times it loaded before, so the timer state
        // can outlive the settings that made it.
        return gameActivitySettings;
    }
    /// <summary>
    /// 這個大廳拿來判斷活動用的setting
    /// </summary>
    public void setGameActivitySettings(GameActivitySettings gameActivitySettings)
    {
        this.gameActivitySettings = gameActivitySettings;
    }

    /// <summary>
    /// 進入此大廳的等級
    /// </summary>
    /// <returns></returns>
    public int getEnterHallLevel()
    {
        // Compared with the player's level by CheckIsOpen. A player whose level is below it sees a
        // locked button.
        return enterHallLevel;
    }
    /// <summary>
    /// 進入此大廳的等級
    /// </summary>
    public void setEnterHallLevel(int enterHallLevel)
    {
        this.enterHallLevel = enterHallLevel;
    }


}
