/*
 * Carries a status code and the group's open envelopes, each read and written through its own get
 * and set pair.
 */
using System.Collections.Generic;

/// <summary>
/// The red envelopes still open in a chat group.
/// </summary>
public class HonboCustomHonboByGroupidResponse
{
    private int errorCode;
    /// <summary>
    /// Null until setData runs; getData returns this same list, not a copy.
    /// </summary>
    private List<CustomSimpleData> data;

    public HonboCustomHonboByGroupidResponse()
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

    public List<CustomSimpleData> getData()
    {
        return data;
    }

    public void setData(List<CustomSimpleData> data)
    {
        this.data = data;
    }
}
