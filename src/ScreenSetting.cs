using System;
using UnityEngine;

/// <summary>
/// The screen settings of the start scene (on GameMain) that DeviceScreenSetting applies.
/// </summary>
[Serializable]
public class ScreenSetting
{
    /// <summary>
    /// The screen size that the layouts are made for.
    /// </summary>
    public Vector2 referenceResolution = new Vector2(1280f, 720f);
}
