using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action once after a delay (scaled time), on a coroutine of the given behaviour. The
/// wait can be changed while it runs, ended at once (the action runs now) or deleted (the action
/// never runs).
/// </summary>
public class InvokeCoroutine
{
    private MonoBehaviour m_monoBehaviour;
    private Action m_action;
    private Coroutine m_coroutine;
    private float m_endTime;
    private bool m_done;

    public InvokeCoroutine(MonoBehaviour monoBehaviour, float delay, Action action)
    {
        m_monoBehaviour = monoBehaviour;
        m_action = action;
        m_endTime = Time.time + delay;
        m_coroutine = monoBehaviour.StartCoroutine(Wait());
    }

    /// <summary>
    /// The action runs delay seconds from now instead; zero or less runs it on the next frame.
    /// </summary>
    public void ChangeDelay(float delay)
    {
        m_endTime = Time.time + delay;
    }

    public void End()
    {
        Stop();
        Run();
    }

    public void Delete()
    {
        Stop();
        m_done = true;
    }

    private IEnumerator Wait()
    {
        // Waits at least one frame, as a WaitForSeconds does.
        do
        {
            yield return null;
        }
        while (Time.time < m_endTime);
        m_coroutine = null;
        Run();
    }

    private void Stop()
    {
        if (m_coroutine != null)
        {
            m_monoBehaviour.StopCoroutine(m_coroutine);
            m_coroutine = null;
        }
    }

    private void Run()
    {
        if (m_done)
            return;
        m_done = true;
        m_action();
    }
}
