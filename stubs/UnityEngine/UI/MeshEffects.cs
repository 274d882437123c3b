// Stand-in for the Unity engine: the mesh effects. A BaseMeshEffect changes the mesh of the graphic
// on its object each time the graphic builds it (see Graphic); enabling or disabling one marks the
// mesh dirty. Shadow draws a copy of the mesh moved by effectDistance in effectColor under it;
// Outline draws four such copies, one toward each corner.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
		[NonSerialized] Graphic m_Graphic;

		protected BaseMeshEffect() { }

		protected Graphic graphic
		{
			get
			{
				if (m_Graphic == null) m_Graphic = GetComponent<Graphic>();
				return m_Graphic;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (graphic != null) graphic.SetVerticesDirty();
		}

		protected override void OnDisable()
		{
			if (graphic != null) graphic.SetVerticesDirty();
			base.OnDisable();
		}

		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		const float MaxEffectDistance = 600f;

		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
		[SerializeField] bool m_UseGraphicAlpha = true;

		protected Shadow() { }

		public Color effectColor
		{
			get { return m_EffectColor; }
			set
			{
				m_EffectColor = value;
				if (graphic != null) graphic.SetVerticesDirty();
			}
		}

		// Kept within 600 each way, as in the engine.
		public Vector2 effectDistance
		{
			get { return m_EffectDistance; }
			set
			{
				value.x = UIMath.Clamp(value.x, -MaxEffectDistance, MaxEffectDistance);
				value.y = UIMath.Clamp(value.y, -MaxEffectDistance, MaxEffectDistance);
				if (m_EffectDistance == value) return;
				m_EffectDistance = value;
				if (graphic != null) graphic.SetVerticesDirty();
			}
		}

		// When set, the shadow's alpha is scaled by each vertex's own alpha.
		public bool useGraphicAlpha
		{
			get { return m_UseGraphicAlpha; }
			set
			{
				m_UseGraphicAlpha = value;
				if (graphic != null) graphic.SetVerticesDirty();
			}
		}

		// Turns verts[start..end) into the shadow (moved by x, y, in color) and adds an untouched copy
		// of them at the end, so the original is drawn over its shadow.
		internal void AppendShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			for (int i = start; i < end; i++)
			{
				UIVertex v = verts[i];
				verts.Add(v);
				Color32 c = color;
				if (m_UseGraphicAlpha) c.a = (byte)(c.a * v.color.a / 255);
				v.position = new Vector3(v.position.x + x, v.position.y + y, v.position.z);
				v.color = c;
				verts[i] = v;
			}
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			List<UIVertex> verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			AppendShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}

	public class Outline : Shadow
	{
		protected Outline() { }

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			List<UIVertex> verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			Vector2 d = effectDistance;
			int start = 0;
			foreach (Vector2 offset in new[] { new Vector2(d.x, d.y), new Vector2(d.x, -d.y), new Vector2(-d.x, d.y), new Vector2(-d.x, -d.y) })
			{
				int end = verts.Count;
				AppendShadow(verts, effectColor, start, end, offset.x, offset.y);
				start = end;
			}
			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}
}
