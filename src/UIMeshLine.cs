using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A line drawn as a UI mesh through the points of its Line: each stretch between two points is a
/// band m_width wide. With fillLineJoint each bend gets a round joint of radius m_width *
/// fillRatio (0.5 for a joint as wide as the line), built of slices of at most fillDivideAngle
/// degrees.
/// </summary>
public class UIMeshLine : MaskableGraphic
{
    public Line line = new Line();

    public float m_width = 2f;

    public bool fillLineJoint;

    public float fillDivideAngle = 10f;

    public float fillRatio = 0.5f;

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        List<UIVertex> triangles = new List<UIVertex>();
        LinePoint[] points = line.points;
        float half = m_width / 2f;
        for (int i = 0; i + 1 < points.Length; i++)
        {
            Vector2 a = points[i].point;
            Vector2 b = points[i + 1].point;
            Vector2 direction = b - a;
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length == 0f)
            {
                continue;
            }

            Vector2 side = new Vector2(-direction.y, direction.x) * (half / length);
            AddTriangle(triangles, a + side, b + side, b - side);
            AddTriangle(triangles, b - side, a - side, a + side);
        }

        if (fillLineJoint && fillDivideAngle > 0f)
        {
            float radius = m_width * fillRatio;
            int slices = (int)Mathf.Ceil(360f / fillDivideAngle);
            for (int i = 1; i + 1 < points.Length; i++)
            {
                Vector2 centre = points[i].point;
                for (int s = 0; s < slices; s++)
                {
                    float from = 2f * Mathf.PI * s / slices;
                    float to = 2f * Mathf.PI * (s + 1) / slices;
                    AddTriangle(triangles, centre,
                        centre + new Vector2(Mathf.Cos(from), Mathf.Sin(from)) * radius,
                        centre + new Vector2(Mathf.Cos(to), Mathf.Sin(to)) * radius);
                }
            }
        }

        vh.AddUIVertexTriangleStream(triangles);
    }

    private void AddTriangle(List<UIVertex> triangles, Vector2 a, Vector2 b, Vector2 c)
    {
        triangles.Add(new UIVertex { position = a, color = color });
        triangles.Add(new UIVertex { position = b, color = color });
        triangles.Add(new UIVertex { position = c, color = color });
    }
}
