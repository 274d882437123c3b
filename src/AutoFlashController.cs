using System.Collections;
using UnityEngine;

/// <summary>
/// Makes its object blink to draw the player's eye (the lobby's deposit button): it fades to
/// dimAlpha and back every rate seconds, once, or over and over until StopFlash.
/// </summary>
public class AutoFlashController : MonoBehaviour
{
    public float rate = 0.5f;
    public float dimAlpha = 0.3f;

    private CanvasGroup m_group;
    private Coroutine m_flash;

    private CanvasGroup Group
    {
        get
        {
            if (m_group == null)
            {
                m_group = GetComponent<CanvasGroup>();
                if (m_group == null) m_group = gameObject.AddComponent<CanvasGroup>();
            }
            return m_group;
        }
    }

    public void StartFlash(bool loop)
    {
        StopFlash();
        m_flash = StartCoroutine(Flash(loop));
    }

    public void StopFlash()
    {
        if (m_flash != null)
        {
            StopCoroutine(m_flash);
            m_flash = null;
        }
        Group.alpha = 1f;
    }

    private IEnumerator Flash(bool loop)
    {
        do
        {
            Group.alpha = dimAlpha;
            yield return new WaitForSeconds(rate);
            Group.alpha = 1f;
            yield return new WaitForSeconds(rate);
        }
        while (loop);
        m_flash = null;
    }
}
