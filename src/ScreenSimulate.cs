/// <summary>
/// The screen shape that the game window takes on to show a device's layout on the desktop (set on
/// GameMain in the start scene); None leaves the window as it is.
/// </summary>
public enum ScreenSimulate
{
    None,
    Ratio_16_9,
    Ratio_4_3,
    Ratio_19_5_9,
}
