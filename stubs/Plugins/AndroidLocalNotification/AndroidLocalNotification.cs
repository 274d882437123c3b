// Stand-in for the Android local notification plug-in: AndroidLocalNotification, which asks the
// device to show a notification later. There is no device here: nothing is scheduled or shown,
// each call is written to the log.
using UnityEngine;

public static class AndroidLocalNotification
{
	public enum NotificationExecuteMode
	{
		Inexact,
		Exact,
		ExactAndAllowWhileIdle
	}

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		Debug.Log("AndroidLocalNotification (stand-in, not shown): notification " + id + " after " + delay + ": " + title + " / " + message);
	}

	public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		Debug.Log("AndroidLocalNotification (stand-in, not shown): notification " + id + " after " + delay + ", every " + timeout + ": " + title + " / " + message);
	}

	public static void CancelNotification(int id)
	{
		Debug.Log("AndroidLocalNotification (stand-in): cancel notification " + id);
	}
}
