// Stand-in for the Unity engine: finds and calls the message methods that scripts declare by name
// (Awake, Update, SendMessage targets, Invoke targets), as the engine does, whatever their access.
// An exception in a message is logged and the loop goes on, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		// The methods of this name, most derived first, that take no argument or one.
		static MethodInfo[] Find(Type type, string name)
		{
			if (s_Cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return s_Cache[(type, name)] = list.ToArray();
		}

		internal static bool Has(MonoBehaviour target, string name)
		{
			foreach (MethodInfo m in Find(target.GetType(), name))
				if (m.GetParameters().Length == 0) return true;
			return false;
		}

		// Calls a life-cycle message; one that returns IEnumerator (IEnumerator Start) runs as a coroutine.
		internal static void Call(MonoBehaviour target, string name)
		{
			object result = Invoke(target, name, null, false);
			if (result is IEnumerator routine && target.m_GameObject.activeInHierarchy)
				Coroutines.Start(target, routine, name);
		}

		// Invokes the method with no argument, or with the one given; returns what it returns.
		internal static object Invoke(MonoBehaviour target, string name, object value, bool withValue)
		{
			foreach (MethodInfo m in Find(target.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args;
				if (ps.Length == 0) args = null;
				else if (withValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) args = new[] { value };
				else continue;
				try { return m.Invoke(target, args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			}
			return null;
		}

		// SendMessage: to every script on the GameObject that has the method.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed || Find(mb.GetType(), name).Length == 0) continue;
				received = true;
				Invoke(mb, name, value, true);
			}
			return received;
		}
	}
}
