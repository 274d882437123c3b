// Stand-in for the DOTween plug-in (DG.Tweening): DOTween, which makes the generic tweens and
// sequences and runs every tween that no sequence holds. On first use it registers one updater
// on the engine's player loop; each frame that updater moves every playing tween on by the
// frame's scaled time (Time.deltaTime). A tween whose callback, getter or setter throws is logged
// and killed, and the other tweens go on.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> s_Tweens = new List<Tween>();
		static bool s_Registered;

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(new TweenerCore<float>(getter, setter, endValue, duration, Lerps.Float));
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Add(new TweenerCore<int>(getter, setter, endValue, duration, Lerps.Int));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Add(new TweenerCore<Color>(getter, setter, endValue, duration, Lerps.Color));
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		// Kills every tween whose target (or id) is the given object; returns how many it killed.
		public static int Kill(object targetOrId, bool complete = false)
		{
			if (targetOrId == null) return 0;
			int killed = 0;
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (!t.m_Active || !Equals(t.m_Target, targetOrId)) continue;
				t.Kill(complete);
				killed++;
			}
			return killed;
		}

		internal static T Add<T>(T tween) where T : Tween
		{
			if (!s_Registered)
			{
				s_Registered = true;
				PlayerLoop.AddUpdater(Update);
			}
			s_Tweens.Add(tween);
			return tween;
		}

		internal static void Remove(Tween tween) { s_Tweens.Remove(tween); }

		static void Update()
		{
			float deltaTime = Time.deltaTime;
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (!t.m_Active || t.m_Sequence != null) continue;
				try { t.Advance(deltaTime); }
				catch (Exception e)
				{
					Debug.LogException(e);
					t.Kill(false);
				}
			}
		}
	}

	// The unclamped interpolations of the tweened value types.
	internal static class Lerps
	{
		internal static float Float(float a, float b, float t) { return a + (b - a) * t; }

		internal static int Int(int a, int b, float t) { return (int)Math.Round(a + (double)(b - a) * t); }

		internal static Color Color(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		internal static Vector2 Vector2(Vector2 a, Vector2 b, float t) { return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }

		internal static Vector3 Vector3(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		internal static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }
	}
}
