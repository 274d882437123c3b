// Stand-in for the Unity engine: RectTransform. Its anchors and pivot sit at the centre, so the
// anchored position is the local position and the rect is sizeDelta around the pivot.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		public Rect rect { get { return new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y); } }
	}
}
