using System;
using UnityEngine;

/// <summary>
/// Keeps one of the lobby's windows (seat list, hall list, ...) open at a time: opening one shows
/// its screen and hides the one opened before.
/// </summary>
public class SwitchWindow
{
    private static SwitchWindow m_Instance;

    /// <summary>
    /// The screen type opened last.
    /// </summary>
    private Type m_Window;

    public static SwitchWindow instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new SwitchWindow();
            return m_Instance;
        }
    }

    public void OpenWindow(Type window)
    {
        if (m_Window != null && m_Window != window)
        {
            GameObject last = UIManager.instance.GetUIGameObjece(m_Window);
            if (last != null)
                last.SetActive(false);
        }
        m_Window = window;
        UIManager.instance.GetUIGameObjece(window).SetActive(true);
    }
}
