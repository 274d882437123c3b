using UnityEngine;

/// <summary>
/// The lobby's marquee bar over the info bar; MainStageUI moves the bar in and out with the info
/// bar.
/// </summary>
public class MarqueeUI : UIBase
{
    public MarqueeUI() : base(Layer.Fourth)
    {
    }

    /// <summary>
    /// The part of this screen with the given name; null when there is none.
    /// </summary>
    public GameObject getUnitByName(string name)
    {
        Transform unit = UIGameObject.transform.Find(name);
        return unit == null ? null : unit.gameObject;
    }
}
