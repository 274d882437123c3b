// Stand-in for the Unity engine: Random, on System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();

		// [min, max) for integers.
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }

		// [min, max] for floats.
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }

		public static Color ColorHSV()
		{
			// h, s and v each come from NextDouble, so here they stay below 1, while Unity's
			// random float ranges include their maximum.
			float h = (float)s_Random.NextDouble(), s = (float)s_Random.NextDouble(), v = (float)s_Random.NextDouble();
			int i = (int)(h * 6f) % 6;
			float f = h * 6f - (int)(h * 6f), p = v * (1 - s), q = v * (1 - f * s), t = v * (1 - (1 - f) * s);
			switch (i)
			{
				case 0: return new Color(v, t, p);
				case 1: return new Color(q, v, p);
				case 2: return new Color(p, v, t);
				case 3: return new Color(p, q, v);
				case 4: return new Color(t, p, v);
				default: return new Color(v, p, q);
			}
		}
	}
}
