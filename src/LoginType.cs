/// <summary>
/// Enumerates the login kinds acc, third, open_id and trailRegister, valued zero to three.
/// </summary>
public enum LoginType
{
    acc = 0,
    third = 1,
    open_id = 2,
    trailRegister = 3,
}
