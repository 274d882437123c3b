/*
 * Passes begin, drag and end events from this object to a ScrollRect supplied through
 * DragChildSet, so dragging a child scrolls that panel. Begin and end also set
 * UGUIProperty.instance.ScrollRectDraging. While no ScrollRect is set, each event only logs an
 * error through Debuger.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class ScrollRectDragChild : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private ScrollRect m_cpScrollRect;                                                      //セットするスクロールレクト

    /// <summary>
    /// ドラッグ開始
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (m_cpScrollRect != null)
        {
            // The shared flag is raised before forwarding, and only begin and end change it;
            // OnDrag does not.
            UGUIProperty.instance.ScrollRectDraging = true;
            m_cpScrollRect.OnBeginDrag(eventData);
        }
        else
        {
            Debuger.LogError("ScrollRect panel hasn't to set yet!");
        }
    }

    /// <summary>
    /// ドラッグ
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        if (m_cpScrollRect != null)
        {
            m_cpScrollRect.OnDrag(eventData);
        }
        else
        {
            Debuger.LogError("ScrollRect panel hasn't to set yet!");
        }
    }

    /// <summary>
    /// ドラッグ終了
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (m_cpScrollRect != null)
        {
            UGUIProperty.instance.ScrollRectDraging = false;
            m_cpScrollRect.OnEndDrag(eventData);
        }
        else
        {
            Debuger.LogError("ScrollRect panel hasn't to set yet!");
        }
    }

    /// <summary>
    /// ドラッグ相手の生成時にセット
    /// </summary>
    /// <param name="sr"></param>
    public void DragChildSet(ScrollRect sr)
    {
        // Call this before the first drag, since until then every handler only logs. Passing
        // another ScrollRect redirects later events.
        m_cpScrollRect = sr;
    }
}
