// Stand-in for the Unity engine: the layout groups, which size and place the active children of
// their rect as the engine does: VerticalLayoutGroup and HorizontalLayoutGroup stack them from the
// top left with padding and spacing, and control their sizes (each child gets its layout size, the
// extra room shared out by flexible size, and fills the group across), GridLayoutGroup places them
// in cells of cellSize, row by row from the top left. A child's position is set as its anchored
// position from the group's centre (see RectTransform). The canvas update (CanvasUpdateRegistry)
// applies a group's layout when it changes; CalculateLayoutInput* and SetLayout* do it at once.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// Where a layout puts a child along one axis: from the start (left or top) of the group's rect,
	// and its size there, which the layout sets when it controls the size.
	internal struct LayoutPlacement
	{
		public float position;
		public float size;
		public bool controlSize;
	}

	// The layout sizes of a group along one axis, worked out from its children.
	internal struct LayoutTotals
	{
		public float min;
		public float preferred;
		public float flexible;
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour, ILayoutSource, ILayoutController
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[NonSerialized] readonly LayoutTotals[] m_Totals = new LayoutTotals[2];
		[NonSerialized] readonly Dictionary<RectTransform, LayoutPlacement>[] m_Applied = new Dictionary<RectTransform, LayoutPlacement>[2];
		[NonSerialized] bool m_Dirty = true;

		protected LayoutGroup() { CanvasUpdateRegistry.RegisterController(this); }

		public RectOffset padding
		{
			get { return m_Padding; }
			set { m_Padding = value; SetDirty(); }
		}

		protected RectTransform rectTransform { get { return transform as RectTransform; } }

		protected void SetDirty() { m_Dirty = true; }

		protected override void OnEnable()
		{
			base.OnEnable();
			SetDirty();
		}

		// The children that take part: active, with a RectTransform.
		internal List<RectTransform> RectChildren()
		{
			List<RectTransform> children = new List<RectTransform>();
			foreach (Transform child in transform)
				if (child is RectTransform rt && rt.gameObject.activeInHierarchy) children.Add(rt);
			return children;
		}

		internal float RectSize(int axis) { return UIGeometry.Get(rectTransform.sizeDelta, axis); }

		internal float PaddingStart(int axis) { return axis == 0 ? m_Padding.left : m_Padding.top; }

		internal float CombinedPadding(int axis) { return axis == 0 ? m_Padding.horizontal : m_Padding.vertical; }

		internal abstract LayoutTotals ComputeTotals(int axis);

		internal abstract void Place(int axis, LayoutTotals totals, List<RectTransform> children, Dictionary<RectTransform, LayoutPlacement> placements);

		public virtual void CalculateLayoutInputHorizontal() { m_Totals[0] = ComputeTotals(0); }

		public virtual void CalculateLayoutInputVertical() { m_Totals[1] = ComputeTotals(1); }

		public virtual void SetLayoutHorizontal() { Apply(0, Placements(0, m_Totals[0])); }

		public virtual void SetLayoutVertical() { Apply(1, Placements(1, m_Totals[1])); }

		Dictionary<RectTransform, LayoutPlacement> Placements(int axis, LayoutTotals totals)
		{
			Dictionary<RectTransform, LayoutPlacement> placements = new Dictionary<RectTransform, LayoutPlacement>();
			Place(axis, totals, RectChildren(), placements);
			return placements;
		}

		void Apply(int axis, Dictionary<RectTransform, LayoutPlacement> placements)
		{
			float groupSize = RectSize(axis);
			foreach (KeyValuePair<RectTransform, LayoutPlacement> p in placements)
			{
				RectTransform child = p.Key;
				if (p.Value.controlSize) child.sizeDelta = UIGeometry.Set(child.sizeDelta, axis, p.Value.size);
				float size = UIGeometry.Get(child.sizeDelta, axis);
				// The centre is written as the child's anchored position whatever its anchors and
				// pivot are; Unity instead moves the child's anchors to the group's top-left
				// corner and places the child by its pivot.
				float centre = axis == 0
					? -groupSize / 2f + p.Value.position + size / 2f
					: groupSize / 2f - p.Value.position - size / 2f;
				child.anchoredPosition = UIGeometry.Set(child.anchoredPosition, axis, centre);
			}
			m_Applied[axis] = placements;
		}

		static bool Same(Dictionary<RectTransform, LayoutPlacement> a, Dictionary<RectTransform, LayoutPlacement> b)
		{
			if (a == null || b == null || a.Count != b.Count) return false;
			foreach (KeyValuePair<RectTransform, LayoutPlacement> p in a)
			{
				if (!b.TryGetValue(p.Key, out LayoutPlacement q)) return false;
				if (Math.Abs(p.Value.position - q.position) > 0.001f || Math.Abs(p.Value.size - q.size) > 0.001f || p.Value.controlSize != q.controlSize) return false;
			}
			return true;
		}

		// The canvas update: each axis in turn, as the engine lays out widths before heights.
		void ILayoutController.UpdateLayout()
		{
			bool dirty = m_Dirty;
			m_Dirty = false;
			for (int axis = 0; axis < 2; axis++)
			{
				m_Totals[axis] = ComputeTotals(axis);
				Dictionary<RectTransform, LayoutPlacement> placements = Placements(axis, m_Totals[axis]);
				if (dirty || !Same(placements, m_Applied[axis])) Apply(axis, placements);
			}
		}

		/// <summary>
		/// These work out the totals again on every read, whereas Unity's layout group returns the
		/// values stored by its last CalculateLayoutInput call, so here they follow changes to the
		/// children at once.
		/// </summary>
		float ILayoutSource.minWidth { get { return ComputeTotals(0).min; } }
		float ILayoutSource.preferredWidth { get { return ComputeTotals(0).preferred; } }
		float ILayoutSource.flexibleWidth { get { return ComputeTotals(0).flexible; } }
		float ILayoutSource.minHeight { get { return ComputeTotals(1).min; } }
		float ILayoutSource.preferredHeight { get { return ComputeTotals(1).preferred; } }
		float ILayoutSource.flexibleHeight { get { return ComputeTotals(1).flexible; } }
		int ILayoutSource.layoutPriority { get { return 0; } }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;
		[SerializeField] bool m_ChildForceExpandWidth = true;
		[SerializeField] bool m_ChildForceExpandHeight = true;
		[SerializeField] bool m_ChildControlWidth = true;
		[SerializeField] bool m_ChildControlHeight = true;

		public float spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; SetDirty(); }
		}

		// The axis that the children are stacked along: 1 for a vertical group.
		internal abstract int mainAxis { get; }

		bool ControlSize(int axis) { return axis == 0 ? m_ChildControlWidth : m_ChildControlHeight; }

		void ChildSizes(RectTransform child, int axis, out float min, out float preferred, out float flexible)
		{
			if (!ControlSize(axis))
			{
				min = UIGeometry.Get(child.sizeDelta, axis);
				preferred = min;
				flexible = 0f;
			}
			else
			{
				min = LayoutUtility.GetMinSize(child, axis);
				preferred = LayoutUtility.GetPreferredSize(child, axis);
				flexible = LayoutUtility.GetFlexibleSize(child, axis);
			}
			if (axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight) flexible = Math.Max(flexible, 1f);
		}

		internal override LayoutTotals ComputeTotals(int axis)
		{
			float padding = CombinedPadding(axis);
			LayoutTotals t = new LayoutTotals { min = padding, preferred = padding };
			List<RectTransform> children = RectChildren();
			foreach (RectTransform child in children)
			{
				ChildSizes(child, axis, out float min, out float preferred, out float flexible);
				if (axis != mainAxis)
				{
					t.min = Math.Max(min + padding, t.min);
					t.preferred = Math.Max(preferred + padding, t.preferred);
					t.flexible = Math.Max(flexible, t.flexible);
				}
				else
				{
					t.min += min + m_Spacing;
					t.preferred += preferred + m_Spacing;
					t.flexible += flexible;
				}
			}
			if (axis == mainAxis && children.Count > 0)
			{
				t.min -= m_Spacing;
				t.preferred -= m_Spacing;
			}
			t.preferred = Math.Max(t.min, t.preferred);
			return t;
		}

		internal override void Place(int axis, LayoutTotals totals, List<RectTransform> children, Dictionary<RectTransform, LayoutPlacement> placements)
		{
			float size = RectSize(axis);
			bool control = ControlSize(axis);
			if (axis != mainAxis)
			{
				float inner = size - CombinedPadding(axis);
				foreach (RectTransform child in children)
				{
					ChildSizes(child, axis, out float min, out float preferred, out float flexible);
					float required = UIMath.Clamp(inner, min, flexible > 0f ? size : preferred);
					placements[child] = new LayoutPlacement { position = PaddingStart(axis), size = required, controlSize = control };
				}
				return;
			}
			float pos = PaddingStart(axis);
			float flexibleMultiplier = 0f;
			float surplus = size - totals.preferred;
			if (surplus > 0f && totals.flexible > 0f) flexibleMultiplier = surplus / totals.flexible;
			float minMaxLerp = 0f;
			if (totals.min != totals.preferred) minMaxLerp = Mathf.Clamp01((size - totals.min) / (totals.preferred - totals.min));
			foreach (RectTransform child in children)
			{
				ChildSizes(child, axis, out float min, out float preferred, out float flexible);
				float childSize = UIMath.Lerp(min, preferred, minMaxLerp) + flexible * flexibleMultiplier;
				placements[child] = new LayoutPlacement { position = pos, size = childSize, controlSize = control };
				pos += childSize + m_Spacing;
			}
		}
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		protected VerticalLayoutGroup() { }

		internal override int mainAxis { get { return 1; } }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		protected HorizontalLayoutGroup() { }

		internal override int mainAxis { get { return 0; } }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] protected Vector2 m_Spacing = Vector2.zero;

		protected GridLayoutGroup() { }

		public Vector2 cellSize
		{
			get { return m_CellSize; }
			set { m_CellSize = value; SetDirty(); }
		}

		public Vector2 spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; SetDirty(); }
		}

		// The cells that fit across the rect's width, at least one.
		int Columns()
		{
			float step = m_CellSize.x + m_Spacing.x;
			if (step <= 0f) return int.MaxValue;
			return Math.Max(1, (int)Math.Floor((RectSize(0) - CombinedPadding(0) + m_Spacing.x + 0.001f) / step));
		}

		internal override LayoutTotals ComputeTotals(int axis)
		{
			int count = RectChildren().Count;
			if (axis == 0)
			{
				int preferredColumns = (int)Math.Ceiling(Math.Sqrt(count));
				return new LayoutTotals
				{
					min = CombinedPadding(0) + m_CellSize.x,
					preferred = CombinedPadding(0) + (m_CellSize.x + m_Spacing.x) * preferredColumns - m_Spacing.x,
					flexible = -1f,
				};
			}
			int rows = (int)Math.Ceiling(count / (double)Columns());
			float space = CombinedPadding(1) + (m_CellSize.y + m_Spacing.y) * rows - m_Spacing.y;
			return new LayoutTotals { min = space, preferred = space, flexible = -1f };
		}

		internal override void Place(int axis, LayoutTotals totals, List<RectTransform> children, Dictionary<RectTransform, LayoutPlacement> placements)
		{
			int columns = Columns();
			float cell = UIGeometry.Get(m_CellSize, axis);
			float step = cell + UIGeometry.Get(m_Spacing, axis);
			for (int i = 0; i < children.Count; i++)
			{
				int index = axis == 0 ? i % columns : i / columns;
				placements[children[i]] = new LayoutPlacement { position = PaddingStart(axis) + step * index, size = cell, controlSize = true };
			}
		}
	}
}
