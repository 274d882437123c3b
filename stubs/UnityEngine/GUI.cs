// Stand-in for the Unity engine: GUI, the immediate-mode UI drawn in OnGUI. Nothing is drawn.
namespace UnityEngine
{
	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
		}
	}
}
