/// <summary>
/// The big-win tiers from the smallest up (JPWinUI.GetBigWinType): the value is also the frame of
/// the title sprite that the win window shows.
/// </summary>
public enum WinType
{
    Big = 0,
    Super = 1,
    Wowwsc = 2,
    Wow = 3,
}
