using System.Collections.Generic;

/// <summary>
/// The waiting overlay that covers the screen while the game waits. It shows itself while a request
/// sent with needShowWaitUI has no reply yet (WaittingUI_List, which MessageHandler fills and
/// empties, also from the network thread, under a lock on the list) and while a screen asks for it
/// through UIManager.SetWaitingUIshow (always_show). A wait that a screen asked for ends by itself
/// after AlwaysTimeOut seconds: the overlay closes and the wait's log text is logged; in the login
/// stage, which has no lobby to fall back to, the player goes back to login.
/// </summary>
public class WaitingUI : UIBase
{
    public static Dictionary<MessageTypeID, string> WaittingUI_List = new Dictionary<MessageTypeID, string>();

    public static bool always_show;

    public static float AlwaysTimeOut;

    public static string AlwaysShowLog = string.Empty;

    public static bool IsLoginStage;

    /// <summary>
    /// How long the current always_show wait has lasted.
    /// </summary>
    private float m_AlwaysTime;

    public WaitingUI() : base(Layer.First)
    {
    }

    public override void Update(float dt)
    {
        if (always_show)
        {
            m_AlwaysTime += dt;
            if (m_AlwaysTime > AlwaysTimeOut)
            {
                always_show = false;
                Debuger.LogError("WaitingUI time out: " + AlwaysShowLog);
                if (IsLoginStage)
                {
                    MessageHandler.instance.ClickBackToLogin(null);
                }
            }
        }

        if (!always_show)
        {
            m_AlwaysTime = 0f;
        }

        bool waiting;
        lock (WaittingUI_List)
        {
            waiting = always_show || WaittingUI_List.Count > 0;
        }

        if (waiting && IsHide())
        {
            showUI();
        }
        else if (!waiting && !IsHide())
        {
            hideUI();
        }
    }
}
