/*
 * Schedules Android local notifications at a time of day packed into each LocalNotificationType
 * value. That time is read as the server's time zone, taken from LoginConfig or a PlayerPrefs
 * copy, and is converted to the device's time, moving it forward by whole days until it is not in
 * the past. The Notification behaviour also cancels two fixed local notification ids when it wakes
 * and when the app resumes, and switches server push off when the app pauses or quits.
 * PushNotifyService wraps static calls on Android Java classes. Every method except startService
 * and getCurrnetActivity binds tw.push.IAIDLClient to the current Unity activity, makes one call,
 * and unbinds.
 */
using System;
using System.Text;

using System.Security.Cryptography;


using UnityEngine;

public class Notification : MonoBehaviour
{
    private const string CLEAN_NOTIFICATION_KEY = "CLEAN_NOTIFICATION_KEY";

    /// <summary>
    /// PlayerPrefs key under which the last known server offset is kept for use when LoginConfig
    /// has none.
    /// </summary>
    private const string sServerTimeZone = "sServerTimeZone";

    static private string LocalNotificationTitle = "Wonder Game";

    /// <summary>
    /// 86400 seconds, the repeat interval for daily notifications.
    /// </summary>
    const int ADayTotalSecond = 1 * 24 * 60 * 60;

    private bool tokenSent;

    /// <summary>
    /// Post Activate
    /// </summary>
    void Awake() {
        // Clears the fixed local notifications as soon as this behaviour starts.
        CleanNotification();
    }

    /// <summary>
    /// The type value packs an id and a time. For example, a value of 2083000 gives id 2 and time
    /// 08:30:00. The notification fires after the delay computed for that time and, when
    /// isRepeatDay is set, again once every day.
    /// </summary>
    static public void NotificationMessage(LocalNotificationType type, bool isRepeatDay)
    {
        int id = ((int)type) / 1000000;

        long delayTime = GetRepeatNotificationFirstDelayTime(type);
        string message = CommonFunc.GetStringValue(type);
        // fireTime is only written to the log; scheduling uses delayTime.
        DateTime fireTime = GetFirstDateTime(type);

        Debuger.Log("NotificationMessage() id:" + id + ", DateTime:" + fireTime.ToString() + ", message:" + message + ", delayTime:" + delayTime);

        if (isRepeatDay)
        {
            AndroidLocalNotification.SendRepeatingNotification(id, delayTime, ADayTotalSecond, LocalNotificationTitle, message, new Color32(0xea, 0x55, 0x13, 255), true, true, true, "");
        }
        else
        {
            AndroidLocalNotification.SendNotification(id, delayTime, LocalNotificationTitle, message, new Color32(0xea, 0x55, 0x13, 255), true, true, true, "", AndroidLocalNotification.NotificationExecuteMode.Inexact);
        }

    }

    void OnApplicationPause(bool paused) {
        // On pause, server push is switched off. On resume, the local notifications are cleared
        // and server push is switched back on.
        if (paused)
        {
            ApplicationQuitAndPause();
        }
        else {
            CleanNotification();
            NotifyCenter.ServerPushNotifySet(true);
        }

    }

    void OnApplicationQuit() {
        ApplicationQuitAndPause();
    }

    void ApplicationQuitAndPause()
    {
        NotifyCenter.ServerPushNotifySet(false);
    }

    /// <summary>
    /// Cancels ids 210 and 220; Awake and resume both call this.
    /// </summary>
    void CleanNotification() {
        AndroidLocalNotification.CancelNotification(210);
        AndroidLocalNotification.CancelNotification(220);
    }

    static public string GetDeviceToken()
    {        
        return string.Empty;
    }

    /// <summary>
    /// 取得當天發送Notification的秒數 
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    static private long GetRepeatNotificationFirstDelayTime(LocalNotificationType type)
    {
        // Only the low six digits are used, read as HHMMSS: hour = value / 10000, minute = the
        // middle two digits, second = the last two.
        int value = (int)type % 1000000;
        int hour = value / 10000;
        int minute = (value - hour * 10000) / 100;
        int second = value - hour * 10000 - minute * 100;

        DateTime utcTimeNow = DateTime.UtcNow;

        DateTime localTimeNow = DateTime.Now;
        TimeSpan ServerTimeZone = GetRemoteTimeZone();
        TimeSpan LocalTimeZone = TimeZone.CurrentTimeZone.GetUtcOffset(localTimeNow);

        // The date comes from UTC now. Subtracting the server offset turns the server wall time
        // into UTC, and adding the device offset turns that into device wall time.
        DateTime localTimeZone = new DateTime(utcTimeNow.Year, utcTimeNow.Month, utcTimeNow.Day, hour, minute, second, DateTimeKind.Unspecified).Subtract(ServerTimeZone);
        DateTime localTimeConvertZone = localTimeZone.Add(LocalTimeZone);

        //若設定的時間比當地時間還早，則將時間設定為明天
        if (localTimeConvertZone.CompareTo(localTimeNow) < 0)
        {
            // Rounding the day count up moves a past time to its next occurrence; a time exactly
            // now is left unchanged and gives a delay of 0.
            int days = Convert.ToInt32(Math.Ceiling(localTimeNow.Subtract(localTimeConvertZone).TotalDays));
            localTimeConvertZone = localTimeConvertZone.AddDays(days);
        }

        //回傳距離現在的時間
        long localNotificationDelayTime = Convert.ToInt64(localTimeConvertZone.Subtract(localTimeNow).TotalSeconds);

        return localNotificationDelayTime;
    }

