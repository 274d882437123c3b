// Stand-in for the Unity engine: the data that goes with a UI event (BaseEventData, and
// PointerEventData with the pointer's screen position, its movement since the last event and the
// button), and RaycastResult, one object that a raycast found under the pointer.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		internal readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2,
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		// Screen position of the pointer, in pixels from the bottom left.
		public Vector2 position { get; set; }

		// Pointer movement since the last event.
		public Vector2 delta { get; set; }

		public InputButton button { get; set; } = InputButton.Left;
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }

		// Draw order: a canvas of a higher sorting order, and in a canvas a higher depth, is drawn
		// later, over the others.
		internal int m_SortingOrder;
		internal int m_Depth;
	}
}
