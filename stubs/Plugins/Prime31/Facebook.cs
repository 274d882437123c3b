// Stand-in for the Prime31 Facebook plug-in (Prime31): Facebook, the Graph API client, and
// FacebookMeResult, the signed-in user's profile that getMe answers with. Nobody is ever signed in,
// so getMe answers (on the next frame, as the plug-in answers its web requests) with an error and
// no profile.
using System;

namespace Prime31
{
	public sealed class Facebook
	{
		static readonly Facebook s_Instance = new Facebook();

		Facebook() { }

		public static Facebook instance { get { return s_Instance; } }

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			if (completionHandler == null) return;
			FacebookManager.Post(() => completionHandler(FacebookManager.NoService, null));
		}
	}

	public class FacebookMeResult
	{
		public string id;
		public string name;

		public override string ToString() { return string.Format("[FacebookMeResult] id: {0}, name: {1}", id, name); }
	}
}
