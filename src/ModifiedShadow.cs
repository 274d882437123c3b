/*
 * Base for shadow-style mesh effects. ModifyMesh reads the triangle stream, hands it to
 * ModifyVertices for subclasses to extend, and rebuilds the mesh from the result; ApplyShadow
 * turns a vertex range into an offset, recolored copy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModifiedShadow : Shadow
{
    protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
    {
        var count = verts.Count;
        if (verts.Capacity - count < (end - start))
            verts.Capacity = count + (end - start);

        var vt = new UIVertex();
        for (int i = start; i < end; ++i)
        {
            vt = verts[i];
            // The untouched vertex is appended at the end and slot i becomes the shadow, so
            // shadows come first in the stream and the original is drawn on top.
            verts.Add(vt);

            Vector3 v = vt.position;
            v.x += x;
            v.y += y;
            vt.position = v;
            var newColor = color;
            if (useGraphicAlpha)
                newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
            vt.color = newColor;
            verts[i] = vt;
        }
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        ModifyVertices(verts);

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }

    public virtual void ModifyVertices(List<UIVertex> verts)
    {
    }
}
