/*
 * Image that writes its object's name through Debuger.Log when clicked, via an EventListener click
 * listener added in Start, and whenever a raycast hit passes the base Image test.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ImgaeTransparentEvent : Image
{
    public void Start()
    {
        EventListener.Get(gameObject).Add((o) => {

            Debuger.Log(name);
        },EventTriggerType.PointerClick);
    }
    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        var b = base.IsRaycastLocationValid(screenPoint, eventCamera);
        var name = this.name;
        if (b)
        {
            Debuger.Log(name);
        }
        return b;
    }
}
