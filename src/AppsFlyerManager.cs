using System.Collections.Generic;
using Cell;
using UnityEngine;

public class AppsFlyerManager : MonoBehaviour
{
    private const string AppsFlyerKey = "YOUR_APPSFLYER_DEV_KEY";
    private static string appID
    {
        get {
            string str = string.Empty;
#if UNITY_ANDROID
            str = "com.Rennevan.Cash7US";
#elif UNITY_IOS
            str = "";
#endif
            return str;
        }
    }

    private const string appCurrency = "USD";

    // Use this for initialization
    public void Start()
    {
        AndroidJavaObject telephonyManager = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getSystemService", "phone");
        string IMEI = telephonyManager.Call<string>("getDeviceId");
        Debuger.Log("AppsFlyerManager get IMEI = " + IMEI);

        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivityObject = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivityObject.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass secureClass = new AndroidJavaClass("android.provider.Settings$Secure");
        string android_id = secureClass.CallStatic<string>("getString", contentResolver, "android_id");
        Debuger.Log("AppsFlyerManager get android_id = " + android_id);

        m_Mode = UtilityConfig.GetGameSetting().e_DepositMode;
        Debuger.Log("AppsFlyerManager get DepositMode = " + m_Mode);
        if (m_Mode != DepositMode.OfficalWeb)
            return;

        if (!string.IsNullOrEmpty(IMEI))
            AppsFlyer.setImeiData(IMEI);
        if (!string.IsNullOrEmpty(android_id))
            AppsFlyer.setAndroidIdData(android_id);
        AppsFlyer.setIsDebug(true);
        AppsFlyer.setAppsFlyerKey(AppsFlyerKey);
        AppsFlyer.setAppID(appID);
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks");
        AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");
        AppsFlyer.setCurrencyCode(appCurrency);
    }

    public static void Login(string accountID)
    {
        m_Mode = UtilityConfig.GetGameSetting().e_DepositMode;
        Debuger.Log("AppsFlyerManager get DepositMode = " + m_Mode);
        if (m_Mode != DepositMode.OfficalWeb)
            return;

        AppsFlyer.setCustomerUserID(accountID);
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_guid", accountID);

        string eventType;
        if (User.instance.trialAccount)
            eventType = "af_trail_login";
        else
            eventType = "af_account_login";
        Debuger.Log("AppsFlyerManager send " + eventType);
        AppsFlyer.trackRichEvent(eventType, eventValue);
    }

    public static void AccountRegister(string value)
    {
        m_Mode = UtilityConfig.GetGameSetting().e_DepositMode;
        Debuger.Log("AppsFlyerManager get DepositMode = " + m_Mode);
        if (m_Mode != DepositMode.OfficalWeb)
            return;

        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_open_id", value);
        Debuger.Log("AppsFlyerManager send af_account_register ");
        AppsFlyer.trackRichEvent("af_account_register", eventValue);
    }

    public static void TrailRegister(string value)
    {
        m_Mode = UtilityConfig.GetGameSetting().e_DepositMode;
        Debuger.Log("AppsFlyerManager get DepositMode = " + m_Mode);
        if (m_Mode != DepositMode.OfficalWeb)
            return;

        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_open_id", value);
        Debuger.Log("AppsFlyerManager send af_trail_register ");
        AppsFlyer.trackRichEvent("af_trail_register", eventValue);
    }

    public static void LogPurchaseEvent(string contentType, string contentId, double price)
    {
        if (m_Mode != DepositMode.OfficalWeb)
            return;

        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_content_type", contentType);
        eventValue.Add("af_content_id", contentId);
        eventValue.Add("af_currency", appCurrency);
        eventValue.Add("af_revenue", ((float)price).ToString());
        eventValue.Add("af_quantity", "1");

        AppsFlyer.trackRichEvent("af_purchase", eventValue);
        Debuger.Log("AppsFlyerManager send af_purchase, value = " + price);
    }

    public static void LogInitiatedCheckout(string contentType, string contentId, double totalPrice)
    {
        if (m_Mode != DepositMode.OfficalWeb)
            return;

        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("af_content_type", contentType);
        eventValue.Add("af_content_id", contentId);
        eventValue.Add("af_quantity", "1");
        eventValue.Add("af_currency", appCurrency);
        eventValue.Add("af_total_price", ((float)totalPrice).ToString());

        AppsFlyer.trackRichEvent("af_initiated_checkout", eventValue);
        Debuger.Log("AppsFlyerManager send af_initiated_checkout, value = " + totalPrice);
    }

    private static DepositMode m_Mode = DepositMode.OfficalWeb;
}
