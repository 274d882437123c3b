// Stand-in for the Unity engine: RectOffset, the padding of a layout group (left, right, top,
// bottom). It is a reference, so setting padding.top changes the group's padding.
using System;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		[SerializeField] int m_Left;
		[SerializeField] int m_Right;
		[SerializeField] int m_Top;
		[SerializeField] int m_Bottom;

		public int left { get { return m_Left; } set { m_Left = value; } }

		public int right { get { return m_Right; } set { m_Right = value; } }

		public int top { get { return m_Top; } set { m_Top = value; } }

		public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }

		internal int horizontal { get { return m_Left + m_Right; } }

		internal int vertical { get { return m_Top + m_Bottom; } }
	}
}
