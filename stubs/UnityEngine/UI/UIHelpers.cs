// Stand-in for the Unity engine: the geometry and arithmetic that the UI components share. A
// RectTransform's rect is sizeDelta around its position (see RectTransform); a screen point is a
// world point, as for a Screen Space - Overlay canvas, whose root sits at the screen's centre with
// the screen's size.
using System;

namespace UnityEngine.UI
{
	// A rectangle by its corners, in some transform's local space.
	internal struct UIBounds
	{
		public Vector2 min;
		public Vector2 max;

		public UIBounds(Vector2 min, Vector2 max) { this.min = min; this.max = max; }

		public Vector2 size { get { return max - min; } }

		public Vector2 center { get { return (min + max) / 2f; } }

		public static bool operator ==(UIBounds a, UIBounds b) { return a.min == b.min && a.max == b.max; }

		public static bool operator !=(UIBounds a, UIBounds b) { return !(a == b); }

		public override bool Equals(object other) { return other is UIBounds b && this == b; }

		public override int GetHashCode() { return min.GetHashCode() ^ (max.GetHashCode() << 2); }
	}

	internal static class UIGeometry
	{
		internal static Vector3 LocalToWorld(Transform t, Vector3 local)
		{
			return t.position + t.rotation * Vector3.Scale(t.lossyScale, local);
		}

		internal static Vector3 WorldToLocal(Transform t, Vector3 world)
		{
			Vector3 s = t.lossyScale;
			Vector3 v = Quaternion.Inverse(t.rotation) * (world - t.position);
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		// A screen point in the local space of t (on the plane of t).
		internal static Vector2 ScreenToLocal(Transform t, Vector2 screenPoint)
		{
			return WorldToLocal(t, new Vector3(screenPoint.x, screenPoint.y, t.position.z));
		}

		internal static UIBounds LocalRect(RectTransform rt)
		{
			Rect r = rt.rect;
			return new UIBounds(new Vector2(r.x, r.y), new Vector2(r.x + r.width, r.y + r.height));
		}

		internal static bool ContainsScreenPoint(RectTransform rt, Vector2 screenPoint)
		{
			Vector2 p = ScreenToLocal(rt, screenPoint);
			UIBounds b = LocalRect(rt);
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}

		// The rect of child, as a box in the local space of space.
		internal static UIBounds RectIn(RectTransform child, Transform space)
		{
			UIBounds local = LocalRect(child);
			Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
			Vector2 max = new Vector2(float.MinValue, float.MinValue);
			foreach (Vector2 corner in new[] { local.min, new Vector2(local.min.x, local.max.y), local.max, new Vector2(local.max.x, local.min.y) })
			{
				Vector2 p = WorldToLocal(space, LocalToWorld(child, corner));
				min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
				max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
			}
			return new UIBounds(min, max);
		}

		internal static float Get(Vector2 v, int axis) { return axis == 0 ? v.x : v.y; }

		internal static Vector2 Set(Vector2 v, int axis, float value)
		{
			if (axis == 0) v.x = value;
			else v.y = value;
			return v;
		}
	}

	internal static class UIMath
	{
		internal static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		internal static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

		internal static float Lerp(float a, float b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

		// Moves current toward target like a critically damped spring that takes about smoothTime.
		internal static float SmoothDamp(float current, float target, ref float velocity, float smoothTime, float deltaTime)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (velocity + omega * change) * deltaTime;
			velocity = (velocity - omega * temp) * exp;
			float result = target + (change + temp) * exp;
			if ((target - current > 0f) == (result > target))
			{
				result = target;
				velocity = 0f;
			}
			return result;
		}
	}
}
