/*
 * Holds one player's data as plain private fields behind get and set pairs, with no logic of its
 * own. Each getter returns its field as last stored, and each setter stores its argument without
 * any check. Fields that are never set keep their C# defaults: null for strings and lists, zero
 * for numbers and false for flags. Nothing ties one field to another, so whoever fills this object
 * sets each piece on its own, and readers get exactly what was put in.
 */
using System.Collections.Generic;

/// <summary>
/// The player as the server sends it when the player logs into a zone. Money and experience are
/// strings; the items come as counts by item id (itemFields) and as the held items themselves,
/// each with its serial number (items).
/// </summary>
public class SSimplePlayer
{
    private string zoneId;
    private GUID guid;
    /// <summary>
    /// Kept apart from guid, and setGuid does not touch it, so both must be set for them to agree.
    /// </summary>
    private string strGuid;
    private GUID accountId;
    private string name;
    private int level;
    private int vip;
    private long vipExp;
    private int continuousLoginCount;
    private string facephoto;
    private bool trialAccount;
    /// <summary>
    /// The three coin amounts are held as text, so any sum or comparison needs the caller to parse
    /// them first; this class neither parses nor checks them.
    /// </summary>
    private string goldCoin;
    private string trialCoin;
    private string luckyCoin;
    /// <summary>
    /// itemFields and items are two independent lists, and nothing here checks that the counts in
    /// one match the entries in the other.
    /// </summary>
    private List<ItemField> itemFields;
    private List<SSimpleItem> items;
    private long silentExpireTime;
    private string inviteCode;
    /// <summary>
    /// The three experience strings are independent of level, and setLevel leaves them as they are.
    /// </summary>
    private string totalExp;
    private string currentExp;
    private string toNextLevelExp;
    private bool gender;
    private int crystal;
    private long banTalkTime;
    /// <summary>
    /// These two are public fields with no accessors, read and written directly, unlike the private
    /// fields above; both start as false.
    /// </summary>
    public bool isVerifiedMember;
    public bool useInviteCode;

    public SSimplePlayer()
    {
    }

    public string getZoneId()
    {
        return zoneId;
    }

    public void setZoneId(string zoneId)
    {
        this.zoneId = zoneId;
    }

    public GUID getGuid()
    {
        return guid;
    }

    public void setGuid(GUID guid)
    {
        this.guid = guid;
    }

    public string getStrGuid()
    {
        return strGuid;
    }

    public void setStrGuid(string strGuid)
    {
        this.strGuid = strGuid;
    }

    public GUID getAccountId()
    {
        return accountId;
    }

    public void setAccountId(GUID accountId)
    {
        this.accountId = accountId;
    }

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public int getLevel()
    {
        return level;
    }

    public void setLevel(int level)
    {
        this.level = level;
    }

    public int getVip()
    {
        return vip;
    }

    public void setVip(int vip)
    {
        this.vip = vip;
    }

    public long getVipExp()
    {
        return vipExp;
    }

    public void setVipExp(long vipExp)
    {
        this.vipExp = vipExp;
    }

    public int getContinuousLoginCount()
    {
        return continuousLoginCount;
    }

    public void setContinuousLoginCount(int continuousLoginCount)
    {
        this.continuousLoginCount = continuousLoginCount;
    }

    public string getFacephoto()
    {
        return facephoto;
    }

    public void setFacephoto(string facephoto)
    {
        this.facephoto = facephoto;
    }

    public bool getTrialAccount()
    {
        return trialAccount;
    }

    public void setTrialAccount(bool trialAccount)
    {
        this.trialAccount = trialAccount;
    }

    public string getGoldCoin()
    {
        return goldCoin;
    }

    public void setGoldCoin(string goldCoin)
    {
        this.goldCoin = goldCoin;
    }

    public string getTrialCoin()
    {
        return trialCoin;
    }

    public void setTrialCoin(string trialCoin)
    {
        this.trialCoin = trialCoin;
    }

    public string getLuckyCoin()
    {
        return luckyCoin;
    }

    public void setLuckyCoin(string luckyCoin)
    {
        this.luckyCoin = luckyCoin;
    }

    public List<ItemField> getItemFields()
    {
        return itemFields;
    }

    /// <summary>
    /// Stores the caller's list itself, not a copy, so later changes to that list show through
    /// getItemFields; a null argument leaves the field null.
    /// </summary>
    public void setItemFields(List<ItemField> itemFields)
    {
        this.itemFields = itemFields;
    }

    public List<SSimpleItem> getItems()
    {
        return items;
    }

    /// <summary>
    /// Like setItemFields, this keeps a reference to the given list rather than a copy.
    /// </summary>
    public void setItems(List<SSimpleItem> items)
    {
        this.items = items;
    }

    public long getSilentExpireTime()
    {
        return silentExpireTime;
    }

    public void setSilentExpireTime(long silentExpireTime)
    {
        this.silentExpireTime = silentExpireTime;
    }

    /// <summary>
    /// This accessor pair is spelled with a lower-case i, unlike the others, and calling code has
    /// to match that spelling.
    /// </summary>
    public string getinviteCode()
    {
        return inviteCode;
    }

    public void setinviteCode(string inviteCode)
    {
        this.inviteCode = inviteCode;
    }

    public string getTotalExp()
    {
        return totalExp;
    }

    public void setTotalExp(string totalExp)
    {
        this.totalExp = totalExp;
    }

    public string getCurrentExp()
    {
        return currentExp;
    }

    public void setCurrentExp(string currentExp)
    {
        this.currentExp = currentExp;
    }

    public string getToNextLevelExp()
    {
        return toNextLevelExp;
    }

    public void setToNextLevelExp(string toNextLevelExp)
    {
        this.toNextLevelExp = toNextLevelExp;
    }

    /// <summary>
    /// This boolean getter uses the is prefix instead of get, and returns the gender field as
    /// stored.
    /// </summary>
    public bool isGender()
    {
        return gender;
    }

    public void setGender(bool gender)
    {
        this.gender = gender;
    }

    public int getCrystal()
    {
        return crystal;
    }

    public void setCrystal(int crystal)
    {
        this.crystal = crystal;
    }

    public long getBanTalkTime()
    {
        return banTalkTime;
    }

    public void setBanTalkTime(long banTalkTime)
    {
        this.banTalkTime = banTalkTime;
    }
}
