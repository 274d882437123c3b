using UnityEngine;

/// <summary>
/// Gives the game window the shape of the simulated screen: the window keeps its height and takes
/// the width of the chosen aspect ratio, so that the screens lay out as on that device.
/// </summary>
public static class AspectUtility
{
    public static ScreenSimulate screenSimulate = ScreenSimulate.None;

    public static void SetupAspect()
    {
        float aspect;
        switch (screenSimulate)
        {
            case ScreenSimulate.Ratio_16_9:
                aspect = 16f / 9f;
                break;
            case ScreenSimulate.Ratio_4_3:
                aspect = 4f / 3f;
                break;
            case ScreenSimulate.Ratio_19_5_9:
                aspect = 19.5f / 9f;
                break;
            default:
                return;
        }

        Screen.SetResolution((int)(Screen.height * aspect + 0.5f), Screen.height, false);
    }
}
