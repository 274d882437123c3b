// Stand-in for the AppsFlyer analytics plug-in: AppsFlyer, the static calls that the game makes.
// Nothing is sent and nothing is kept (the developer key and ids are not stored, nor written to
// the log); each call is written to the log so that a person can see what would have been
// tracked.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AppsFlyer : MonoBehaviour
{
	static void LogCall(string call)
	{
		Debug.Log("AppsFlyer (stand-in, nothing sent): " + call);
	}

	public static void setImeiData(string imeiData) { LogCall("setImeiData"); }

	public static void setAndroidIdData(string androidIdData) { LogCall("setAndroidIdData"); }

	public static void setIsDebug(bool shouldEnable) { LogCall("setIsDebug(" + shouldEnable + ")"); }

	public static void setAppsFlyerKey(string key) { LogCall("setAppsFlyerKey"); }

	public static void setAppID(string appleAppId) { LogCall("setAppID(" + appleAppId + ")"); }

	public static void setCurrencyCode(string currencyCode) { LogCall("setCurrencyCode(" + currencyCode + ")"); }

	public static void setCustomerUserID(string customerUserID) { LogCall("setCustomerUserID"); }

	public static void loadConversionData(string callbackObject) { LogCall("loadConversionData(" + callbackObject + ")"); }

	public static void createValidateInAppListener(string aObject, string callbackMethod, string callbackFailedMethod)
	{
		LogCall("createValidateInAppListener(" + aObject + ", " + callbackMethod + ", " + callbackFailedMethod + ")");
	}

	// The event's name and the names of its values; the values themselves are not logged.
	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		string keys = eventValues == null ? "" : string.Join(", ", eventValues.Keys.ToArray());
		LogCall("trackRichEvent(" + eventName + ", {" + keys + "})");
	}
}
