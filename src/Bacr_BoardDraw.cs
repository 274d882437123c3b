using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a bead plate over the Image on its object: the board's rect is cut into width_num columns
/// of heigh_num rows, and cell i (column i / heigh_num, row i % heigh_num from the top) gets a bead
/// in the colour of its ScoreType; empty (none) cells get nothing. Only the first Final_count cells
/// are drawn. Turning the Image off and on draws the board again.
/// </summary>
public class Bacr_BoardDraw : BaseMeshEffect
{
    [Serializable]
    public class BoardData
    {
        public int width_num;
        public int heigh_num;
        public byte[] Board_list = new byte[0];
    }

    public BoardData data = new BoardData();

    public int Final_count;

    /// <summary>
    /// Bead colours by ScoreType: Player blue, Banker red, Tie green.
    /// </summary>
    public Color[] beadColors = new Color[] { new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 1f), Color.red, Color.green };

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || data.width_num <= 0 || data.heigh_num <= 0)
        {
            return;
        }
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        Rect rect = graphic.rectTransform.rect;
        float cellWidth = rect.width / data.width_num;
        float cellHeight = rect.height / data.heigh_num;
        int count = Math.Min(data.Board_list.Length, Final_count);
        for (int i = 0; i < count; i++)
        {
            byte type = data.Board_list[i];
            if (type == (byte)Bacr_RoadMapRule.ScoreType.none || type >= beadColors.Length)
            {
                continue;
            }
            float left = rect.x + (i / data.heigh_num) * cellWidth;
            float top = rect.y + rect.height - (i % data.heigh_num) * cellHeight;
            AddBead(verts, left, top, left + cellWidth, top - cellHeight, beadColors[type]);
        }
        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }

    private static void AddBead(List<UIVertex> verts, float left, float top, float right, float bottom, Color32 color)
    {
        UIVertex topLeft = new UIVertex { position = new Vector3(left, top), color = color };
        UIVertex topRight = new UIVertex { position = new Vector3(right, top), color = color };
        UIVertex bottomRight = new UIVertex { position = new Vector3(right, bottom), color = color };
        UIVertex bottomLeft = new UIVertex { position = new Vector3(left, bottom), color = color };
        verts.Add(topLeft);
        verts.Add(topRight);
        verts.Add(bottomRight);
        verts.Add(bottomRight);
        verts.Add(bottomLeft);
        verts.Add(topLeft);
    }
}
