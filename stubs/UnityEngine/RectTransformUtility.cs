// Stand-in for the Unity engine: RectTransformUtility. No camera projects here: a screen point is
// taken as a world point and brought into the rect's own space by its position and scale.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector3 position = rect.position;
			Vector3 scale = rect.lossyScale;
			if (scale.x == 0f || scale.y == 0f) return false;
			return rect.rect.Contains(new Vector2((screenPoint.x - position.x) / scale.x, (screenPoint.y - position.y) / scale.y), false);
		}
	}
}
