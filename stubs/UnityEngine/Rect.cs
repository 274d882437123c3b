// Stand-in for the Unity engine: Rect.
namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

		// With allowInverse, a rect of negative width or height holds the points between its edges too.
		public bool Contains(Vector3 point, bool allowInverse)
		{
			float xMin = x, xMax = x + width, yMin = y, yMax = y + height;
			if (allowInverse)
			{
				if (xMax < xMin) { float t = xMin; xMin = xMax; xMax = t; }
				if (yMax < yMin) { float t = yMin; yMin = yMax; yMax = t; }
			}
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}
}
