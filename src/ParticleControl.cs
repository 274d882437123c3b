/*
 * Waits for a group of child particle systems to finish. Start collects them and hides the object.
 * Play shows it and stores an optional callback. Update then polls until every system reports
 * stopped, calls the callback once, and hides or destroys the object according to OverKind.
 */
using UnityEngine;

/// <summary>
/// 粒子。
/// </summary>
public class ParticleControl : MonoBehaviour
{
    public delegate void OnCompleteEvent();

    private ParticleSystem[] particleSystems;
    /// <summary>
    /// Result:0.Hide;1.Destory
    /// </summary>
    public eOverKind OverKind;
    private OnCompleteEvent m_Complete;
    private bool start;

    // Use this for initialization
    void Start()
    {
        particleSystems = GetComponentsInChildren< ParticleSystem>();
        // With no systems the component disables itself, so Update never runs.
        if (particleSystems == null || particleSystems.Length == 0)
        {
            //例外處理
            this.enabled = false;
            return;
        }
        this.gameObject.SetActive(false);
    }

    public void Play(OnCompleteEvent e = null)
    {
        start = true;
        m_Complete = e;
        this.gameObject.SetActive(true);
    }

    void Update()
    {
        // start is cleared once completion is handled, so the callback runs once per Play.
        if (particleSystems.Length == 0 || !start) return;

        // isStop stays true only if every system reports stopped; a single running one defers
        // completion to a later frame.
        bool isStop = true;
        foreach (var item in particleSystems)
        {
            if (item.isStopped == false)
            {
                isStop = false;
            }
        }


        if (isStop)
        {
            start = false;
            if (m_Complete != null) m_Complete();
            if (OverKind == eOverKind.Destory) GameObject.Destroy(this.gameObject);
            if (OverKind == eOverKind.Hide) this.gameObject.SetActive(false);
        }
    }

    public enum eOverKind
    { 
        Hide,
        Destory,
    }
}
