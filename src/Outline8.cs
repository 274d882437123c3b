/*
 * Draws an outline by adding eight shadow copies of the mesh behind the original, one for each
 * neighbouring offset of effectDistance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Outline8 : ModifiedShadow
{
    public Outline8() { }

    /// <summary>
    /// Apply outline on vertices
    /// </summary>
    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive()) return;

        int start = 0;
        int start2 = verts.Count;
        verts.Capacity = verts.Count * 9;

        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x == 0 && y == 0)
                    continue;
 
                // Each pass works on the n vertices that are currently the originals and pushes
                // them n further back. After eight passes there are 9n vertices, eight shadows
                // followed by the original, which matches the capacity set above.
                int end = start + start2;
                ApplyShadow(verts, effectColor, start, end, effectDistance.x * x, effectDistance.y * y);
                start = end;
            }
        }
    }
}
