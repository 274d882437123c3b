// Stand-in for the DOTween plug-in (DG.Tweening): the controls of a running tween: Play, Rewind
// (back to the start values, paused), and WaitForCompletion, the yield instruction that a
// coroutine waits on until the tween completes or is killed.
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			if (t == null || !t.m_Active || t.m_Sequence != null) return t;
			if (!t.m_Completed) t.m_Playing = true;
			return t;
		}

		// With includeDelay, the tween waits out its delay again when it is played.
		public static void Rewind(this Tween t, bool includeDelay = true)
		{
			if (t == null || !t.m_Active || t.m_Sequence != null) return;
			t.Rewind();
			if (!includeDelay) t.m_DelayElapsed = t.m_Delay;
			t.m_Playing = false;
		}

		public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new TweenWait(t); }

		sealed class TweenWait : CustomYieldInstruction
		{
			readonly Tween m_Tween;

			internal TweenWait(Tween t) { m_Tween = t; }

			public override bool keepWaiting { get { return m_Tween != null && m_Tween.m_Active && !m_Tween.m_Completed; } }
		}
	}
}