    /// <summary>
    /// 取得預計發送時間
    /// </summary>
    static private DateTime GetFirstDateTime(LocalNotificationType type)
    {
        int value = (int)type % 1000000;
        int hour = value / 10000;
        int minute = (value - hour * 10000) / 100;
        int second = value - hour * 10000 - minute * 100;

        DateTime utcTimeNow = DateTime.UtcNow;

        DateTime localTimeNow = DateTime.Now;
        TimeSpan ServerTimeZone = GetRemoteTimeZone();    
        TimeSpan LocalTimeZone = TimeZone.CurrentTimeZone.GetUtcOffset(localTimeNow);

        DateTime localTimeZone = new DateTime(utcTimeNow.Year, utcTimeNow.Month, utcTimeNow.Day, hour, minute, second, DateTimeKind.Unspecified).Subtract(ServerTimeZone);
        DateTime localTimeConvertZone = localTimeZone.Add(LocalTimeZone);

        //若設定的時間比當地時間還早，則將時間設定為明天
        if (localTimeConvertZone.CompareTo(localTimeNow) < 0)
        {
            int days = Convert.ToInt32(Math.Ceiling(localTimeNow.Subtract(localTimeConvertZone).TotalDays));
            localTimeConvertZone = localTimeConvertZone.AddDays(days);
        }
        
        return localTimeConvertZone;
    }

    /// <summary>
    /// 取得遠端的(Server)的TimeZone
    /// </summary>
    /// <returns></returns>
    static private TimeSpan GetRemoteTimeZone()
    {        
        TimeSpan result = TimeSpan.Zero;

        // An offset of exactly zero counts as unset, so a server at UTC+0 falls back to the stored
        // or device offset.
        if (LoginConfig.serverTimeZone != TimeSpan.Zero)
        {
            result = LoginConfig.serverTimeZone;

            //本地紀錄
            PlayerPrefs.SetString(sServerTimeZone, result.ToString());
        }
        else
        {
            if (PlayerPrefs.HasKey(sServerTimeZone))
            {
                result = TimeSpan.Parse(PlayerPrefs.GetString(sServerTimeZone));
            }
            else
            {
            // With no server offset known, the device's own offset is used, so the conversion
            // leaves the time unchanged.
            result = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);//暫時設為當地時區
            }

        }
        
        return result;
    }

}
namespace Assets.Script
{
    class PushNotifyService
    {
        /// <summary>
        /// Java class names passed to AndroidJavaClass; they must match classes in the Android
        /// build for the calls to work.
        /// </summary>
        private static string receiverName = "tw.push.PhoneStartReceiver"; //接收PhoneStartReceiver的類別名稱
        private static string intentName = "tw.push.NotifyReceiveIntent";  //當收到推播訊息後， 呼叫的類別名稱
        private static string unityActivityName = "com.unity3d.player.UnityPlayer";
        private static string iAIDLClientName = "tw.push.IAIDLClient";//IAIDLClient

        public PushNotifyService()
	    {
	    }

        /// <summary>
        /// 啟動服務
        /// </summary>
        public static void startService()
        {
            // Unlike the other calls, this calls startTWService on the receiver class with the
            // current activity and never binds the IAIDLClient service.
            AndroidJavaObject activity = getCurrnetActivity();
           AndroidJavaClass startClass = new AndroidJavaClass(receiverName);  
            startClass.CallStatic("startTWService", activity);
        }
        /// <summary>
        /// 設定推播相關資訊
        /// </summary>
        /// <param name="playerid">玩家識別碼 , 將回傳作包封客戶端伺服端的資訊 , 這裡必須要是遊戲玩家唯一碼</param>
        /// <param name="url">發送回來的伺服器URL</param>
        /// <param name="isblock">當耍好友大戰重生時, 暫不接受推播</param>
        /// <param name="isCloseGroupAudio">當開啟後, 該群將接受鬧鐘提示</param>
        /// <param name="audioname">放置於assets目錄下的音效檔名稱</param>
        /// <returns></returns>
        public static bool setPushOption(string playerid, string url, bool isblock, bool isCloseGroupAudio, string audioname)
        {
            // Sends the player id, server URL, block flag, group-audio flag and asset sound name
            // in one setOption call, and returns its result.
            AndroidJavaObject activity = getCurrnetActivity();
            AndroidJavaClass iAIDLClientClass = new AndroidJavaClass(iAIDLClientName);  
            iAIDLClientClass.CallStatic("bindService", activity);
            bool result = iAIDLClientClass.CallStatic<bool>("setOption", playerid, url, isblock, isCloseGroupAudio, audioname);
            iAIDLClientClass.CallStatic("unbindService", activity);
         
            return result;
        }
        /// <summary>
        /// 是否推播服務啟動了
        /// </summary>
        /// <returns></returns>
        public static bool isServiceStart()
        {
            // Returns whatever isServiceStart reports while the service is bound.
            AndroidJavaObject activity = getCurrnetActivity();
            AndroidJavaClass iAIDLClientClass = new AndroidJavaClass(iAIDLClientName);
            iAIDLClientClass.CallStatic("bindService", activity);
            bool result = iAIDLClientClass.CallStatic<bool>("isServiceStart");
            iAIDLClientClass.CallStatic("unbindService", activity);
            return result;
        }


