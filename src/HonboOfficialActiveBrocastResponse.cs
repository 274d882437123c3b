/// <summary>
/// The official red envelope broadcast. Type 1 announces the start time; type 2 opens it, as a RUSH
/// (drawn within honbosec seconds, honbocount bags) or a DRAW (a lottery).
/// </summary>
public class HonboOfficialActiveBrocastResponse
{
    private int errorCode;
    /// <summary>
    /// Holds 1 or 2: starttime goes with the type 1 announcement, while honboType, honbosec and
    /// honbocount describe the type 2 opening.
    /// </summary>
    private int type;
    private long starttime;
    /// <summary>
    /// Kept as text, so RUSH and DRAW are string values and nothing here rejects any other.
    /// </summary>
    private string honboType;
    /// <summary>
    /// The id that HonboOfficialDrawRequest carries back when the player draws from this envelope.
    /// </summary>
    private string honboid;
    /// <summary>
    /// A plain int with no range check here; a RUSH uses it together with honbocount.
    /// </summary>
    private int honbosec;
    private int honbocount;

    /// <summary>
    /// Every field stays 0 or null until its setter runs.
    /// </summary>
    public HonboOfficialActiveBrocastResponse()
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

    public int getType()
    {
        return type;
    }

    public void setType(int type)
    {
        this.type = type;
    }

    public long getStarttime()
    {
        return starttime;
    }

    public void setStarttime(long starttime)
    {
        this.starttime = starttime;
    }

    public string getHonboType()
    {
        return honboType;
    }

    public void setHonboType(string honboType)
    {
        this.honboType = honboType;
    }

    public string getHonboid()
    {
        return honboid;
    }

    public void setHonboid(string honboid)
    {
        this.honboid = honboid;
    }

    public int getHonbosec()
    {
        return honbosec;
    }

    public void setHonbosec(int honbosec)
    {
        this.honbosec = honbosec;
    }

    public int getHonbocount()
    {
        return honbocount;
    }

    public void setHonbocount(int honbocount)
    {
        this.honbocount = honbocount;
    }
}
