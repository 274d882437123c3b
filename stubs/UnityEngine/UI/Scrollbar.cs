// Stand-in for the Unity engine: Scrollbar. value (0 to 1) keeps its state; a change by code or by
// dragging invokes onValueChanged. The handle (handleRect) sits in its parent's rect at the value,
// size (the part of the content that is seen) of that rect long, as the engine places it; a drag
// moves the handle with the pointer and sets the value from where the handle is.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler
	{
		internal enum Direction
		{
			LeftToRight,
			RightToLeft,
			BottomToTop,
			TopToBottom,
		}

		[Serializable]
		public class ScrollEvent : UnityEvent<float> { }

		[SerializeField] RectTransform m_HandleRect;
		[SerializeField] Direction m_Direction = Direction.LeftToRight;
		[SerializeField] float m_Value;
		[SerializeField] float m_Size = 0.2f;
		[SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();
		[NonSerialized] float m_Offset;

		protected Scrollbar() { }

		public float value
		{
			get { return m_Value; }
			set { Set(value, true); }
		}

		public ScrollEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		// The part of the content that is seen, from 0 to 1: the handle's length in the bar.
		internal float size
		{
			get { return m_Size; }
			set
			{
				m_Size = Mathf.Clamp01(value);
				UpdateVisuals();
			}
		}

		int axis { get { return m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1; } }

		bool reverse { get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; } }

		RectTransform container { get { return m_HandleRect == null ? null : m_HandleRect.parent as RectTransform; } }

		internal void SetDirection(Direction direction)
		{
			m_Direction = direction;
			UpdateVisuals();
		}

		internal void Set(float input, bool sendCallback)
		{
			input = Mathf.Clamp01(input);
			if (m_Value == input) return;
			m_Value = input;
			UpdateVisuals();
			if (sendCallback) m_OnValueChanged.Invoke(m_Value);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			UpdateVisuals();
		}

		// Places the handle in its parent's rect for the value and size.
		void UpdateVisuals()
		{
			RectTransform bar = container;
			if (bar == null) return;
			float length = UIGeometry.Get(bar.sizeDelta, axis);
			float handle = length * m_Size;
			float start = (reverse ? 1f - m_Value : m_Value) * (length - handle);
			m_HandleRect.sizeDelta = UIGeometry.Set(m_HandleRect.sizeDelta, axis, handle);
			m_HandleRect.anchoredPosition = UIGeometry.Set(m_HandleRect.anchoredPosition, axis, -length / 2f + start + handle / 2f);
		}

		bool MayDrag(PointerEventData eventData)
		{
			return IsActive() && IsInteractable() && eventData != null && eventData.button == PointerEventData.InputButton.Left;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (!MayDrag(eventData) || container == null) return;
			// Where on the handle it was taken, so that the handle does not jump to the pointer.
			m_Offset = 0f;
			if (UIGeometry.ContainsScreenPoint(m_HandleRect, eventData.position))
				m_Offset = UIGeometry.Get(UIGeometry.ScreenToLocal(m_HandleRect, eventData.position), axis);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			RectTransform bar = container;
			if (!MayDrag(eventData) || bar == null) return;
			float length = UIGeometry.Get(bar.sizeDelta, axis);
			float remaining = length * (1f - m_Size);
			if (remaining <= 0f) return;
			float handleCentre = UIGeometry.Get(UIGeometry.ScreenToLocal(bar, eventData.position), axis) - m_Offset;
			float start = handleCentre + length / 2f - length * m_Size / 2f;
			float v = start / remaining;
			Set(reverse ? 1f - v : v, true);
		}
	}
}
