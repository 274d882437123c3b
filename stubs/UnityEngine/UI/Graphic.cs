// Stand-in for the Unity engine: Graphic, the base of the UI components that are drawn (Text,
// Image, RawImage), and MaskableGraphic. A graphic keeps its colour, material and raycast target
// flag. Nothing is drawn, but its mesh is built as the engine builds it (OnPopulateMesh, then the
// mesh effects of its object) on the canvas update after it is marked dirty.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;

		[SerializeField] Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		[NonSerialized] internal bool m_VerticesDirty = true;
		[NonSerialized] internal Color m_CanvasColor = Color.white;   // the tint a Selectable transition gives
		[NonSerialized] VertexHelper m_Mesh;                        // the mesh last built, as the canvas would draw it

		protected Graphic() { CanvasUpdateRegistry.RegisterGraphic(this); }

		// The material of graphics that set none.
		static Material defaultGraphicMaterial
		{
			get { return s_DefaultMaterial ?? (s_DefaultMaterial = (Material)Placeholder.Asset(typeof(Material), "Default UI Material")); }
		}

		public virtual Color color
		{
			get { return m_Color; }
			set
			{
				if (m_Color == value) return;
				m_Color = value;
				SetVerticesDirty();
			}
		}

		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
			set { m_Material = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual void SetVerticesDirty() { m_VerticesDirty = true; }

		protected override void OnEnable()
		{
			base.OnEnable();
			SetVerticesDirty();
		}

		// The graphic's own mesh: by default a quad over its rect in its colour.
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Rect r = rectTransform.rect;
			AddQuad(vh, r.x, r.y + r.height, r.x + r.width, r.y, color);
		}

		internal static void AddQuad(VertexHelper vh, float left, float top, float right, float bottom, Color32 color)
		{
			vh.AddQuad(
				new UIVertex { position = new Vector3(left, top), color = color },
				new UIVertex { position = new Vector3(right, top), color = color },
				new UIVertex { position = new Vector3(right, bottom), color = color },
				new UIVertex { position = new Vector3(left, bottom), color = color });
		}

		// Builds the mesh again and lets each active mesh effect of the object change it.
		internal void Rebuild()
		{
			m_VerticesDirty = false;
			VertexHelper vh = new VertexHelper();
			OnPopulateMesh(vh);
			foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
				if (effect.isActiveAndEnabled) effect.ModifyMesh(vh);
			m_Mesh = vh;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
