// Stand-in for the Prime31 Facebook plug-in (Prime31): FacebookManager, the events by which the
// plug-in reports back. The stand-in has no sign-in service, so the only reports are failures: each
// is raised on the next frame (as the plug-in raises its native answers on the player loop), with
// a P31Error saying that no sign-in service is present.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FacebookManager
	{
		internal const string NoService = "No Facebook sign-in service is present in this build.";

		static readonly Queue<Action> s_Pending = new Queue<Action>();
		static bool s_Registered;

		// Never raised: no session ever opens and no share ever succeeds.
#pragma warning disable CS0067
		public static event Action sessionOpenedEvent;

		public static event Action<P31Error> loginFailedEvent;

		public static event Action<P31Error> shareDialogFailedEvent;

		public static event Action<string> shareDialogSucceededEvent;
#pragma warning restore CS0067

		internal static P31Error NoServiceError() { return new P31Error("com.facebook.sdk", -1, NoService); }

		internal static void RaiseLoginFailed(P31Error error) { Post(() => loginFailedEvent?.Invoke(error)); }

		internal static void RaiseShareDialogFailed(P31Error error) { Post(() => shareDialogFailedEvent?.Invoke(error)); }

		// Runs an answer on the next frame of the player loop.
		internal static void Post(Action answer)
		{
			if (!s_Registered)
			{
				s_Registered = true;
				PlayerLoop.AddUpdater(RunPending);
			}
			s_Pending.Enqueue(answer);
		}

		static void RunPending()
		{
			int n = s_Pending.Count;
			for (int i = 0; i < n; i++)
			{
				Action answer = s_Pending.Dequeue();
				try { answer(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
