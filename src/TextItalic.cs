/*
 * Slants each glyph by moving vertices 0, 1 and 5 of every six-vertex quad right by angel and
 * vertices 2, 3 and 4 left by angel, a relative shift of twice angel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextItalic : BaseMeshEffect
{
	public float angel;
	
	private Text m_text;
	
	public override void ModifyMesh(VertexHelper vh)
	{
		m_text = m_text??GetComponent<Text>();
		var verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);
		
		var length = m_text.text.Length;
		UIVertex item;
		item = new UIVertex();
		for (int i = 0; i < verts.Count; i++)
		{
			item = verts[i];
			switch (i % 6)
			{
			case 0:
			case 1:
			case 5:
				// The two-argument Vector3 constructor sets z to 0.
				item.position = new Vector3(verts[i].position.x + angel, verts[i].position.y);
				break;
			case 2:
			case 3:
			case 4:
				item.position = new Vector3(verts[i].position.x - angel, verts[i].position.y);
				break;
			}
			verts[i] = item;
		}
		vh.Clear();
		vh.AddUIVertexTriangleStream (verts);
	}
}
