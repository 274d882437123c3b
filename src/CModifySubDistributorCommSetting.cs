/// <summary>
/// Holds four settings, a sub-distributor name, an invite code count and two money amounts. Each is
/// kept in a private field and exposed only through a plain get/set pair with no checks. A new
/// instance starts with a null name and all three ints at zero until its setters run.
/// </summary>
public class CModifySubDistributorCommSetting
{

    private string subDistributorName;
    private int inviteCodeCount;
    private int designatedLeveMoney;
    private int levelUpMoney;

    public CModifySubDistributorCommSetting()
    {
    }

    public string getSubDistributorName()
    {
        return subDistributorName;
    }

    public void setSubDistributorName(string subDistributorName)
    {
        this.subDistributorName = subDistributorName;
    }

    public int getInviteCodeCount()
    {
        return inviteCodeCount;
    }

    public void setInviteCodeCount(int inviteCodeCount)
    {
        this.inviteCodeCount = inviteCodeCount;
    }

    public int getDesignatedLeveMoney()
    {
        return designatedLeveMoney;
    }

    public void setDesignatedLeveMoney(int designatedLeveMoney)
    {
        this.designatedLeveMoney = designatedLeveMoney;
    }

    public int getLevelUpMoney()
    {
        return levelUpMoney;
    }

    public void setLevelUpMoney(int levelUpMoney)
    {
        this.levelUpMoney = levelUpMoney;
    }
}
