/*
 * Raises every glyph from the first IndexOfChar marker onward by fontSize * (1 - Percentage); for
 * example, 10 units for size 40 at 0.75.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextEffectID : BaseMeshEffect
{

    public float Percentage = 0.75f;
	public string IndexOfChar = "#";
	
	private Text m_text;
	
	public override void ModifyMesh(VertexHelper vh)
	{
		m_text = m_text??GetComponent<Text>();
		int seconPosition = m_text.text.IndexOf (IndexOfChar);
		if (seconPosition < 0)
			return;
		var verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);
		// Each character is taken to produce six triangle-stream vertices, so the marker's
		// vertices start at its string index times 6.
		for (int i = seconPosition * 6; i < verts.Count; i++) {
			var item = verts[i];
			item.position = new Vector3(item.position.x, item.position.y + m_text.fontSize - m_text.fontSize * Percentage, item.position.z);
			verts[i] = item;
		}
		vh.Clear();
		vh.AddUIVertexTriangleStream (verts);
	}
}
