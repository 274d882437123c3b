// Stand-in for the Unity engine: MonoBehaviour.Invoke and InvokeRepeating, called by name on the
// player loop when their scaled time comes; they go on while the script is disabled and end with it.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Invokes
	{
		sealed class Pending
		{
			internal MonoBehaviour target;
			internal string method;
			internal float due;
			internal float repeatRate;
		}

		static readonly List<Pending> s_Pending = new List<Pending>();

		internal static void Add(MonoBehaviour target, string method, float time, float repeatRate)
		{
			if (!Messages.Has(target, method))
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			s_Pending.Add(new Pending { target = target, method = method, due = Time.time + time, repeatRate = repeatRate });
		}

		internal static void Cancel(MonoBehaviour target, string method)
		{
			s_Pending.RemoveAll(p => p.target == (object)target && (method == null || p.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_Pending.Exists(p => p.target == (object)target && (method == null || p.method == method));
		}

		internal static void Run()
		{
			foreach (Pending p in s_Pending.ToArray())
			{
				if (!s_Pending.Contains(p) || Time.time < p.due) continue;
				if (p.target.m_Destroyed)
				{
					s_Pending.Remove(p);
					continue;
				}
				if (p.repeatRate > 0f) p.due += p.repeatRate;
				else s_Pending.Remove(p);
				Messages.Invoke(p.target, p.method, null, false);
			}
		}
	}
}
