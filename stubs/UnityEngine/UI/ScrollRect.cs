// Stand-in for the Unity engine: ScrollRect. Its content moves in its viewport (the viewport
// rect, or its own) as the engine moves it: a drag moves the content with the pointer, pulled back
// like a rubber band past the edges; after the drag the content goes on with its velocity, slowing
// down (inertia), and springs back inside the edges (elastic movement). The normalized positions
// (0 at the left or bottom, 1 at the right or top) are worked out from the content's and the
// viewport's rects, and setting one moves the content. Its scrollbars follow the content (value and
// size) once a frame, and moving a scrollbar moves the content; the vertical one runs bottom to top.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Only elastic movement with inertia is modelled: there is no movement type, no inertia switch
	/// and no scroll-wheel handling as in Unity's ScrollRect, where the elasticity and deceleration
	/// rate are settable fields with these same defaults.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		const float Elasticity = 0.1f;
		const float DecelerationRate = 0.135f;

		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] Scrollbar m_HorizontalScrollbar;
		[SerializeField] Scrollbar m_VerticalScrollbar;
		[NonSerialized] Vector2 m_Velocity;
		[NonSerialized] bool m_Dragging;
		[NonSerialized] Vector2 m_PointerStartLocalCursor;
		[NonSerialized] Vector2 m_ContentStartPosition;
		[NonSerialized] UIBounds m_ViewBounds;
		[NonSerialized] UIBounds m_ContentBounds;
		[NonSerialized] UIBounds m_PrevViewBounds;
		[NonSerialized] UIBounds m_PrevContentBounds;
		[NonSerialized] Vector2 m_PrevPosition;
		[NonSerialized] float m_LastRealtime = -1f;
		[NonSerialized] Scrollbar m_ListenedHorizontal;
		[NonSerialized] Scrollbar m_ListenedVertical;

		protected ScrollRect() { }

		public RectTransform content
		{
			get { return m_Content; }
			set { m_Content = value; }
		}

		public bool horizontal
		{
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public bool vertical
		{
			get { return m_Vertical; }
			set { m_Vertical = value; }
		}

		public RectTransform viewport
		{
			get { return m_Viewport; }
			set { m_Viewport = value; }
		}

		public Scrollbar horizontalScrollbar
		{
			get { return m_HorizontalScrollbar; }
			set
			{
				m_HorizontalScrollbar = value;
				ListenToScrollbars();
			}
		}

		public Scrollbar verticalScrollbar
		{
			get { return m_VerticalScrollbar; }
			set
			{
				m_VerticalScrollbar = value;
				ListenToScrollbars();
			}
		}

		RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

		public float horizontalNormalizedPosition
		{
			get { return GetNormalizedPosition(0); }
			set { SetNormalizedPosition(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get { return GetNormalizedPosition(1); }
			set { SetNormalizedPosition(value, 1); }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			ListenToScrollbars();
		}

		protected override void OnDisable()
		{
			StopListening();
			m_Dragging = false;
			m_Velocity = Vector2.zero;
			base.OnDisable();
		}

		// Stops the content's movement after a drag (its velocity).
		public void StopMovement() { m_Velocity = Vector2.zero; }

		void OnHorizontalScrollbar(float value) { SetNormalizedPosition(value, 0); }

		void OnVerticalScrollbar(float value) { SetNormalizedPosition(value, 1); }

		void ListenToScrollbars()
		{
			StopListening();
			if (!IsActive()) return;
			if (m_HorizontalScrollbar != null)
			{
				m_HorizontalScrollbar.onValueChanged.AddListener(OnHorizontalScrollbar);
				m_ListenedHorizontal = m_HorizontalScrollbar;
			}
			if (m_VerticalScrollbar != null)
			{
				m_VerticalScrollbar.SetDirection(Scrollbar.Direction.BottomToTop);
				m_VerticalScrollbar.onValueChanged.AddListener(OnVerticalScrollbar);
				m_ListenedVertical = m_VerticalScrollbar;
			}
		}

		void StopListening()
		{
			if (m_ListenedHorizontal != null) m_ListenedHorizontal.onValueChanged.RemoveListener(OnHorizontalScrollbar);
			if (m_ListenedVertical != null) m_ListenedVertical.onValueChanged.RemoveListener(OnVerticalScrollbar);
			m_ListenedHorizontal = null;
			m_ListenedVertical = null;
		}

		// The viewport's rect and the content's (at least the viewport's size) in viewport space.
		void UpdateBounds()
		{
			RectTransform view = viewRect;
			m_ViewBounds = UIGeometry.LocalRect(view);
			if (m_Content == null)
			{
				m_ContentBounds = default(UIBounds);
				return;
			}
			UIBounds b = UIGeometry.RectIn(m_Content, view);
			Vector2 size = b.size;
			Vector2 centre = b.center;
			Vector2 viewSize = m_ViewBounds.size;
			// A content smaller than the viewport is grown about its centre here; Unity grows it
			// toward its pivot, so that a content pivoted at its top keeps its top edge, and the
			// two agree only for a pivot of 0.5 on that axis.
			if (size.x < viewSize.x) size.x = viewSize.x;
			if (size.y < viewSize.y) size.y = viewSize.y;
			m_ContentBounds = new UIBounds(centre - size / 2f, centre + size / 2f);
		}

		float GetNormalizedPosition(int axis)
		{
			UpdateBounds();
			float contentSize = UIGeometry.Get(m_ContentBounds.size, axis);
			float viewSize = UIGeometry.Get(m_ViewBounds.size, axis);
			float viewMin = UIGeometry.Get(m_ViewBounds.min, axis);
			float contentMin = UIGeometry.Get(m_ContentBounds.min, axis);
			if (contentSize <= viewSize) return viewMin > contentMin ? 1f : 0f;
			return (viewMin - contentMin) / (contentSize - viewSize);
		}

		void SetNormalizedPosition(float value, int axis)
		{
			if (m_Content == null) return;
			UpdateBounds();
			float hidden = UIGeometry.Get(m_ContentBounds.size, axis) - UIGeometry.Get(m_ViewBounds.size, axis);
			float contentMin = UIGeometry.Get(m_ViewBounds.min, axis) - value * hidden;
			Vector3 local = m_Content.localPosition;
			float current = axis == 0 ? local.x : local.y;
			float target = current + contentMin - UIGeometry.Get(m_ContentBounds.min, axis);
			if (Math.Abs(current - target) <= 0.01f) return;
			if (axis == 0) local.x = target;
			else local.y = target;
			m_Content.localPosition = local;
			m_Velocity = UIGeometry.Set(m_Velocity, axis, 0f);
			UpdateBounds();
		}

		// How far the content, moved by delta, would be past the viewport's edges, as the move back.
		Vector2 CalculateOffset(Vector2 delta)
		{
			Vector2 offset = Vector2.zero;
			Vector2 min = m_ContentBounds.min + delta;
			Vector2 max = m_ContentBounds.max + delta;
			if (m_Horizontal)
			{
				if (min.x > m_ViewBounds.min.x) offset.x = m_ViewBounds.min.x - min.x;
				else if (max.x < m_ViewBounds.max.x) offset.x = m_ViewBounds.max.x - max.x;
			}
			if (m_Vertical)
			{
				if (max.y < m_ViewBounds.max.y) offset.y = m_ViewBounds.max.y - max.y;
				else if (min.y > m_ViewBounds.min.y) offset.y = m_ViewBounds.min.y - min.y;
			}
			return offset;
		}

		static float RubberDelta(float overStretching, float viewSize)
		{
			if (viewSize == 0f) return 0f;
			return (1f - 1f / (Math.Abs(overStretching) * 0.55f / viewSize + 1f)) * viewSize * Math.Sign(overStretching);
		}

		void SetContentAnchoredPosition(Vector2 position)
		{
			Vector2 current = m_Content.anchoredPosition;
			if (!m_Horizontal) position.x = current.x;
			if (!m_Vertical) position.y = current.y;
			if (position == current) return;
			m_Content.anchoredPosition = position;
			UpdateBounds();
		}

		bool MayDrag(PointerEventData eventData)
		{
			return eventData != null && eventData.button == PointerEventData.InputButton.Left && IsActive() && m_Content != null;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (!MayDrag(eventData)) return;
			UpdateBounds();
			m_PointerStartLocalCursor = UIGeometry.ScreenToLocal(viewRect, eventData.position);
			m_ContentStartPosition = m_Content.anchoredPosition;
			m_Dragging = true;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || !MayDrag(eventData)) return;
			UpdateBounds();
			Vector2 pointerDelta = UIGeometry.ScreenToLocal(viewRect, eventData.position) - m_PointerStartLocalCursor;
			Vector2 position = m_ContentStartPosition + pointerDelta;
			Vector2 offset = CalculateOffset(position - m_Content.anchoredPosition);
			position += offset;
			if (offset.x != 0f) position.x -= RubberDelta(offset.x, m_ViewBounds.size.x);
			if (offset.y != 0f) position.y -= RubberDelta(offset.y, m_ViewBounds.size.y);
			SetContentAnchoredPosition(position);
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			m_Dragging = false;
		}

		// Real time since the last LateUpdate: the scroll moves in unscaled time.
		float UnscaledDeltaTime()
		{
			float now = Time.realtimeSinceStartup;
			float dt = m_LastRealtime < 0f ? 0f : now - m_LastRealtime;
			m_LastRealtime = now;
			return dt;
		}

		protected virtual void LateUpdate()
		{
			float deltaTime = UnscaledDeltaTime();
			if (m_Content == null) return;
			UpdateBounds();
			Vector2 offset = CalculateOffset(Vector2.zero);
			if (!m_Dragging && deltaTime > 0f && (offset != Vector2.zero || m_Velocity != Vector2.zero))
			{
				Vector2 position = m_Content.anchoredPosition;
				for (int axis = 0; axis < 2; axis++)
				{
					float off = UIGeometry.Get(offset, axis);
					float speed = UIGeometry.Get(m_Velocity, axis);
					float p = UIGeometry.Get(position, axis);
					if (off != 0f)
					{
						p = UIMath.SmoothDamp(p, p + off, ref speed, Elasticity, deltaTime);
						if (Math.Abs(speed) < 1f) speed = 0f;
					}
					else
					{
						speed *= (float)Math.Pow(DecelerationRate, deltaTime);
						if (Math.Abs(speed) < 1f) speed = 0f;
						p += speed * deltaTime;
					}
					position = UIGeometry.Set(position, axis, p);
					m_Velocity = UIGeometry.Set(m_Velocity, axis, speed);
				}
				SetContentAnchoredPosition(position);
			}
			if (m_Dragging && deltaTime > 0f)
			{
				Vector2 newVelocity = (m_Content.anchoredPosition - m_PrevPosition) / deltaTime;
				m_Velocity = new Vector2(UIMath.Lerp(m_Velocity.x, newVelocity.x, deltaTime * 10f), UIMath.Lerp(m_Velocity.y, newVelocity.y, deltaTime * 10f));
			}
			// Unity also raises the scroll rect's onValueChanged event with the normalized
			// position at this point; this stub has no such event.
			if (m_ViewBounds != m_PrevViewBounds || m_ContentBounds != m_PrevContentBounds || m_Content.anchoredPosition != m_PrevPosition)
			{
				UpdateScrollbars(offset);
				m_PrevViewBounds = m_ViewBounds;
				m_PrevContentBounds = m_ContentBounds;
				m_PrevPosition = m_Content.anchoredPosition;
			}
		}

		void UpdateScrollbars(Vector2 offset)
		{
			if (m_HorizontalScrollbar != null)
			{
				float contentSize = m_ContentBounds.size.x;
				m_HorizontalScrollbar.size = contentSize > 0f ? Mathf.Clamp01((m_ViewBounds.size.x - Math.Abs(offset.x)) / contentSize) : 1f;
				m_HorizontalScrollbar.value = horizontalNormalizedPosition;
			}
			if (m_VerticalScrollbar != null)
			{
				float contentSize = m_ContentBounds.size.y;
				m_VerticalScrollbar.size = contentSize > 0f ? Mathf.Clamp01((m_ViewBounds.size.y - Math.Abs(offset.y)) / contentSize) : 1f;
				m_VerticalScrollbar.value = verticalNormalizedPosition;
			}
		}
	}
}
