// Stand-in for the LoopScrollRect plug-in (UnityEngine.UI): LoopScrollRect, a scroll list that
// shows totalCount cells (a negative count: endless) with only as many cell objects as its view
// holds. Each cell is an instance of the prefab that prefabName names (loaded with
// Resources.Load), made under content; when a cell takes an index it is sent InputData(m_args)
// (when m_args is set) and then ScrollCellIndex(index), the messages that the cell scripts
// implement. Cells that leave the view are kept, inactive, for reuse. How many cells the view
// holds comes from the sizes of its RectTransform and of the cell prefab's. The plain
// LoopScrollRect scrolls horizontally (horizontalNormalizedPosition 0: the first cells), the
// LoopVerticalScrollRect vertically; a change of the scroll position is reported by onValueChanged
// at LateUpdate, as the engine's scroll rects do.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LoopScrollRect : UIBehaviour
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		public string prefabName;
		public int totalCount;
		[NonSerialized] public object[] m_args;
		public RectTransform content;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();

		[NonSerialized] readonly List<GameObject> m_Cells = new List<GameObject>();
		[NonSerialized] readonly List<GameObject> m_Pool = new List<GameObject>();
		[NonSerialized] int m_FirstIndex;
		[NonSerialized] float m_Position;
		[NonSerialized] bool m_PositionChanged;

		// The axis the list scrolls along.
		internal virtual bool Vertical { get { return false; } }

		Transform Content { get { return content != null ? content : transform; } }

		public float horizontalNormalizedPosition
		{
			get { return Vertical ? 0f : m_Position; }
			set
			{
				if (!Vertical) ScrollTo(value);
			}
		}

		// Takes every cell away and forgets the count.
		public void ClearCells()
		{
			m_FirstIndex = 0;
			totalCount = 0;
			foreach (GameObject cell in m_Cells.ToArray()) Release(cell);
			m_Cells.Clear();
			SetPosition(0f);
		}

		// Sends every shown cell its index again (the data behind them has changed); cells past
		// the count are taken away.
		public void RefreshCells()
		{
			if (!isActiveAndEnabled) return;
			int index = m_FirstIndex;
			foreach (GameObject cell in m_Cells.ToArray())
			{
				if (totalCount >= 0 && index >= totalCount)
				{
					Release(cell);
					m_Cells.Remove(cell);
					continue;
				}
				SendIndex(cell, index);
				index++;
			}
		}

		// Shows the list again from the given index: the cells are made anew and sent their indexes.
		public void RefillCells(int offset = 0)
		{
			foreach (GameObject cell in m_Cells.ToArray()) Release(cell);
			m_Cells.Clear();
			m_FirstIndex = totalCount >= 0 ? Math.Max(0, Math.Min(offset, totalCount - 1)) : offset;
			Fill();
			SetPosition(FirstIndexPosition());
		}

		void LateUpdate()
		{
			Fill();
			if (!m_PositionChanged) return;
			m_PositionChanged = false;
			onValueChanged.Invoke(Vertical ? new Vector2(0f, m_Position) : new Vector2(m_Position, 0f));
		}

		// Adds cells at the end while the view has room and the count has more.
		void Fill()
		{
			if (string.IsNullOrEmpty(prefabName)) return;
			int capacity = Capacity();
			while (m_Cells.Count < capacity)
			{
				int index = m_FirstIndex + m_Cells.Count;
				if (totalCount >= 0 && index >= totalCount) break;
				GameObject cell = Acquire();
				if (cell == null) break;
				m_Cells.Add(cell);
				SendIndex(cell, index);
			}
		}

		void ScrollTo(float position)
		{
			position = Mathf.Clamp01(position);
			if (totalCount >= 0)
			{
				int last = Math.Max(0, totalCount - Capacity());
				int first = (int)Math.Round(position * last);
				if (first != m_FirstIndex)
				{
					m_FirstIndex = first;
					RefreshCells();
					Fill();
				}
			}
			SetPosition(position);
		}

		void SetPosition(float position)
		{
			if (position == m_Position) return;
			m_Position = position;
			m_PositionChanged = true;
		}

		float FirstIndexPosition()
		{
			int last = totalCount - Capacity();
			return totalCount < 0 || last <= 0 ? 0f : Mathf.Clamp01(m_FirstIndex / (float)last);
		}

		// How many cells the view holds: as many as cover its length, and one more for the part
		// that scrolls in.
		int Capacity()
		{
			RectTransform view = transform as RectTransform;
			GameObject prefab = Prefab();
			RectTransform cell = prefab == null ? null : prefab.transform as RectTransform;
			float viewLength = view == null ? 0f : Vertical ? view.rect.height : view.rect.width;
			float cellLength = cell == null ? 0f : Vertical ? cell.rect.height : cell.rect.width;
			if (cellLength <= 0f || viewLength <= 0f) return 1;
			return (int)Math.Ceiling(viewLength / cellLength) + 1;
		}

		GameObject Prefab() { return string.IsNullOrEmpty(prefabName) ? null : Resources.Load<GameObject>(prefabName); }

		GameObject Acquire()
		{
			GameObject cell;
			if (m_Pool.Count > 0)
			{
				cell = m_Pool[m_Pool.Count - 1];
				m_Pool.RemoveAt(m_Pool.Count - 1);
				if (cell == null) return Acquire();
			}
			else
			{
				GameObject prefab = Prefab();
				if (prefab == null) return null;
				cell = Instantiate(prefab, Content, false);
			}
			cell.transform.SetParent(Content, false);
			cell.transform.SetSiblingIndex(m_Cells.Count);
			cell.SetActive(true);
			return cell;
		}

		void Release(GameObject cell)
		{
			if (cell == null) return;
			cell.SetActive(false);
			cell.transform.SetAsLastSibling();
			m_Pool.Add(cell);
		}

		void SendIndex(GameObject cell, int index)
		{
			if (cell == null) return;
			if (m_args != null) cell.SendMessage("InputData", m_args, SendMessageOptions.DontRequireReceiver);
			if (cell != null) cell.SendMessage("ScrollCellIndex", index, SendMessageOptions.DontRequireReceiver);
		}
	}
}
