/// <summary>
/// ChatSearchRequest
/// chat search request class. 
/// contains the search nick name
/// </summary>
public class ChatSearchRequest
{
    /// <summary>
    /// The name is stored as given.
    /// </summary>
    public string name;

    public ChatSearchRequest(string m_name)
    {
        name = m_name;
    }
}
