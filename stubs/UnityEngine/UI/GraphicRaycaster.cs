// Stand-in for the Unity engine: GraphicRaycaster, which finds the graphics of its canvas (the
// objects under it, but not those under another raycaster) under a screen point; Mask, which
// limits the raycast of the objects under it to its own rect; and CanvasScaler. Nothing is drawn:
// a graphic is hit when it is active, a raycast target, and the point is in its rect (a screen point
// is a world point, as for a Screen Space - Overlay canvas), every raycast filter on it and its
// parents (an Image's IsRaycastLocationValid, a Mask's rect) lets the point through, and no
// CanvasGroup on them has blocksRaycasts off. The topmost is the one drawn last: of the canvas with
// the highest sortingOrder (the root canvas, or a nested one that overrides sorting), the later in
// the scene's hierarchy order.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// A component that decides whether a raycast at a screen point goes through at its object.
	internal interface IRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 screenPoint);
	}

	public class GraphicRaycaster : UIBehaviour
	{
		static readonly List<GraphicRaycaster> s_Raycasters = new List<GraphicRaycaster>();

		protected GraphicRaycaster() { }

		internal static List<GraphicRaycaster> Active() { return s_Raycasters.FindAll(r => r != null && r.IsActive()); }

		protected override void OnEnable()
		{
			base.OnEnable();
			s_Raycasters.Add(this);
		}

		protected override void OnDisable()
		{
			s_Raycasters.Remove(this);
			base.OnDisable();
		}

		// The hits of this canvas, added to results with their draw order.
		internal void Raycast(PointerEventData eventData, List<RaycastResult> results)
		{
			Dictionary<GameObject, int> order = DrawOrder();
			foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
			{
				if (!graphic.IsActive() || !graphic.raycastTarget || Owner(graphic.transform) != this) continue;
				if (!UIGeometry.ContainsScreenPoint(graphic.rectTransform, eventData.position)) continue;
				if (!PassesFilters(graphic.transform, eventData.position)) continue;
				results.Add(new RaycastResult
				{
					gameObject = graphic.gameObject,
					m_SortingOrder = SortingOrder(graphic.transform),
					m_Depth = order.TryGetValue(graphic.gameObject, out int d) ? d : 0,
				});
			}
		}

		// The raycaster that the graphic at t belongs to: the nearest one at or above it.
		static GraphicRaycaster Owner(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				GraphicRaycaster r = t.gameObject.GetComponentNoPlaceholder(typeof(GraphicRaycaster)) as GraphicRaycaster;
				if (r != null) return r;
			}
			return null;
		}

		static bool PassesFilters(Transform t, Vector2 screenPoint)
		{
			for (; t != null; t = t.parent)
			{
				foreach (IRaycastFilter filter in t.GetComponents<IRaycastFilter>())
				{
					if (filter is Behaviour b && !b.isActiveAndEnabled) continue;
					if (!filter.IsRaycastLocationValid(screenPoint)) return false;
				}
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
					if (group.enabled && !group.blocksRaycasts) return false;
			}
			return true;
		}

		// The sorting order of the canvas that draws t: the nearest one that overrides sorting, or the root one.
		static int SortingOrder(Transform t)
		{
			Canvas root = null;
			for (; t != null; t = t.parent)
			{
				Canvas canvas = t.gameObject.GetComponentNoPlaceholder(typeof(Canvas)) as Canvas;
				if (canvas == null || !canvas.enabled) continue;
				if (canvas.overrideSorting) return canvas.sortingOrder;
				root = canvas;
			}
			return root == null ? 0 : root.sortingOrder;
		}

		// Every object of the scene in the order the canvas draws it.
		static Dictionary<GameObject, int> DrawOrder()
		{
			Dictionary<GameObject, int> order = new Dictionary<GameObject, int>();
			foreach (GameObject go in GameObject.AllInScene()) order[go] = order.Count;
			return order;
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Mask : UIBehaviour, IRaycastFilter
	{
		protected Mask() { }

		bool IRaycastFilter.IsRaycastLocationValid(Vector2 screenPoint)
		{
			return UIGeometry.ContainsScreenPoint(transform as RectTransform, screenPoint);
		}
	}

	// The canvas is not scaled: the reference resolution and the match that the code sets are kept.
	public class CanvasScaler : UIBehaviour
	{
		protected CanvasScaler() { }

		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);

		// 0 scales the canvas by the screen's width, 1 by its height.
		public float matchWidthOrHeight { get; set; }
	}
}
