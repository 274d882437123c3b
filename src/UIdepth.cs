/*
 * Applies a fixed sorting order once at Start, either through an overriding Canvas on this object
 * or to every Renderer beneath it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIdepth : MonoBehaviour
{
    public int order;

    public bool isUI = true;

    private void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            // A Canvas added here also gets a GraphicRaycaster so its UI keeps receiving clicks
            // under its own canvas.
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
                gameObject.AddComponent<GraphicRaycaster>();
            }

            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] componentsInChildren = GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in componentsInChildren)
            {
                renderer.sortingOrder = order;
            }
        }
    }

    private void Update()
    {
    }
}
