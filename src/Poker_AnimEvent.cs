using UnityEngine;

/// <summary>
/// Drives one card's Animation: ResumePlay plays the clip Anim_Name from a frame, the clip's
/// animation events call OnStop at the frames where the card rests and OnComplete at its end. A
/// clip that runs out without reaching a stop frame counts as both, in that order.
/// </summary>
public class Poker_AnimEvent : MonoBehaviour
{
    public delegate void Event();

    /// <summary>
    /// Frames a second of the card clips.
    /// </summary>
    public const float FRAME_RATE = 30f;

    public string Anim_Name;
    public Event m_StopEvent;
    public Event m_CompeleteEvent;

    /// <summary>
    /// Seconds into the clip where it last rested; ResumePlay(-1) goes on from here.
    /// </summary>
    public float lastTime;

    /// <summary>
    /// Destroys the card's object when its clip completes.
    /// </summary>
    public bool endDestroy;

    private Animation m_Animation;
    private bool m_Playing;

    private Animation Anim
    {
        get
        {
            if (m_Animation == null)
            {
                m_Animation = GetComponent<Animation>();
            }
            return m_Animation;
        }
    }

    public void ClearEvent()
    {
        m_StopEvent = null;
        m_CompeleteEvent = null;
    }

    /// <summary>
    /// Plays Anim_Name from frame, or with -1 from where it last rested.
    /// </summary>
    public void ResumePlay(int frame = -1)
    {
        if (frame >= 0)
        {
            lastTime = frame / FRAME_RATE;
        }
        Anim.Play(Anim_Name);
        AnimationState state = Anim[Anim_Name];
        if (state != null)
        {
            state.time = lastTime;
        }
        m_Playing = true;
    }

    /// <summary>
    /// Animation event at a resting frame: the card holds there and the stop event runs.
    /// </summary>
    public void OnStop()
    {
        AnimationState state = Anim[Anim_Name];
        if (state != null)
        {
            lastTime = state.time;
        }
        Anim.Stop();
        m_Playing = false;
        if (m_StopEvent != null)
        {
            m_StopEvent();
        }
    }

    /// <summary>
    /// Animation event at the clip's end: the complete event runs, then the object goes if
    /// endDestroy is set.
    /// </summary>
    public void OnComplete()
    {
        m_Playing = false;
        lastTime = 0f;
        if (m_CompeleteEvent != null)
        {
            m_CompeleteEvent();
        }
        if (endDestroy)
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        if (Anim == null)
        {
            return;
        }
        if (Anim.isPlaying)
        {
            m_Playing = true;
        }
        else if (m_Playing)
        {
            OnStop();
            if (!m_Playing)
            {
                OnComplete();
            }
        }
    }
}
