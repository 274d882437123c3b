/// <summary>
/// Pairs a SimpleKeepData object with an isGo flag; both start unset (null and false) and are
/// filled through setters.
/// </summary>
public class CPlayerModifyOfflineKeepDataRequest
{
    private bool isGo;
    private SimpleKeepData data;

    public CPlayerModifyOfflineKeepDataRequest()
    {
    }
    public SimpleKeepData getData()
    {
        return data;
    }

    public void setData(SimpleKeepData data)
    {
        this.data = data;
    }

    /// <summary>
    /// Reads the isGo flag; the matching setter is setGo.
    /// </summary>
    public bool bIsGo()
    {
        return isGo;
    }

    public void setGo(bool isGo)
    {
        this.isGo = isGo;
    }
}
