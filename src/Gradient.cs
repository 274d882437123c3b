/*
 * Tints a UI graphic's vertices with a vertical gradient, giving bottomColor to its lowest vertex
 * and topColor to its highest.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;

    public Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper helper)
    {
        if (!IsActive() || helper.currentVertCount == 0)
            return;

        List<UIVertex> vertexs = new List<UIVertex>();
        //获取所有的点，并且将数据存储在一个集合中
        helper.GetUIVertexStream(vertexs);
        //y轴最大值 
        float top = vertexs[0].position.y;
        //y轴最小值 
        float bottom = vertexs[0].position.y;

        // One pass finds the highest and lowest y among the stream vertices; starting both from
        // vertex 0 keeps bottom no greater than top.
        for (int i = 1; i < vertexs.Count; i++)
        {
            float y = vertexs[i].position.y;
            if (y > top)
            {
                top = y;
            }
            else if (y < bottom)
            {
                bottom = y;
            }
        }

        float uiElementHeight = top - bottom;

        UIVertex vertex = new UIVertex();
        //获取当前的点
        for (int i = 0; i < helper.currentVertCount; i++)
        {
            helper.PopulateUIVertex(ref vertex, i);
            //改变点的颜色
            vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottom) / uiElementHeight);
            //更新点的颜色
            helper.SetUIVertex(vertex, i);
        }
    }
}
