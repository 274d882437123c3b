/*
 * Draws an outline as rings of shadow copies of a UI graphic's vertices. Ring k of circleCount is
 * offset by k/circleCount of effectDistance along an ellipse, and each ring has sampleIncrement
 * more copies than the ring inside it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleOutline : ModifiedShadow
{
    [SerializeField]
    private int m_circleCount = 2;

    [SerializeField]
    private int m_firstSample = 4;

    [SerializeField]
    private int m_sampleIncrement = 2;

    /// <summary>
    /// The setters clamp (circleCount ≥ 1, firstSample ≥ 2, sampleIncrement ≥ 1) and mark the
    /// vertices dirty so the mesh is rebuilt.
    /// </summary>
    public int circleCount
    {
        get { return m_circleCount; }
        set
        {
            m_circleCount = Mathf.Max(value, 1);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public int firstSample
    {
        get { return m_firstSample; }
        set
        {
            m_firstSample = Mathf.Max(value, 2);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public int sampleIncrement
    {
        get { return m_sampleIncrement; }
        set
        {
            m_sampleIncrement = Mathf.Max(value, 1);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }


    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive())
            return;

        // Total copies over all rings, an arithmetic series. With the defaults, 2 rings of 4 and 6
        // give (8 + 2) * 2 / 2 = 10, so the capacity holds the original block plus 10 copies.
        int segments = (m_firstSample * 2 + m_sampleIncrement * (m_circleCount - 1)) * m_circleCount / 2;
        verts.Capacity = verts.Count * (segments + 1);
        var orgLen = verts.Count;

        var count = 0;
        var samples = m_firstSample;
        var dx = effectDistance.x / circleCount;
        var dy = effectDistance.y / circleCount;
        for (int index = 1; index <= m_circleCount; index++)
        {
            var offsetX = dx * index;
            var offsetY = dy * index;

            // rotate start point
            float diff = Mathf.PI * 2 / samples;
            // Odd rings start half a step round. With 4 samples the step is π/2, so ring 1 starts
            // at π/4 and ring 2 at 0.
            float rad = (index % 2) * diff * 0.5f;
            for (int i = 0; i < samples; i++)
            {
                // Each pass works on the orgLen-vertex block that begins at count, then moves
                // count on to the next block.
                var start = count + orgLen;
                ApplyShadow(verts, effectColor, count, start, offsetX * Mathf.Cos(rad), offsetY * Mathf.Sin(rad));
                count = start;
                rad += diff;
            }

            samples += m_sampleIncrement;
        }
    }
}
