using System;

/// <summary>
/// The points that a UIMeshLine runs through, in order.
/// </summary>
[Serializable]
public class Line
{
    public LinePoint[] points = new LinePoint[0];
}
