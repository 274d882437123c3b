/*
 * Evaluates Bezier curves in Bernstein form, taking the end point p1 before the control points: a
 * cubic position, a quadratic position and the cubic's tangent.
 */
using UnityEngine;

public static class Curve
{
    public static Vector3 CalculateBezier(Vector3 p0, Vector3 p1, Vector3 cp0, Vector3 cp1, float t)
    {
        float _t = 1.0f - t;
        return _t * _t * _t * p0 + 3 * _t * _t * t * cp0 + 3 * _t * t * t * cp1 + t * t * t * p1;
    }

    public static Vector3 CalculateBezier(Vector3 p0, Vector3 p1, Vector3 cp0, float t)
    {
        float _t = 1.0f - t;
        return _t * _t * p0 + 2 * _t * t * cp0 + t * t * p1;
    }

    /// <summary>
    /// The tangent is not normalized: at t = 0 it is 3 * (cp0 - p0), and at t = 1 it is 3 * (p1 -
    /// cp1).
    /// </summary>
    public static Vector3 CalculateBezierDerivative(Vector3 p0, Vector3 p1, Vector3 cp0, Vector3 cp1, float t)
    {
        float _t = 1.0f - t;
        return 3 * _t * _t * (cp0 - p0) + 6 * _t * t * (cp1 - cp0) + 3 * t * t * (p1 - cp1);
    }
}
