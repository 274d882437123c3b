// Stand-in for the Unity engine: the player loop. The host (or a test) calls Frame once a frame; it
// advances Time, calls Start before a script's first Update, FixedUpdate, Update, the registered
// per-frame updaters (the DOTween stand-in's tweens), coroutines, invokes, LateUpdate, the
// end-of-frame coroutines, and then carries out the destroys that fell due.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		const float FixedStep = 0.02f;
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Action> s_Updaters = new List<Action>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static float s_FixedTime;

		internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

		internal static void Unregister(MonoBehaviour mb) { s_Behaviours.Remove(mb); }

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		// A per-frame callback that runs after Update, as a plug-in's own update would.
		public static void AddUpdater(Action updater) { s_Updaters.Add(updater); }

		// Runs one frame that lasted deltaTime seconds of real time.
		public static void Frame(float deltaTime)
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
				mb.m_Started = true;
				Messages.Call(mb, "Start");
			}
			for (s_FixedTime += Time.deltaTime; s_FixedTime >= FixedStep; s_FixedTime -= FixedStep)
				CallAll("FixedUpdate");
			CallAll("Update");
			foreach (Action updater in s_Updaters.ToArray())
			{
				try { updater(); }
				catch (Exception e) { Debug.LogException(e); }
			}
			Coroutines.Resume(false);
			Invokes.Run();
			CallAll("LateUpdate");
			Coroutines.Resume(true);

			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				s_Destroys.Remove(d);
				Object.DestroyImmediate(d.Key);
			}
			Input.EndFrame();
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) Messages.Call(mb, message);
		}

		// What the host sends as the application changes: OnApplicationPause(bool),
		// OnApplicationFocus(bool), OnApplicationQuit.
		public static void SendApplicationMessage(string message, object value = null)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Messages.Invoke(mb, message, value, value != null);
		}

		// Loading another scene: every root object not kept by DontDestroyOnLoad goes.
		internal static void UnloadScene()
		{
			foreach (GameObject root in GameObject.Roots())
				if (!root.m_DontDestroyOnLoad) Object.DestroyImmediate(root);
		}
	}
}
