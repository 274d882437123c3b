using UnityEngine;

/// <summary>
/// The mouse pointer's look: the system arrow, a hand over something that can be clicked, and a
/// pressed hand while a button is held. The hand images are loaded from Resources/Cursor/ the first
/// time they are needed.
/// </summary>
public class CursorManager
{
    private const string CursorPath = "Cursor/";

    private static CursorManager m_Instance;

    private Texture2D m_TouchCursor;

    private Texture2D m_DownCursor;

    public static CursorManager instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CursorManager();
            }

            return m_Instance;
        }
    }

    public void SetCursor_originate()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public void SetCursor_TouchEventButton()
    {
        if (m_TouchCursor == null)
        {
            m_TouchCursor = Resources.Load<Texture2D>(CursorPath + "Cursor_Touch");
        }

        Cursor.SetCursor(m_TouchCursor, Vector2.zero, CursorMode.Auto);
    }

    public void SetCursor_ButtonDown()
    {
        if (m_DownCursor == null)
        {
            m_DownCursor = Resources.Load<Texture2D>(CursorPath + "Cursor_Down");
        }

        Cursor.SetCursor(m_DownCursor, Vector2.zero, CursorMode.Auto);
    }
}
