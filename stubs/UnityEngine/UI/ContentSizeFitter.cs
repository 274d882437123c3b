// Stand-in for the Unity engine: ContentSizeFitter, which sizes its own rect to the layout size of
// its content (a layout group's children, a Text's text, ...). A fitter here fits the height to the
// preferred size and leaves the width, as the fitters of the game's prefabs are set up; the canvas
// update applies it when that size changes, and SetLayoutVertical at once.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour, ILayoutController
	{
		internal enum FitMode
		{
			Unconstrained,
			MinSize,
			PreferredSize,
		}

		[SerializeField] FitMode m_HorizontalFit = FitMode.Unconstrained;
		[SerializeField] FitMode m_VerticalFit = FitMode.PreferredSize;
		[NonSerialized] readonly float?[] m_Applied = new float?[2];
		[NonSerialized] bool m_Dirty = true;

		protected ContentSizeFitter() { CanvasUpdateRegistry.RegisterController(this); }

		RectTransform rectTransform { get { return transform as RectTransform; } }

		protected override void OnEnable()
		{
			base.OnEnable();
			m_Dirty = true;
		}

		public virtual void SetLayoutVertical() { Fit(1, true); }

		// The size the rect should have along axis, or null when that axis is not fitted.
		float? FittedSize(int axis)
		{
			FitMode mode = axis == 0 ? m_HorizontalFit : m_VerticalFit;
			if (mode == FitMode.Unconstrained) return null;
			return mode == FitMode.MinSize ? LayoutUtility.GetMinSize(rectTransform, axis) : LayoutUtility.GetPreferredSize(rectTransform, axis);
		}

		void Fit(int axis, bool force)
		{
			float? size = FittedSize(axis);
			if (size == null) return;
			if (!force && m_Applied[axis] != null && Math.Abs(m_Applied[axis].Value - size.Value) <= 0.001f) return;
			rectTransform.sizeDelta = UIGeometry.Set(rectTransform.sizeDelta, axis, size.Value);
			m_Applied[axis] = size;
		}

		void ILayoutController.UpdateLayout()
		{
			bool dirty = m_Dirty;
			m_Dirty = false;
			Fit(0, dirty);
			Fit(1, dirty);
		}
	}
}