        /// <summary>
        /// 推播唯一碼的歸位, 如果過日了, 將初始化設為零
        /// </summary>
        public static void resetUniqueNumber()
        {
            // Makes one resetUniqueNumber call on the bound service.
            AndroidJavaObject activity = getCurrnetActivity();
            AndroidJavaClass iAIDLClientClass = new AndroidJavaClass(iAIDLClientName);
            iAIDLClientClass.CallStatic("bindService", activity);
            iAIDLClientClass.CallStatic("resetUniqueNumber");
            iAIDLClientClass.CallStatic("unbindService", activity);
        }
        /// <summary>
        /// 關閉整個服務 關閉整個鬧鐘
        /// </summary>
        public static void destoryService()
        {
            // Makes one destoryService call; the unbind still follows.
            AndroidJavaObject activity = getCurrnetActivity();
            AndroidJavaClass iAIDLClientClass = new AndroidJavaClass(iAIDLClientName);
            iAIDLClientClass.CallStatic("bindService", activity);
            iAIDLClientClass.CallStatic("destoryService");
            iAIDLClientClass.CallStatic("unbindService", activity);
        }
        /// <summary>
        /// 設定警笛聲音 設置全域警報旋律音效 把相關的音效檔名稱放置於assets目錄中 , 然後設置名稱
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool setAlertAudio(string name)
        {
            AndroidJavaObject activity = getCurrnetActivity();
            AndroidJavaClass iAIDLClientClass = new AndroidJavaClass(iAIDLClientName);
         
            iAIDLClientClass.CallStatic("bindService", activity);
            // The Java method called is named "setAlerAudio", and that name must match the Java
            // side exactly.
            bool result = iAIDLClientClass.CallStatic<bool>("setAlerAudio", name);
            iAIDLClientClass.CallStatic("unbindService", activity);
            return result;
        }


        /// <summary>
        /// Reads the static currentActivity field of UnityPlayer; each wrapper here passes this
        /// activity when it binds and unbinds.
        /// </summary>
        public static AndroidJavaObject getCurrnetActivity()
        {
            AndroidJavaClass player = new AndroidJavaClass(unityActivityName);
            return player.GetStatic<AndroidJavaObject>("currentActivity");
        }

        /// <summary>
        /// 設定群組的鬧鐘提示服務 刻意取消該群組的鬧鐘
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="isClose"></param>
        /// <returns></returns>
        public static bool saveGroupAudio(string groupid, bool isClose)
        {
            AndroidJavaObject activity = getCurrnetActivity();
            AndroidJavaClass iAIDLClientClass = new AndroidJavaClass(iAIDLClientName);
            iAIDLClientClass.CallStatic("bindService", activity);
            // Sends the group id and the close flag, and returns the bool the service gives back.
            bool result = iAIDLClientClass.CallStatic<bool>("saveGroupAudio", groupid, isClose);
            iAIDLClientClass.CallStatic("unbindService", activity);

            return result;
        }

        /// <summary>
        /// 取得群組資料
        /// </summary>
        /// <param name="refresh"></param>
        /// <returns></returns>
        public static string getGroupData(bool refresh)
        {
            AndroidJavaObject activity = getCurrnetActivity();
            AndroidJavaClass iAIDLClientClass = new AndroidJavaClass(iAIDLClientName); 
            iAIDLClientClass.CallStatic("bindService", activity);
            // A null result from the Java call becomes "{}" at the return.
            string result = iAIDLClientClass.CallStatic<string>("getGroupData", refresh);
            iAIDLClientClass.CallStatic("unbindService", activity); 
            // Without the push service (any device but Android) no group settings are kept.
            return result ?? "{}";
        }

        /// <summary>
        /// 刪除某一群組
        /// </summary>
        /// <param name="groupid"></param>
        /// <returns></returns>
        public static bool removeGroup(String groupid)
        {
            AndroidJavaObject activity = getCurrnetActivity();
            AndroidJavaClass iAIDLClientClass = new AndroidJavaClass(iAIDLClientName);
            iAIDLClientClass.CallStatic("bindService", activity);
            // Returns the bool the service gives for removing the group.
            bool result=  iAIDLClientClass.CallStatic<bool>("removeGroup", groupid);
            iAIDLClientClass.CallStatic("unbindService", activity); 
            return result;
        }

        
    }
}
