/// <summary>
/// The debug text of the game's tools: short lines of the log, of GameMain's update loop and of
/// the gift-money bullets, written through Debuger while the debug text is active (the debug
/// command screen switches it).
/// </summary>
public class DebugLog
{
    private static readonly DebugLog m_instance = new DebugLog();
    private bool m_active = true;

    public static DebugLog Instance
    {
        get { return m_instance; }
    }

    public void ActiveDebugText(bool active)
    {
        m_active = active;
    }

    public void AddLog(string text)
    {
        Add("DebugLog", text);
    }

    public void AddGameMain(string text)
    {
        Add("GameMain", text);
    }

    public void AddRedMoney(string text)
    {
        Add("RedMoney", text);
    }

    private void Add(string kind, string text)
    {
        if (m_active)
            Debuger.Log(kind + ": " + text);
    }
}
