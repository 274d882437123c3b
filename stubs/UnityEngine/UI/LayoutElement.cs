// Stand-in for the Unity engine: the layout sizes of a rect. ILayoutSource is what a layout
// element (Text, Image, LayoutElement, a layout group) tells about the size it wants; a size below
// zero is not set. LayoutUtility reads them from the components of a rect as the engine does: of
// the active components that set the size, the one with the highest layoutPriority wins, and among
// equals the largest size. LayoutElement sets sizes by hand, over the others (priority 1).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	internal interface ILayoutSource
	{
		float minWidth { get; }
		float preferredWidth { get; }
		float flexibleWidth { get; }
		float minHeight { get; }
		float preferredHeight { get; }
		float flexibleHeight { get; }
		int layoutPriority { get; }
	}

	public static class LayoutUtility
	{
		public static float GetPreferredWidth(RectTransform rect) { return GetPreferredSize(rect, 0); }

		public static float GetPreferredHeight(RectTransform rect) { return GetPreferredSize(rect, 1); }

		internal static float GetMinSize(RectTransform rect, int axis)
		{
			return axis == 0 ? GetLayoutProperty(rect, e => e.minWidth, 0f) : GetLayoutProperty(rect, e => e.minHeight, 0f);
		}

		// The preferred size, never below the minimum size.
		internal static float GetPreferredSize(RectTransform rect, int axis)
		{
			return axis == 0
				? GetLayoutProperty(rect, e => Math.Max(e.minWidth, e.preferredWidth), 0f)
				: GetLayoutProperty(rect, e => Math.Max(e.minHeight, e.preferredHeight), 0f);
		}

		internal static float GetFlexibleSize(RectTransform rect, int axis)
		{
			return axis == 0 ? GetLayoutProperty(rect, e => e.flexibleWidth, 0f) : GetLayoutProperty(rect, e => e.flexibleHeight, 0f);
		}

		static float GetLayoutProperty(RectTransform rect, Func<ILayoutSource, float> property, float defaultValue)
		{
			if (rect == null) return 0f;
			float value = defaultValue;
			int maxPriority = int.MinValue;
			foreach (ILayoutSource e in rect.GetComponents<ILayoutSource>())
			{
				if (e is Behaviour b && !b.isActiveAndEnabled) continue;
				int priority = e.layoutPriority;
				if (priority < maxPriority) continue;
				float prop = property(e);
				if (prop < 0f) continue;
				if (priority > maxPriority)
				{
					value = prop;
					maxPriority = priority;
				}
				else if (prop > value) value = prop;
			}
			return value;
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class LayoutElement : UIBehaviour, ILayoutSource
	{
		[SerializeField] float m_MinHeight = -1f;
		[SerializeField] float m_PreferredHeight = -1f;

		protected LayoutElement() { }

		public virtual float minHeight
		{
			get { return m_MinHeight; }
			set { m_MinHeight = value; }
		}

		public virtual float preferredHeight
		{
			get { return m_PreferredHeight; }
			set { m_PreferredHeight = value; }
		}

		float ILayoutSource.minWidth { get { return -1f; } }
		float ILayoutSource.preferredWidth { get { return -1f; } }
		float ILayoutSource.flexibleWidth { get { return -1f; } }
		float ILayoutSource.minHeight { get { return m_MinHeight; } }
		float ILayoutSource.preferredHeight { get { return m_PreferredHeight; } }
		float ILayoutSource.flexibleHeight { get { return -1f; } }
		int ILayoutSource.layoutPriority { get { return 1; } }
	}
}
