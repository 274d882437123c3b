/*
 * Blinks Target between the LightOn and LightOff sprites from Update, then settles on a chosen
 * final sprite and calls a finish callback. Twinkle starts the blinking; TwinkleFirst sets the
 * sprite at once and stops any blinking.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageTwinkle : MonoBehaviour
{
    public float TwinkleTime;
    public float TwinkleEndTime;
    public Image Target;
    public Sprite LightOn;
    public Sprite LightOff;

    bool m_isTwinkle;
    /// <summary>
    /// The sprite state to settle on when blinking ends; m_bNowSpriteState is the state currently
    /// shown.
    /// </summary>
    private bool m_bSpriteOn;
    private bool m_bNowSpriteState;
    private float m_fTwinkleTimer;
    private float m_fTwinkleEndTimer;
    private VoidDelegate m_onFinish;

    public void Twinkle(VoidDelegate OnFinish = null)
    {
        m_isTwinkle = true;
        // Without an explicit final state, the image returns to whichever sprite it showed when
        // Twinkle was called.
        m_bNowSpriteState = Target.sprite == LightOn ? true : false;
        m_bSpriteOn = m_bNowSpriteState;
        m_onFinish = OnFinish;
    }

    public void Twinkle(bool isSpriteOn, VoidDelegate OnFinish = null)
    {
        m_isTwinkle = true;
        m_bNowSpriteState = Target.sprite == LightOn ? true : false;
        m_bSpriteOn = isSpriteOn;
        m_onFinish = OnFinish;
    }

    /// <summary>
    /// 第一次，重置外表，然后不显示
    /// </summary>
    public void TwinkleFirst(bool isSpriteOn)
    {
        m_isTwinkle = false;
        m_bNowSpriteState = isSpriteOn;
        m_bSpriteOn = isSpriteOn;
        if (!isSpriteOn)
        {
            Target.sprite = LightOff;
        }
        else
        {
            if (isSpriteOn == true)
            {
                Target.sprite = LightOn;
            }
        }
    }

    void Update()
    {
        // A zero TwinkleEndTime disables the whole effect.
        if (TwinkleEndTime == 0 || TwinkleEndTime == 0 || !m_isTwinkle)
            return;

        m_fTwinkleTimer += Time.deltaTime;
        m_fTwinkleEndTimer += Time.deltaTime;
        // Example: TwinkleTime 0.5 and TwinkleEndTime 3 swap the sprite about every half second,
        // then after three seconds set the final sprite and stop.
        if (m_fTwinkleTimer >= TwinkleTime)
        {
            m_bNowSpriteState = !m_bNowSpriteState;
            if (!m_bNowSpriteState)
            {
                Target.sprite = LightOff;
            }
            else
            {
                if (m_bNowSpriteState == true)
                {
                    Target.sprite = LightOn;
                }
            }
            // The timer restarts at zero rather than subtracting TwinkleTime, so the overshoot of
            // the frame is dropped.
            m_fTwinkleTimer = 0;
        }

        if (m_fTwinkleEndTimer >= TwinkleEndTime)
        {
            if (!m_bSpriteOn)
            {
                Target.sprite = LightOff;
            }
            else
            {
                if (m_bSpriteOn == true)
                {
                    Target.sprite = LightOn;
                }
            }
            m_isTwinkle = false;
            // Both timers reset here so the next Twinkle times from zero; stopping through
            // TwinkleFirst leaves them as they were.
            m_fTwinkleTimer = 0;
            m_fTwinkleEndTimer = 0;
            if (m_onFinish != null)
            {
                // The callback receives null.
                m_onFinish(null);
            }
        }
    }
}
