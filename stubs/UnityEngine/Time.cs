// Stand-in for the Unity engine: Time, advanced by the player loop once a frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float realtimeSinceStartup { get; internal set; }

		public static float timeScale { get; set; } = 1f;

		public static int frameCount { get; internal set; }
	}
}
