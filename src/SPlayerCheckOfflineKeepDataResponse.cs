/*
 * Carries a reply with an error code and a list of SimpleKeepData rows, set and read back through
 * plain accessors.
 */
using System.Collections.Generic;

/// <summary>
/// The seats that the server keeps for the player.
/// </summary>
public class SPlayerCheckOfflineKeepDataResponse
{
    private int errorCode;
    private List<SimpleKeepData> data;

    public SPlayerCheckOfflineKeepDataResponse()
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

    public List<SimpleKeepData> getData()
    {
        return data;
    }

    /// <summary>
    /// Keeps the caller's list itself, so later changes to it show through getData, and a null list
    /// stays null.
    /// </summary>
    public void setData(List<SimpleKeepData> data)
    {
        this.data = data;
    }
}
