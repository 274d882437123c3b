// Stand-in for the Unity engine: EventSystem. The first enabled one is current; it keeps the
// selected object (sending OnDeselect to the old one and OnSelect to the new), and RaycastAll finds
// the UI objects under a screen point through the enabled GraphicRaycasters, the topmost first.
// Nothing is drawn, so the hit test is made from the RectTransform geometry (see GraphicRaycaster).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

		[System.NonSerialized] GameObject m_CurrentSelected;
		[System.NonSerialized] bool m_SelectionGuard;

		public static EventSystem current
		{
			get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
			set
			{
				if (!s_EventSystems.Remove(value)) return;
				s_EventSystems.Insert(0, value);
			}
		}

		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

		// True while a selection change sends its events.
		internal bool alreadySelecting { get { return m_SelectionGuard; } }

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			try
			{
				if (selected == m_CurrentSelected) return;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			}
			finally { m_SelectionGuard = false; }
		}

		// Every UI object under eventData.position, the topmost first.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (GraphicRaycaster raycaster in GraphicRaycaster.Active())
				raycaster.Raycast(eventData, raycastResults);
			raycastResults.Sort((a, b) => a.m_SortingOrder != b.m_SortingOrder ? b.m_SortingOrder.CompareTo(a.m_SortingOrder) : b.m_Depth.CompareTo(a.m_Depth));
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			s_EventSystems.Add(this);
		}

		protected override void OnDisable()
		{
			s_EventSystems.Remove(this);
			base.OnDisable();
		}
	}
}
