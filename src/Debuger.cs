using System;
using UnityEngine;

/// <summary>
/// The game's log: passes each message on to the engine's console while enable is set (GameMain
/// sets it from the Debuglog setting). DR.Debuger, which Witch_Controller imports, stands for it.
/// </summary>
public static class Debuger
{
    public static bool enable = true;

    public static void Log(object message)
    {
        if (enable)
            Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        if (enable)
            Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        if (enable)
            Debug.LogError(message);
    }

    public static void LogException(Exception exception)
    {
        if (enable)
            Debug.LogException(exception);
    }
}
