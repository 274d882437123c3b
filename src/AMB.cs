/// <summary>
/// Ambience sounds; AMB_Stop stops the ambience without being remembered as the current one.
/// </summary>
public enum AMB
{
    AMB_Stop = 0,
}
