// Stand-in for the Unity engine: RectTransformUtility. A screen point is a world point here (as in
// GraphicRaycaster), so the camera that the engine projects through is not used.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			return UI.UIGeometry.ContainsScreenPoint(rect, screenPoint);
		}
	}
}
