using UnityEngine;

/// <summary>
/// Shows the frame rate in the top left corner, worked out again every ReCheckTime seconds of real
/// time. GameMain adds it in a debug build, where F6 turns it on and off.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    public float ReCheckTime = 0.5f;

    private int m_Frames;

    private float m_StartTime;

    private float m_Fps;

    private void OnEnable()
    {
        m_Frames = 0;
        m_StartTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        m_Frames++;
        float elapsed = Time.realtimeSinceStartup - m_StartTime;
        if (elapsed >= ReCheckTime)
        {
            m_Fps = m_Frames / elapsed;
            m_Frames = 0;
            m_StartTime = Time.realtimeSinceStartup;
        }
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(10f, 10f, 200f, 20f), string.Format("{0:0.0} FPS", m_Fps));
    }
}
