using System.Collections.Generic;

/// <summary>
/// The players whose names match a search.
/// </summary>
public class SearchPlayerListResponse
{
    public int errorCode;
    public List<ChatSearchResponse> playerInfolist;
}
