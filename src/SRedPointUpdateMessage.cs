using System.Collections.Generic;

/// <summary>
/// Red-point counts to add to the lobby's badges, by badge type; both keys and counts are strings.
/// </summary>
public class SRedPointUpdateMessage
{
    private Dictionary<string, string> redPointData;

    public SRedPointUpdateMessage()
    {
    }

    public Dictionary<string, string> GetRedPointData()
    {
        return redPointData;
    }

    public void SetRedPointData(Dictionary<string, string> redPointData)
    {
        this.redPointData = redPointData;
    }
}
