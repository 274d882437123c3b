// Stand-in for the Unity engine: the per-frame work of the engine's asynchronous parts (scene
// loads, asset requests, web requests, animation and particle playback). Each step runs once a
// frame on the player loop, from the frame after it was added, until it reports that it is done.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Operations
	{
		sealed class Step
		{
			internal int addedFrame;
			internal Func<bool> run;
		}

		static readonly List<Step> s_Steps = new List<Step>();
		static bool s_Hooked;

		// Runs step once a frame, from the next frame on, until it returns true.
		internal static void EachFrame(Func<bool> step)
		{
			if (!s_Hooked)
			{
				s_Hooked = true;
				PlayerLoop.AddUpdater(Run);
			}
			s_Steps.Add(new Step { addedFrame = Time.frameCount, run = step });
		}

		// An operation that completes on the next frame, after finish has done its work.
		internal static void CompleteNextFrame(AsyncOperation op, Action finish)
		{
			EachFrame(() =>
			{
				finish?.Invoke();
				op.progress = 1f;
				op.isDone = true;
				return true;
			});
		}

		static void Run()
		{
			foreach (Step step in s_Steps.ToArray())
			{
				if (step.addedFrame >= Time.frameCount) continue;
				bool done;
				try { done = step.run(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
				}
				if (done) s_Steps.Remove(step);
			}
		}
	}
}
