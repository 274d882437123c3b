// Stand-in for the Unity engine: Image (a sprite, with its type and fill amount) and RawImage (a
// texture). An image's preferred size, and the size SetNativeSize gives it, is its sprite's size in
// pixels (a sliced or tiled image prefers no size, as its sprite here has no border).
using System;

namespace UnityEngine.UI
{
	public class Image : MaskableGraphic, ILayoutSource, IRaycastFilter
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled,
		}

		[SerializeField] Sprite m_Sprite;
		[NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] Type m_Type = Type.Simple;
		[SerializeField] float m_FillAmount = 1f;

		protected Image() { }

		public Sprite sprite
		{
			get { return m_Sprite; }
			set
			{
				if (ReferenceEquals(m_Sprite, value)) return;
				m_Sprite = value;
				SetVerticesDirty();
			}
		}

		// The sprite shown in place of sprite while it is set (a Selectable's sprite swap sets it).
		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
			set
			{
				if (ReferenceEquals(m_OverrideSprite, value)) return;
				m_OverrideSprite = value;
				SetVerticesDirty();
			}
		}

		public Type type
		{
			get { return m_Type; }
			set
			{
				if (m_Type == value) return;
				m_Type = value;
				SetVerticesDirty();
			}
		}

		// The part of a Filled image shown, from 0 to 1.
		public float fillAmount
		{
			get { return m_FillAmount; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (m_FillAmount == v) return;
				m_FillAmount = v;
				SetVerticesDirty();
			}
		}

		// Without an alpha hit-test threshold every point of the rect takes the raycast.
		public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }

		bool IRaycastFilter.IsRaycastLocationValid(Vector2 screenPoint) { return IsRaycastLocationValid(screenPoint, null); }

		// Sizes the rect to the sprite's size in pixels.
		public virtual void SetNativeSize()
		{
			Sprite s = overrideSprite;
			if (s == null) return;
			rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
			SetVerticesDirty();
		}

		float NativeSize(int axis)
		{
			Sprite s = overrideSprite;
			if (s == null || m_Type == Type.Sliced || m_Type == Type.Tiled) return 0f;
			return axis == 0 ? s.rect.width : s.rect.height;
		}

		float ILayoutSource.minWidth { get { return 0f; } }
		float ILayoutSource.preferredWidth { get { return NativeSize(0); } }
		float ILayoutSource.flexibleWidth { get { return -1f; } }
		float ILayoutSource.minHeight { get { return 0f; } }
		float ILayoutSource.preferredHeight { get { return NativeSize(1); } }
		float ILayoutSource.flexibleHeight { get { return -1f; } }
		int ILayoutSource.layoutPriority { get { return 0; } }

		// A quad over the rect; a Filled image shows the lower fillAmount of it.
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Rect r = rectTransform.rect;
			float top = r.y + r.height;
			if (m_Type == Type.Filled)
			{
				if (m_FillAmount <= 0f) return;
				top = r.y + r.height * m_FillAmount;
			}
			AddQuad(vh, r.x, top, r.x + r.width, r.y, color);
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;

		protected RawImage() { }

		public Texture texture
		{
			get { return m_Texture; }
			set
			{
				if (ReferenceEquals(m_Texture, value)) return;
				m_Texture = value;
				SetVerticesDirty();
			}
		}
	}
}
