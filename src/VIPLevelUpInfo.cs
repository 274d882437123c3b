/// <summary>
/// One VIP level of the level table (LevelInfo_AMFConfig): the experience it needs, the player
/// level it stands for, and what it allows (seats kept, and for how long online and offline;
/// groups and their members).
/// </summary>
public class VIPLevelUpInfo
{
    /// <summary>
    /// level and realLevel are separate fields; setting one never changes the other, and nothing in
    /// this class relates them.
    /// </summary>
    private int level;
    /// <summary>
    /// needExp is a long, while every other number here is an int. This class does not check that
    /// the needed experience rises from one level to the next.
    /// </summary>
    private long needExp;
    private int keepMachineCount;
    private int keepMachineTime;
    private int keepMachineTimeOffLine;
    private int maxCreateGroupCount;
    private int maxGroupMemberCount;
    private int maxPrivateCreateGroupCount;
    private int maxPrivateGroupMemberCount;
    private int realLevel;

    /// <summary>
    /// Every field starts at zero, so each setter must be called when a row is filled, or its
    /// limits stay zero.
    /// </summary>
    public VIPLevelUpInfo()
    {
    }

    public int getLevel()
    {
        return level;
    }

    /// <summary>
    /// Like every setter here, this stores the value as given, with no range check, so zero or
    /// negative limits pass through unchanged.
    /// </summary>
    public void setLevel(int level)
    {
        this.level = level;
    }

    public long getNeedExp()
    {
        return needExp;
    }

    public void setNeedExp(long needExp)
    {
        this.needExp = needExp;
    }

    public int getKeepMachineCount()
    {
        return keepMachineCount;
    }

    public void setKeepMachineCount(int keepMachineCount)
    {
        this.keepMachineCount = keepMachineCount;
    }

    public int getKeepMachineTime()
    {
        return keepMachineTime;
    }

    public void setKeepMachineTime(int keepMachineTime)
    {
        this.keepMachineTime = keepMachineTime;
    }

    public int getKeepMachineTimeOffLine()
    {
        return keepMachineTimeOffLine;
    }

    public void setKeepMachineTimeOffLine(int keepMachineTimeOffLine)
    {
        this.keepMachineTimeOffLine = keepMachineTimeOffLine;
    }

    public int getMaxCreateGroupCount()
    {
        return maxCreateGroupCount;
    }

    public void setMaxCreateGroupCount(int maxCreateGroupCount)
    {
        this.maxCreateGroupCount = maxCreateGroupCount;
    }

    public int getMaxGroupMemberCount()
    {
        return maxGroupMemberCount;
    }

    public void setMaxGroupMemberCount(int maxGroupMemberCount)
    {
        this.maxGroupMemberCount = maxGroupMemberCount;
    }

    public int getMaxPrivateCreateGroupCount()
    {
        return maxPrivateCreateGroupCount;
    }

    public void setMaxPrivateCreateGroupCount(int maxPrivateCreateGroupCount)
    {
        this.maxPrivateCreateGroupCount = maxPrivateCreateGroupCount;
    }

    public int getMaxPrivateGroupMemberCount()
    {
        return maxPrivateGroupMemberCount;
    }

    /// <summary>
    /// This setter is named setPrivateGroupMemberCount, yet it writes maxPrivateGroupMemberCount,
    /// which is read back through getMaxPrivateGroupMemberCount; callers must use the name as it
    /// stands.
    /// </summary>
    public void setPrivateGroupMemberCount(int maxPrivateGroupMemberCount)
    {
        this.maxPrivateGroupMemberCount = maxPrivateGroupMemberCount;
    }

    public int getRealLevel()
    {
        return realLevel;
    }

    public void setRealLevel(int realLevel)
    {
        this.realLevel = realLevel;
    }
}
