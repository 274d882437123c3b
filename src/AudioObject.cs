using System;
using UnityEngine;

/// <summary>
/// One play of a registered sound: a child of the AudioController with its own AudioSource. It
/// goes away when the clip has played out or when it is stopped.
/// </summary>
public class AudioObject : MonoBehaviour
{
    private AudioSource m_Source;
    private Action m_CompletelyPlayed;
    private float m_LastTime;
    private bool m_Stopped;

    /// <summary>
    /// The name of the sound this object plays.
    /// </summary>
    public string audioName { get; private set; }

    /// <summary>
    /// Called each time the clip has played through to its end; a looping clip calls it at the end
    /// of every pass. Stopping the sound does not call it.
    /// </summary>
    public void completelyPlayedCallBack(Action callBack)
    {
        m_CompletelyPlayed = callBack;
    }

    public void Play(AudioCategory category, float volume, float delay, float startTime, bool loop)
    {
        audioName = category.name;
        m_Source = gameObject.AddComponent<AudioSource>();
        m_Source.clip = category.clip;
        m_Source.loop = loop;
        m_Source.volume = category.volume * volume;
        m_Source.time = startTime;
        m_Source.PlayDelayed(delay);
        m_LastTime = m_Source.time;

        // A sound whose clip is missing plays nothing and is done at once.
        if (!m_Source.isPlaying)
        {
            Stop();
        }
    }

    public bool IsPlaying()
    {
        return !m_Stopped && m_Source != null && m_Source.isPlaying;
    }

    public void Stop()
    {
        if (m_Stopped)
            return;
        m_Stopped = true;
        if (m_Source != null)
            m_Source.Stop();
        Destroy(gameObject);
    }

    private void Update()
    {
        if (m_Stopped)
            return;

        if (!m_Source.isPlaying)
        {
            // Played out: the source stops by itself only at the end of a clip that does not loop.
            m_Stopped = true;
            Destroy(gameObject);
            if (m_CompletelyPlayed != null)
                m_CompletelyPlayed();
            return;
        }

        // A looping source's time goes back round once a pass has ended.
        float time = m_Source.time;
        bool passEnded = time < m_LastTime;
        m_LastTime = time;
        if (passEnded && m_CompletelyPlayed != null)
            m_CompletelyPlayed();
    }
}
