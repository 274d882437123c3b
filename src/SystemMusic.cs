/// <summary>
/// Lobby music choices of the settings panel; each value carries the string-table id of its label.
/// </summary>
public enum SystemMusic
{
    [StringValue("1901030")]
    MU01,
    [StringValue("1901031")]
    MU02,
    [StringValue("1901032")]
    MU03,
    [StringValue("1901033")]
    RANDOM,
    [StringValue("1901034")]
    LOOP,
}
