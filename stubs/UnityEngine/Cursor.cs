// Stand-in for the Unity engine: Cursor, the mouse pointer's image. Nothing is drawn; the image
// that SetCursor sets is kept (null: the system's arrow).
namespace UnityEngine
{
	public static class Cursor
	{
		static Texture2D s_Texture;
		static Vector2 s_Hotspot;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			s_Texture = texture;
			s_Hotspot = hotspot;
		}
	}

	public enum CursorMode
	{
		Auto = 0,
		ForceSoftware = 1,
	}
}
