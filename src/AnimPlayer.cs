/*
 * Plays one of three named clips on a legacy Animation component and keeps one callback for the
 * clip's event.
 */
using UnityEngine;

/// <summary>
/// 花牌史萊姆 Animation
/// </summary>
public class AnimPlayer : MonoBehaviour
{
    public enum AnimClip
    {
        Idle,
        Hit,    // 被打
        Attack
    }

    public delegate void ClipEvent();

    public Animation Anim;
    public ClipEvent mEvent;

	// Use this for initialization
	void Start ()
    {
        // Idle on layer 0 and the other two on layer 1 let playing Hit or Attack stop only its own
        // layer, leaving Idle running underneath.
        Anim["Idle"].layer = 0;	
        Anim["Hit"].layer = 1;
        Anim["Attack"].layer = 1;
	}
	
	public void Play(AnimClip a, ClipEvent e = null)
    {
        switch (a)
        {
            case AnimClip.Idle:
                Anim.Play("Idle");
                break;
            case AnimClip.Attack:
                Anim.Play("Attack");
                break;
            case AnimClip.Hit:
                Anim.Play("Hit");
                break;
        }
        // Each call replaces the stored callback, and passing none clears it.
        mEvent = e;
	}

    void DoAction()
    {
        mEvent();
    }
}
