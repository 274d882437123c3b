/*
 * Receives select and deselect events from Unity's event system; both handlers have empty bodies.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputIMEController : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    System.IntPtr g_hIMC = System.IntPtr.Zero;

    public void OnSelect(BaseEventData eventData)
    {
    }

    public void OnDeselect(BaseEventData eventData)
    {
    }
}
