using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The keyboard shortcuts. Screens put what a key does into the static tables below, and this
/// component, on an object of the start scene, calls it when the key goes down:
/// Esc calls the handler last added to Escmanger (the window on top); MainHotKey holds the lobby's
/// keys and GameHotKey those of the game being played; the screens in HotkeyObjList take the page
/// keys (pageUpDown), the left and right arrows (RLBtnInterface) and Enter (EnterInterface).
/// </summary>
public class HotKeyManager : MonoBehaviour
{
    public enum HotKey
    {
        Enter,
        Space,
        Tab,
        KeyA,
        KeyB,
        KeyC,
        KeyH,
        KeyI,
        KeyL,
        KeyM,
    }

    /// <summary>
    /// The panel that a letter key has opened, so that the same key closes it again; KeyEsc marks
    /// an Esc press that a window has already taken.
    /// </summary>
    public enum UseKey
    {
        none,
        KeyEsc,
        KeyA,
        KeyB,
        KeyC,
        KeyH,
        KeyI,
    }

    /// <summary>
    /// The close handlers of the open windows, the latest on top; a handler stays until its window
    /// removes it.
    /// </summary>
    public static List<Action> Escmanger = new List<Action>();

    public static Dictionary<HotKey, Action> MainHotKey = new Dictionary<HotKey, Action>();

    public static Dictionary<HotKey, Action> GameHotKey = new Dictionary<HotKey, Action>();

    public static List<UIBase> HotkeyObjList = new List<UIBase>();

    public static UseKey NowUse = UseKey.none;

    /// <summary>
    /// A message box is open and takes Esc.
    /// </summary>
    public static bool MsgEsc;

    /// <summary>
    /// Turns off the system keys, Esc and the lobby's keys, while the game must not be left.
    /// </summary>
    public static bool CloseSystemHotKey;

    /// <summary>
    /// Turns off every key, while the debug console takes the keyboard.
    /// </summary>
    public static bool CloseHotKey;

    /// <summary>
    /// A screen with text fields is open, or the chat input is: the letter keys and Space type
    /// text instead.
    /// </summary>
    public static bool TextInput;

    public static bool ChatInput;

    /// <summary>
    /// A big win is being shown: the game's keys wait until it ends.
    /// </summary>
    public static bool IsBigWin;

    private static readonly Dictionary<HotKey, KeyCode[]> s_Keys = new Dictionary<HotKey, KeyCode[]>
    {
        { HotKey.Enter, new[] { KeyCode.Return, KeyCode.KeypadEnter } },
        { HotKey.Space, new[] { KeyCode.Space } },
        { HotKey.Tab, new[] { KeyCode.Tab } },
        { HotKey.KeyA, new[] { KeyCode.A } },
        { HotKey.KeyB, new[] { KeyCode.B } },
        { HotKey.KeyC, new[] { KeyCode.C } },
        { HotKey.KeyH, new[] { KeyCode.H } },
        { HotKey.KeyI, new[] { KeyCode.I } },
        { HotKey.KeyL, new[] { KeyCode.L } },
        { HotKey.KeyM, new[] { KeyCode.M } },
    };

    /// <summary>
    /// The Esc handler that was on top when the last frame ended. Esc goes to the window the player
    /// saw, not to one that opened in this frame; and as it is handled after every Update, the
    /// lobby's own Esc (GameMain) still sees the window it closes.
    /// </summary>
    private static Action s_EscOnTop;

    public static void ClearGameHotKey()
    {
        GameHotKey.Clear();
    }

    private void LateUpdate()
    {
        if (!CloseHotKey)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !CloseSystemHotKey && s_EscOnTop != null &&
                Escmanger.Contains(s_EscOnTop))
            {
                s_EscOnTop();
            }

            foreach (KeyValuePair<HotKey, KeyCode[]> pair in s_Keys)
            {
                if (IsKeyDown(pair.Value) && IsKeyOn(pair.Key))
                {
                    Call(MainHotKey, pair.Key, !CloseSystemHotKey);
                    Call(GameHotKey, pair.Key, !IsBigWin);
                }
            }

            CallScreens();
        }

        s_EscOnTop = Escmanger.Count > 0 ? Escmanger[Escmanger.Count - 1] : null;
    }

    private static bool IsKeyDown(KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            if (Input.GetKeyDown(key))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Enter and Tab work while text is typed; the letters and Space do not.
    /// </summary>
    private static bool IsKeyOn(HotKey key)
    {
        return key == HotKey.Enter || key == HotKey.Tab || !(TextInput || ChatInput);
    }

    private static void Call(Dictionary<HotKey, Action> table, HotKey key, bool on)
    {
        Action action;
        if (on && table.TryGetValue(key, out action) && action != null)
        {
            action();
        }
    }

    private static void CallScreens()
    {
        foreach (UIBase ui in HotkeyObjList.ToArray())
        {
            pageUpDown pages = ui as pageUpDown;
            if (pages != null)
            {
                if (Input.GetKeyDown(KeyCode.PageUp))
                {
                    pages.PageUp();
                }

                if (Input.GetKeyDown(KeyCode.PageDown))
                {
                    pages.PageDown();
                }

                if (Input.GetKeyDown(KeyCode.Home))
                {
                    pages.PageHome();
                }

                if (Input.GetKeyDown(KeyCode.End))
                {
                    pages.PageEnd();
                }
            }

            RLBtnInterface buttons = ui as RLBtnInterface;
            if (buttons != null)
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    buttons.Left();
                }

                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    buttons.Right();
                }
            }

            EnterInterface enter = ui as EnterInterface;
            if (enter != null && IsKeyDown(s_Keys[HotKey.Enter]))
            {
                enter.Enter();
            }
        }
    }
}
