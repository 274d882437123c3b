// Stand-in for the DOTween plug-in (DG.Tweening): the chained settings of a tween (SetEase,
// SetLoops, SetDelay, SetTarget, OnStart, OnComplete) and the building of a sequence (Append,
// Join, AppendInterval). Loops and delay are set before the tween starts and before it is put in
// a sequence, as in DOTween.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t == null || !t.m_Active) return t;
			t.m_Ease = ease;
			t.m_Overshoot = Tween.DefaultOvershoot;
			return t;
		}

		// The overshoot of the Back eases, or the amplitude of the Elastic ones.
		public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
		{
			if (t == null || !t.m_Active) return t;
			t.m_Ease = ease;
			t.m_Overshoot = overshoot;
			return t;
		}

		// -1 loops for ever; Restart by default.
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (t == null || !t.m_Active || t.m_StartedUp || t.m_Sequence != null) return t;
			t.m_Loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t == null || !t.m_Active || t.m_StartedUp || t.m_Sequence != null) return t;
			t.m_LoopType = loopType;
			return t.SetLoops(loops);
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t == null || !t.m_Active || t.m_StartedUp || t.m_Sequence != null || t is Sequence) return t;
			t.m_Delay = delay < 0f ? 0f : delay;
			return t;
		}

		// The object that DOTween.Kill and DOKill find the tween by.
		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			if (t == null || !t.m_Active) return t;
			t.m_Target = target;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t == null || !t.m_Active) return t;
			t.m_OnStart = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t == null || !t.m_Active) return t;
			t.m_OnComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			if (s == null || t == null || !s.CanAdd(t, "Append")) return s;
			s.Add(t, s.m_Duration);
			return s;
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			if (s == null || t == null || !s.CanAdd(t, "Join")) return s;
			s.Add(t, s.LastAppendStart);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			if (s == null || !s.CanAdd(null, "AppendInterval")) return s;
			s.AddInterval(interval);
			return s;
		}
	}
}
