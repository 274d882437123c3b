// Stand-in for the DOTween plug-in (DG.Tweening): Tween, the base of every tween and sequence,
// with the LoopType, the callback delegates and the time line that the player loop drives.
// A tween plays from its creation: after its delay it starts (OnStart), each frame it moves on by
// the frame's time, applies its eased value loop by loop (Restart, Yoyo or Incremental), reaches
// its end value after its duration, fires OnComplete, and is killed when auto-kill is on (the
// default). A tween whose target engine Object has been destroyed is killed.
using System;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}

	public abstract class Tween
	{
		internal const float DefaultOvershoot = 1.70158f;

		internal object m_Target;
		internal float m_Duration;
		internal float m_Delay;
		internal int m_Loops = 1;
		internal LoopType m_LoopType = LoopType.Restart;
		internal Ease m_Ease = Ease.OutQuad;
		internal float m_Overshoot = DefaultOvershoot;
		internal bool m_AutoKill = true;
		internal TweenCallback m_OnStart;
		internal TweenCallback m_OnComplete;

		internal bool m_Active = true;        // false once killed
		internal bool m_Playing = true;
		internal Sequence m_Sequence;         // the sequence that holds this tween, if any
		internal float m_DelayElapsed;
		internal float m_Position = -1f;      // time after the delay, over all loops; -1: not reached
		internal bool m_StartedUp;            // start values taken
		internal bool m_OnStartFired;
		internal bool m_Completed;

		internal Tween() { }

		// The time of every loop together; a tween that loops for ever counts one loop inside a sequence.
		internal float FullDuration
		{
			get { return m_Loops < 0 ? (m_Sequence != null ? m_Duration : float.PositiveInfinity) : m_Duration * m_Loops; }
		}

		// The number of loops; one that loops for ever counts one loop inside a sequence.
		internal int EffectiveLoops
		{
			get { return m_Loops >= 0 ? m_Loops : m_Sequence != null ? 1 : int.MaxValue; }
		}

		// The time this tween takes inside a sequence: its delay and its loops.
		internal float SpanInSequence { get { return m_Delay + FullDuration; } }

		internal bool TargetDestroyed
		{
			get
			{
				UnityEngine.Object o = m_Target as UnityEngine.Object;
				return !ReferenceEquals(o, null) && o == null;
			}
		}

		// Takes the start values, the first time the tween is reached.
		internal virtual void Startup() { }

		// Applies the state at time t inside the given loop (t in [0, duration]).
		internal abstract void Apply(int loop, float t, bool backwards);

		// Goes to a position after the delay (0 .. FullDuration), applying the value and firing the
		// callbacks that this crosses. Returns true when the tween is then complete.
		internal bool Goto(float position)
		{
			if (!m_Active) return m_Completed;
			if (position < 0f) position = 0f;
			float full = FullDuration;
			bool complete = !float.IsInfinity(full) && position >= full;
			if (complete) position = full;
			bool backwards = position < m_Position;
			if (!m_StartedUp)
			{
				m_StartedUp = true;
				Startup();
			}
			if (!m_OnStartFired)
			{
				m_OnStartFired = true;
				Fire(m_OnStart);
				if (!m_Active) return m_Completed;
			}

			int loop;
			float t;
			int loops = EffectiveLoops;
			if (complete)
			{
				loop = loops - 1;
				t = m_Duration;
			}
			else if (m_Duration <= 0f)
			{
				loop = 0;
				t = 0f;
			}
			else
			{
				loop = (int)Math.Floor(position / m_Duration);
				if (loop >= loops) loop = loops - 1;
				t = position - loop * m_Duration;
			}
			m_Position = position;
			Apply(loop, t, backwards);

			if (complete && !m_Completed)
			{
				m_Completed = true;
				Fire(m_OnComplete);
			}
			else if (!complete) m_Completed = false;
			return m_Completed;
		}

		// The loop's own time as the values see it: Yoyo plays every other loop backwards.
		internal float LoopFraction(int loop, float t)
		{
			float f = m_Duration <= 0f ? 1f : t / m_Duration;
			if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) f = 1f - f;
			return f;
		}

		// Back to the start: the delay again, the start values applied, the callbacks armed again.
		internal virtual void Rewind()
		{
			if (!m_Active) return;
			if (m_StartedUp && m_Position > 0f) Goto(0f);
			m_Position = m_StartedUp ? 0f : -1f;
			m_DelayElapsed = 0f;
			m_Completed = false;
			m_OnStartFired = false;
		}

		internal void Kill(bool complete)
		{
			if (!m_Active) return;
			if (complete && !float.IsInfinity(FullDuration)) Goto(FullDuration);
			m_Active = false;
			m_Playing = false;
			OnKilled();
			DOTween.Remove(this);
		}

		internal virtual void OnKilled() { }

		// One frame of a tween that no sequence holds.
		internal void Advance(float deltaTime)
		{
			if (!m_Active || !m_Playing) return;
			if (TargetDestroyed)
			{
				Kill(false);
				return;
			}
			if (m_DelayElapsed < m_Delay)
			{
				m_DelayElapsed += deltaTime;
				if (m_DelayElapsed < m_Delay) return;
				deltaTime = m_DelayElapsed - m_Delay;
				m_DelayElapsed = m_Delay;
			}
			float from = m_Position < 0f ? 0f : m_Position;
			if (Goto(from + deltaTime))
			{
				m_Playing = false;
				if (m_AutoKill) Kill(false);
			}
		}

		internal static void Fire(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { UnityEngine.Debug.LogException(e); }
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener() { }
	}
}
