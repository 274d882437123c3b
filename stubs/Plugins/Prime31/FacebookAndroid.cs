// Stand-in for the Prime31 Facebook plug-in (Prime31): FacebookAndroid, the calls into the native
// Facebook SDK, with the settings they take. There is no sign-in service: the session is never
// valid, login and the share dialog fail (FacebookManager's failure events, on the next frame),
// and app events are written to the log only, never sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public enum FacebookSessionLoginBehavior
	{
		SSO_WITH_FALLBACK,
		SSO_ONLY,
		ONLY_WEB_VIEW
	}

	public enum FacebookSessionDefaultAudience
	{
		NONE,
		ONLY_ME,
		FRIENDS,
		EVERYONE
	}

	public class FacebookShareContent
	{
		public string contentURL;
		public string title;
		public string imageURL;
		public string description;
	}

	public static class FacebookAndroid
	{
		static void LogCall(string call)
		{
			Debug.Log("FacebookAndroid (stand-in, no sign-in service): " + call);
		}

		public static void init(bool printDebugOutput) { LogCall("init"); }

		public static void setSessionLoginBehavior(FacebookSessionLoginBehavior loginBehavior)
		{
			LogCall("setSessionLoginBehavior(" + loginBehavior + ")");
		}

		public static void setDefaultAudience(FacebookSessionDefaultAudience defaultAudience)
		{
			LogCall("setDefaultAudience(" + defaultAudience + ")");
		}

		public static bool isSessionValid() { return false; }

		public static void login()
		{
			LogCall("login: fails");
			FacebookManager.RaiseLoginFailed(FacebookManager.NoServiceError());
		}

		public static void logout() { LogCall("logout"); }

		public static void showFacebookShareDialog(FacebookShareContent content)
		{
			LogCall("showFacebookShareDialog: fails");
			FacebookManager.RaiseShareDialogFailed(FacebookManager.NoServiceError());
		}

		public static void logEvent(string eventName, Dictionary<string, object> parameters = null)
		{
			LogCall("logEvent(" + eventName + Keys(parameters) + ")");
		}

		public static void logEvent(string eventName, double valueToSum, Dictionary<string, object> parameters = null)
		{
			LogCall("logEvent(" + eventName + ", " + valueToSum + Keys(parameters) + ")");
		}

		static string Keys(Dictionary<string, object> parameters)
		{
			return parameters == null ? "" : ", {" + string.Join(", ", parameters.Keys.ToArray()) + "}";
		}
	}
}
