// Stand-in for the DOTween plug-in (DG.Tweening): Sequence, a tween that holds other tweens on
// one time line (Append puts a tween after the others, Join beside the last tween or interval
// added, AppendInterval adds empty time). The sequence plays its tweens as its own time passes:
// each nested tween takes its start value when the sequence first reaches it, and a sequence
// that loops with Restart sends every nested tween back to its start value before the next loop.
// A sequence cannot be changed once it has started.
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		struct Item
		{
			internal float start;
			internal Tween tween;
		}

		readonly List<Item> m_Items = new List<Item>();
		float m_LastAppendStart;
		int m_LastLoop = -1;

		internal Sequence()
		{
			m_Ease = Ease.Linear;
		}

		internal bool CanAdd(Tween t, string what)
		{
			string problem = null;
			if (!m_Active) problem = "the sequence has been killed";
			else if (m_StartedUp) problem = "the sequence has already started";
			else if (m_Sequence != null) problem = "the sequence is nested";
			else if (t != null && (!t.m_Active || t.m_Sequence != null || t == this)) problem = "the tween is killed or already nested";
			if (problem == null) return true;
			UnityEngine.Debug.LogWarning("DOTween: " + what + " ignored: " + problem + ".");
			return false;
		}

		internal void Add(Tween t, float start)
		{
			DOTween.Remove(t);
			t.m_Sequence = this;
			t.m_Playing = true;
			m_Items.Add(new Item { start = start, tween = t });
			m_LastAppendStart = start;
			float end = start + t.SpanInSequence;
			if (end > m_Duration) m_Duration = end;
		}

		internal void AddInterval(float interval)
		{
			m_LastAppendStart = m_Duration;
			if (interval > 0f) m_Duration += interval;
		}

		internal float LastAppendStart { get { return m_LastAppendStart; } }

		internal override void Apply(int loop, float t, bool backwards)
		{
			if (m_LastLoop >= 0 && loop != m_LastLoop && m_LoopType != LoopType.Yoyo)
			{
				// A new loop: the last one plays to its end, then every tween goes back to its start.
				if (loop > m_LastLoop) MoveChildren(m_Duration, false);
				RewindChildren();
			}
			m_LastLoop = loop;
			float f = EaseCurves.Evaluate(m_Ease, LoopFraction(loop, t), m_Overshoot);
			MoveChildren(f * m_Duration, backwards || (m_LoopType == LoopType.Yoyo && loop % 2 == 1));
		}

		void MoveChildren(float time, bool backwards)
		{
			int n = m_Items.Count;
			for (int k = 0; k < n && m_Active; k++)
			{
				Item item = m_Items[backwards ? n - 1 - k : k];
				Tween child = item.tween;
				float position = time - item.start - child.m_Delay;
				if (position < 0f)
				{
					if (child.m_Position > 0f) child.Goto(0f);
					continue;
				}
				float full = child.FullDuration;
				if (position > full) position = full;
				if (position != child.m_Position) child.Goto(position);
			}
		}

		void RewindChildren()
		{
			for (int k = m_Items.Count - 1; k >= 0; k--)
			{
				Tween child = m_Items[k].tween;
				if (child.m_Position > 0f) child.Goto(0f);
			}
		}

		internal override void Rewind()
		{
			base.Rewind();
			m_LastLoop = m_StartedUp ? 0 : -1;
		}

		internal override void OnKilled()
		{
			foreach (Item item in m_Items)
			{
				item.tween.m_Active = false;
				item.tween.m_Playing = false;
			}
		}
	}
}
