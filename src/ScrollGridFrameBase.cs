/*
 * Base for grid items; ScrollPanelManager calls SetInfo once with the item's data when it creates
 * the item.
 */
using UnityEngine;

public abstract class ScrollGridFrameBase : MonoBehaviour {

    public virtual void SetInfo(object obj)
    {
    }
}
