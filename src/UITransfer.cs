/*
 * Plays a panel's show or hide clip on its legacy Animation component in a coroutine and notifies
 * UIManager when the clip ends. The two flags stop the same transition from restarting, and
 * starting one clears the other. TransferHide checks its flag after the clip, so a show started
 * during a hide cancels the final hideUI call.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class UITransfer : MonoBehaviour
{
    public string m_sAnimationShowUI;

    public string m_sAnimationHideUI;

    private bool m_bShowing;

    private bool m_bHiding;

    public void StartTransferShowUI(UIType type)
    {
        Debuger.Log("StartTransferShowUI=" + m_sAnimationShowUI);
        if (m_bShowing)
        {
            Debuger.LogWarning("This UI is showing: type=" + type);
            return;
        }

        m_bShowing = true;
        m_bHiding = false;
        StartCoroutine(TransferShow(type));
    }

    public void StartTransferHideUI(UIType type)
    {
        Debuger.Log("StartTransferHideUI=" + m_sAnimationHideUI);
        if (m_bHiding)
        {
            Debuger.LogWarning("This UI is hiding: type=" + type);
            return;
        }

        m_bHiding = true;
        m_bShowing = false;
        StartCoroutine(TransferHide(type));
    }

    public void StartTransferUnloadUI(UIType type)
    {
        Debuger.Log("StartTransferUnloadUI=" + m_sAnimationHideUI);
        StartCoroutine(TransferUnload(type));
    }

    private IEnumerator TransferShow(UIType type)
    {
        GetComponent<Animation>().Play(m_sAnimationShowUI);
        while (GetComponent<Animation>().IsPlaying(m_sAnimationShowUI))
        {
            yield return null;
        }

        UIManager.instance.getUI(type).OnShowUITransferFinished();
        m_bShowing = false;
    }

    private IEnumerator TransferHide(UIType type)
    {
        UIManager.instance.getUI(type).OnHideUITransferStart();
        GetComponent<Animation>().Play(m_sAnimationHideUI);
        while (GetComponent<Animation>().IsPlaying(m_sAnimationHideUI))
        {
            yield return null;
        }

        // A show started while the hide clip played clears m_bHiding, so the panel is left
        // visible.
        if (!m_bHiding)
        {
            yield break;
        }

        UIManager.instance.hideUI(type);
        m_bHiding = false;
    }

    /// <summary>
    /// Unlike hiding, unloading has no guard flag, and it always ends by destroying the panel
    /// through unloadUIGObj.
    /// </summary>
    private IEnumerator TransferUnload(UIType type)
    {
        GetComponent<Animation>().Play(m_sAnimationHideUI);
        while (GetComponent<Animation>().IsPlaying(m_sAnimationHideUI))
        {
            yield return null;
        }

        UIManager.instance.unloadUIGObj(type);
    }
}
