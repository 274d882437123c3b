using Prime31;

/// <summary>
/// The signed-in social account's profile as the game keeps it: empty while nobody is signed in.
/// </summary>
public class FacebookUserData
{
    /// <summary>
    /// The account's id; it also names the account's photo.
    /// </summary>
    public string id;
    public string name;

    public FacebookUserData(FacebookMeResult result)
    {
        if (result == null)
        {
            id = string.Empty;
            name = string.Empty;
        }
        else
        {
            id = result.id;
            name = result.name;
        }
    }
}
