using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinks the graphic of its object while enabled: every rate seconds the graphic is turned off or
/// on again, and onChange runs after each change, so one blink is two changes. Disabling the
/// component leaves the graphic shown.
/// </summary>
public class Flash : MonoBehaviour
{
    public float rate = 0.2f;
    public Action onChange;

    private Graphic m_graphic;
    private float m_time;

    void OnEnable()
    {
        m_graphic = GetComponent<Graphic>();
        m_time = 0f;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        // A long frame can pass several changes at once; each of them is counted.
        while (enabled && rate > 0f && m_time >= rate)
        {
            m_time -= rate;
            if (m_graphic != null)
                m_graphic.enabled = !m_graphic.enabled;
            if (onChange != null)
                onChange();
        }
    }

    void OnDisable()
    {
        if (m_graphic != null)
            m_graphic.enabled = true;
    }
}
