/*
 * Tints a button's image and text together by pointer state: 0.9 grey when idle, full white under
 * the pointer, and 0.5 grey while the left mouse button is held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BTNChangeColor : MonoBehaviour
    , IPointerDownHandler, IPointerExitHandler, IPointerUpHandler, IPointerEnterHandler
{
    enum BTNType
    {
        Normal,
        Light,
        Press,
        Disable
    }
    public Image m_Image;
    public Text Text;


    public void Start()
    {
        ReSet(BTNType.Normal);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ReSet(BTNType.Normal);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ReSet(BTNType.Normal);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press is shown only for the left mouse button.
        if (Input.GetMouseButton(0))
        {
            ReSet(BTNType.Press);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Coming back over the button while the left mouse button is still held shows the pressed
        // tint at once.
        if (Input.GetMouseButton(0))
        {
            ReSet(BTNType.Press);
        }
        else
        {
            ReSet(BTNType.Light);
        }
    }

    void ReSet(BTNType type)
    {
        if (type == BTNType.Press)
        {
            m_Image.color = new Color(0.5f, 0.5f, 0.5f);
            Text.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else if (type == BTNType.Normal)
        {
            m_Image.color = new Color(0.9f, 0.9f, 0.9f);
            Text.color = new Color(0.9f, 0.9f, 0.9f);
        }
        else if (type == BTNType.Light)
        {
            m_Image.color = new Color(1f, 1f, 1f);
            Text.color = new Color(1f, 1f, 1f);
        }
    }
}
