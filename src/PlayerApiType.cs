/// <summary>
/// How an account registers with the player API; the name is sent as the "reg_type" value.
/// </summary>
public enum PlayerApiType
{
    mail,
    sms,
}
