using UnityEngine;

/// <summary>
/// Plays array on the Image as a looping animation while the component is enabled: the next sprite
/// every Rate seconds (none while Rate is not above 0). Disabling it stops on the sprite shown.
/// </summary>
public class SpritSheet : GearsSprite
{
    public float Rate = 0.1f;

    private float m_Time;

    private void OnEnable()
    {
        m_Time = 0f;
    }

    private void Update()
    {
        m_Time += Time.deltaTime;
        while (Rate > 0f && m_Time >= Rate)
        {
            m_Time -= Rate;
            index = (index + 1) % array.Length;
        }
    }
}
