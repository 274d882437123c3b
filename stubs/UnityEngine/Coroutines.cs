// Stand-in for the Unity engine: the coroutine scheduler that MonoBehaviour.StartCoroutine feeds.
// A coroutine runs at once up to its first yield, then resumes on the player loop by what it
// yielded: null or a value next frame, WaitForSeconds after that much scaled time,
// WaitForEndOfFrame at the end of the frame, a Coroutine or AsyncOperation once done, and a nested
// IEnumerator (CustomYieldInstruction among them) by running it to its end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			co.m_Stack.Push(routine);
			s_Running.Add(co);
			Step(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in s_Running.ToArray())
				if (co.m_Owner == (object)owner && match(co)) Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			co.m_Stack.Clear();
			s_Running.Remove(co);
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		static void Step(Coroutine co)
		{
			co.m_Wait = null;
			while (!co.m_Done && co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Wait = yielded;
				co.m_ResumeFrame = Time.frameCount + 1;
				if (yielded is WaitForSeconds w) co.m_ResumeTime = Time.time + w.m_Seconds;
				return;
			}
			Finish(co);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object wait = co.m_Wait;
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (wait is Coroutine other) return other.m_Done;
			if (wait is AsyncOperation op) return op.isDone;
			if (Time.frameCount < co.m_ResumeFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= co.m_ResumeTime;
			return true;
		}

		// One pass of the player loop: resumes each coroutine whose wait is over.
		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in s_Running.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy)
				{
					Finish(co);
					continue;
				}
				if (Ready(co, endOfFrame)) Step(co);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal bool m_Done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public virtual void Reset() { }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }

		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;
	}
}
