using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message line along the bottom of the screen. It holds three notices, each a child of its
/// prefab: Line, a one-line message with the text given; AutoPlay, shown while auto play runs; and
/// BonusOpen, shown for a moment when auto play stops for a bonus. The texts of the last two are
/// the prefab's own. The screen shows itself while any notice is up and hides when none is.
/// </summary>
public class MessageLineUI : UIBase
{
    /// <summary>
    /// Seconds that a line shown with autoHide, and the bonus notice, stay up.
    /// </summary>
    private const float ShowTime = 3f;

    private GameObject m_Line;

    private Text m_LineText;

    private GameObject m_AutoPlay;

    private GameObject m_BonusOpen;

    /// <summary>
    /// Seconds left before the line hides; 0 keeps it up.
    /// </summary>
    private float m_LineTime;

    public MessageLineUI() : base(Layer.Second)
    {
    }

    public override void init()
    {
        m_Line = GetUIComponent<GameObject>("Line");
        m_LineText = GetUIComponent<Text>("Line/Text");
        m_AutoPlay = GetUIComponent<GameObject>("AutoPlay");
        m_BonusOpen = GetUIComponent<GameObject>("BonusOpen");
        m_Line.SetActive(false);
        m_AutoPlay.SetActive(false);
        m_BonusOpen.SetActive(false);
    }

    public void MessagLineShow(string text, bool autoHide)
    {
        m_LineText.text = text;
        m_Line.SetActive(true);
        m_LineTime = autoHide ? ShowTime : 0f;
        Refresh();
    }

    public void AutopPlayMessage(bool show)
    {
        m_AutoPlay.SetActive(show);
        Refresh();
    }

    /// <summary>
    /// Shows the bonus notice; the caller waits on it until the notice has gone.
    /// </summary>
    public IEnumerator AutoPlay_BonusOpen()
    {
        m_BonusOpen.SetActive(true);
        Refresh();
        yield return new WaitForSeconds(ShowTime);
        m_BonusOpen.SetActive(false);
        Refresh();
    }

    public override void Update(float dt)
    {
        if (m_LineTime > 0f)
        {
            m_LineTime -= dt;
            if (m_LineTime <= 0f)
            {
                m_Line.SetActive(false);
                Refresh();
            }
        }
    }

    private void Refresh()
    {
        bool shown = m_Line.activeSelf || m_AutoPlay.activeSelf || m_BonusOpen.activeSelf;
        if (shown && IsHide())
        {
            showUI();
        }
        else if (!shown && !IsHide())
        {
            hideUI();
        }
    }
}
