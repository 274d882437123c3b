using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The image of one emoticon, named after it; a tap tells the listeners which emoticon was chosen.
/// </summary>
public class EmoticonImage : Image, IPointerClickHandler
{
    private event Action<EmoticonImage> m_OnClick;

    public void AddClickListener(Action<EmoticonImage> listener)
    {
        m_OnClick += listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_OnClick != null)
        {
            m_OnClick(this);
        }
    }
}
