// Stand-in for the Unity engine: UnityEvent and its generic forms. An event holds the persistent
// calls that a prefab or scene serialized (a target object and a method name, called by name) and
// the runtime listeners that code adds. Invoke runs the persistent calls and then the listeners, in
// the order they were added, over a snapshot, so a listener may add or remove listeners while the
// event runs. An exception in a call goes out to the caller of Invoke, as in the engine. The
// runtime listeners are not serialized, so Instantiate copies the persistent calls but not the
// listeners, as in the engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	// A call set up in the editor: a method of the target, found by name, called with the object
	// argument set up with it, or with the event's arguments when it takes them, or with none.
	[Serializable]
	internal class PersistentCall
	{
		[SerializeField] internal Object m_Target;
		[SerializeField] internal string m_MethodName;
		[SerializeField] internal Object m_Argument;

		internal void Invoke(object[] args)
		{
			if (m_Target == null || string.IsNullOrEmpty(m_MethodName)) return;
			const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = m_Target.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
				{
					if (m.Name != m_MethodName) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (m_Argument != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(m_Argument))
					{
						m.Invoke(m_Target, new object[] { m_Argument });
						return;
					}
					if (ps.Length == args.Length)
					{
						m.Invoke(m_Target, args);
						return;
					}
					if (ps.Length == 0)
					{
						m.Invoke(m_Target, null);
						return;
					}
				}
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		[NonSerialized] List<Delegate> m_Listeners = new List<Delegate>();

		// The calls serialized with the event (set up in the editor), not the ones added by code.
		public int GetPersistentEventCount() { return m_PersistentCalls == null ? 0 : m_PersistentCalls.Count; }

		public void RemoveAllListeners() { Listeners.Clear(); }

		internal void AddPersistentCall(Object target, string methodName, Object argument)
		{
			m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_Argument = argument });
		}

		List<Delegate> Listeners { get { return m_Listeners ?? (m_Listeners = new List<Delegate>()); } }

		internal void AddCall(Delegate call)
		{
			if (call != null) Listeners.Add(call);
		}

		internal void RemoveCall(Delegate call)
		{
			List<Delegate> listeners = Listeners;
			for (int i = listeners.Count - 1; i >= 0; i--)
				if (Equals(listeners[i], call)) listeners.RemoveAt(i);
		}

		// Runs the persistent calls, then a snapshot of the listeners.
		internal void InvokeCalls(object[] args, Action<Delegate> callListener)
		{
			if (m_PersistentCalls != null)
				foreach (PersistentCall call in m_PersistentCalls.ToArray())
				{
					try { call.Invoke(args); }
					catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				}
			foreach (Delegate listener in Listeners.ToArray())
				callListener(listener);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }

		public void RemoveListener(UnityAction call) { RemoveCall(call); }

		public void Invoke() { InvokeCalls(new object[0], d => ((UnityAction)d)()); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }

		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

		public void Invoke(T0 arg0) { InvokeCalls(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0)); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }

		public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }

		public void Invoke(T0 arg0, T1 arg1) { InvokeCalls(new object[] { arg0, arg1 }, d => ((UnityAction<T0, T1>)d)(arg0, arg1)); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(call); }

		public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }

		public void Invoke(T0 arg0, T1 arg1, T2 arg2)
		{
			InvokeCalls(new object[] { arg0, arg1, arg2 }, d => ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2));
		}
	}
}
