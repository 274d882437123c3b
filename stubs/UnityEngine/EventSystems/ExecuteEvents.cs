// Stand-in for the Unity engine: ExecuteEvents, which sends a UI event to the components of an
// object that take it (those that implement the handler interface and are active and enabled), or
// to the first object up the hierarchy that takes it. An exception in a handler is logged and the
// other handlers still run, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, e) => h.OnPointerEnter(e as PointerEventData);

		public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, e) => h.OnPointerExit(e as PointerEventData);

		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown(e as PointerEventData);

		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp(e as PointerEventData);

		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick(e as PointerEventData);

		public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, e) => h.OnBeginDrag(e as PointerEventData);

		public static EventFunction<IDragHandler> dragHandler { get; } = (h, e) => h.OnDrag(e as PointerEventData);

		public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, e) => h.OnEndDrag(e as PointerEventData);

		public static EventFunction<IScrollHandler> scrollHandler { get; } = (h, e) => h.OnScroll(e as PointerEventData);

		public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler { get; } = (h, e) => h.OnUpdateSelected(e);

		public static EventFunction<ISelectHandler> selectHandler { get; } = (h, e) => h.OnSelect(e);

		public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, e) => h.OnDeselect(e);

		// Sends the event to every component of target that takes it; true if one did.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = Handlers<T>(target);
			foreach (T handler in handlers)
			{
				try { functor(handler, eventData); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return handlers.Count > 0;
		}

		// Sends the event to the first object from root up its parents that takes it; returns that object.
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
				if (Execute(t.gameObject, eventData, functor)) return t.gameObject;
			return null;
		}

		// The first object from root up its parents that takes the event.
		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
				if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
			return null;
		}

		static List<T> Handlers<T>(GameObject go)
		{
			List<T> handlers = new List<T>();
			if (go == null || !go.activeInHierarchy) return handlers;
			foreach (Component c in go.m_Components)
			{
				if (!(c is T handler) || c.m_Destroyed) continue;
				if (c is Behaviour b && !b.isActiveAndEnabled) continue;
				handlers.Add(handler);
			}
			return handlers;
		}
	}
}
