/// <summary>
/// Holds two int constants for zone login errors, valued 0 and 5.
/// </summary>
public class LoginZoneError
{
    public const int ZONE_NOT_EXIST = 0;
    public const int ZONE_IN_FULL_STATE = 5;
    public LoginZoneError()
    {
    }
}
