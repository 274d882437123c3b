using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fits the UI to the device's screen. The canvas keeps the reference height on a screen as wide
/// as the reference or wider, and the reference width on a narrower one, where it grows taller
/// (as UIManager.GetUIRootHeight reckons). The UI root is scaled into the screen's safe area, so
/// that a notch does not cover it.
/// </summary>
public static class DeviceScreenSetting
{
    public static void Setting(ScreenSetting setting, CanvasScaler canvas, Transform root)
    {
        float referenceAspect = setting.referenceResolution.x / setting.referenceResolution.y;
        float screenAspect = Screen.width / (float)Screen.height;
        canvas.referenceResolution = setting.referenceResolution;
        canvas.matchWidthOrHeight = screenAspect < referenceAspect ? 0f : 1f;

        Rect safeArea = Screen.safeArea;
        float scale = Mathf.Min(safeArea.width / Screen.width, safeArea.height / Screen.height);
        root.localScale = new Vector3(scale, scale, 1f);
    }
}
