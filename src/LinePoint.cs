using System;
using UnityEngine;

/// <summary>
/// One point of a Line, in the local space of the line's object.
/// </summary>
[Serializable]
public class LinePoint
{
    public Vector2 point;

    public LinePoint(Vector2 point)
    {
        this.point = point;
    }
}
