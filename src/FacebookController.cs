/*
 * Wraps the Prime31 Facebook plugin for Android in a lazily created singleton that handles login,
 * logout, share dialogs and app-event logging. Init must run first: it configures the SDK,
 * subscribes the private handlers to FacebookManager events and logs the activation event. Login
 * is asynchronous: CallFBLogin stores a completion handler and starts the SDK login, and an opened
 * session triggers a profile request. The profile callback or a failure event then replaces
 * UserData and passes it to that handler. The share methods build a FacebookShareContent from
 * localized config, and the share result handlers clear LoginConfig.IsPostFBStatus.
 */
using System;
using System.Collections.Generic;
using Prime31;

public class FacebookController
{
    private static FacebookController m_instance = null;
    /// <summary>
    /// Holds the callback from the most recent CallFBLogin that passed one; the failure and profile
    /// callbacks invoke it and nothing clears it, so later session events also reach it.
    /// </summary>
    private Action<FacebookUserData> loginCompleteHandler;
    private const string appCurrency = "USD";
    /// <summary>
    /// Read once when the class is initialized and used as the title of both share dialogs.
    /// </summary>
    private static readonly string m_LinkName = MultiCountry_DataConfig.FacebookShare_LinkName();

    private FacebookController()
    {
        // Starts with a record built from null, the same empty state used after a failure, and
        // every later assignment is also a new record, so UserData is never null.
        UserData = new FacebookUserData(null);
    }

    public FacebookUserData UserData { get; private set; }

    /// <summary>
    /// 获取過萬舉唯一实例。
    /// </summary>
    public static FacebookController Instance
    {
        // Creates the instance on first access; the private constructor makes this the only way to
        // get one.
        get { return m_instance ?? (m_instance = new FacebookController()); }
    }

    /// <summary>
    /// 初始化系统。
    /// </summary>
    public void Init()
    {
        FacebookAndroid.init(true);
        FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.ONLY_WEB_VIEW);
        FacebookAndroid.setDefaultAudience(FacebookSessionDefaultAudience.EVERYONE);
        FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
        FacebookManager.loginFailedEvent += loginFailedEvent;
        FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
        FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;

        LogActivateApp();

        Debuger.Log("Succes to Initialize the Facebook SDK");
    }

    /// <summary>
    /// 清除登入状态。
    /// </summary>
    public void ClearUserData()
    {
        UserData = new FacebookUserData(null);
    }

    /// <summary>
    /// 触发登入流程。
    /// </summary>
    /// <param name="completionHandler">完成后回调。</param>
    public void CallFBLogin(Action<FacebookUserData> completionHandler)
    {
        Debuger.Log("FacebookController FB Login");
        // A null handler keeps the previously stored one instead of clearing it, so the earlier
        // callback still receives this login's result.
        if (completionHandler != null) loginCompleteHandler = completionHandler;
        FacebookAndroid.login();
    }

    /// <summary>
    /// 触发登出流程。
    /// </summary>
    public void CallFBLogout()
    {
        // Without a valid session there is nothing to close, so the SDK logout is skipped.
        if (!FacebookAndroid.isSessionValid()) return;
        Debuger.Log("FacebookController call FB Logout");
        FacebookAndroid.logout();
    }

    private void sessionOpenedEvent()
    {
        Debuger.Log("FacebookController sessionOpenedEvent.");
        GetFBUserID();
    }

    private void loginFailedEvent(P31Error error)
    {
        Debuger.LogError("FacebookController loginFailedEvent :  error = " + error);
        // Closes any partial session, then reports an empty user record so a caller waiting on
        // login is released.
        CallFBLogout();
        UserData = new FacebookUserData(null);
        if (loginCompleteHandler != null) loginCompleteHandler(UserData);
    }

    private void GetFBUserID()
    {
        UserData = UserData ?? new FacebookUserData(null);
        // The profile arrives asynchronously in GetFBUserIDCallBack, and UserData keeps its
        // previous value until then.
        Facebook.instance.getMe(GetFBUserIDCallBack);
    }

    private void GetFBUserIDCallBack(string errorMsg, FacebookMeResult result)
    {
        // On error the handler is called with an empty user record, so callers waiting on login
        // see the failure.
        if (!string.IsNullOrEmpty(errorMsg))
        {
            Debuger.LogError("Error Response:" + errorMsg);
            UserData = new FacebookUserData(null);
            if (loginCompleteHandler != null) loginCompleteHandler(UserData);
        }
        else if (result != null)
        {
            Debuger.Log("FacebookController GetFBUserIDCallBack result: " + result);
            // The profile result replaces UserData and is passed to the handler; if errorMsg is
            // empty and result is null, neither branch runs and no callback fires.
            UserData = new FacebookUserData(result);
            if (loginCompleteHandler != null) loginCompleteHandler(UserData);
        }
    }

    /// <summary>
    /// 開啟FB視窗讓會員Invite FB好有進行分享。
    /// </summary>
    public void CallFBShareCode()
    {
        Debuger.Log("FacebookController Post InviteCode to Facebook wall. ");
        string secretInfo = string.Empty;
        string imageURL = string.Empty;
        string customContent = string.Empty;

        secretInfo = MultiCountry_DataConfig.FacebookShare_Link();
        imageURL = MultiCountry_DataConfig.FacebookShare_Picture();
        string info = StringTable_AMFConfig.instance.GetString(1309001);
        // String-table entry 1309001 is a format string filled with the user's invite code as {0}
        // and the share link as {1}.
        customContent = string.Format(info, User.instance.userData.InviteCode, secretInfo);

        FacebookShareContent content = new FacebookShareContent();
        content.contentURL = secretInfo;
        content.title = m_LinkName;
        content.imageURL = imageURL;
        content.description = customContent;
        FacebookAndroid.showFacebookShareDialog(content);
    }

    public void CallFBShareTimeLine()
    {
        Debuger.Log("FacebookController Post TimeLine to Facebook wall. ");
        string secretInfo = string.Empty;
        string imageURL = string.Empty;
        string customContent = string.Empty;

        secretInfo = MultiCountry_DataConfig.FacebookShare_Link();
        imageURL = MultiCountry_DataConfig.FacebookShare_Picture();
        string info = StringTable_AMFConfig.instance.GetString(1309002);
        // Entry 1309002 takes only the share link, as {0}; otherwise the dialog is built the same
        // way as the invite share.
        customContent = string.Format(info, secretInfo);

        FacebookShareContent content = new FacebookShareContent();
        content.contentURL = secretInfo;
        content.title = m_LinkName;
        content.imageURL = imageURL;
        content.description = customContent;
        FacebookAndroid.showFacebookShareDialog(content);
    }

    private void shareDialogSucceededEvent(string postId)
    {
        // Both share outcomes clear this flag, so it is reset whether the post went through or
        // failed.
        LoginConfig.IsPostFBStatus = false;
        Debuger.Log("shareDialogSucceededEvent: " + postId);
    }

    private void shareDialogFailedEvent(P31Error error)
    {
        LoginConfig.IsPostFBStatus = false;
        Debuger.LogError("gameDialogFailedEvent: " + error);
    }

    /// Log Event
    /// <summary>
    /// 啟動時執行：
    /// - 當安裝及第一次日開啟應用程式時，上報 MOBILE_APP_INSTALL 事件
    /// - 當每次開啟應用程式時，上報 MOBILE_APP_update 事件。
    /// 參考：https://developers.facebook.com/docs/android/app-events#advanced
    /// </summary>
    public void LogActivateApp()
    {
        logAppEvent("fb_mobile_activate_app");
        Debuger.Log(string.Format("FacebookController send {0}.", "fb_mobile_activate_app"));
    }

    public void LogCompletedRegistrationEvent(string registrationMethod)
    {
        var parameters = new Dictionary<string, object>();
        parameters["fb_registration_method"] = registrationMethod;
        // No value to sum is passed, so logAppEvent uses the SDK overload without a numeric value.
        logAppEvent("fb_mobile_complete_registration", parameters: parameters);
        Debuger.Log(string.Format("FacebookController send {0}. value = {1}.", "fb_mobile_complete_registration", registrationMethod));
    }

    public void LogPurchaseEvent(string contentType, string contentId, double price)
    {
        var parameters = new Dictionary<string, object>();
        parameters["fb_content_type"] = contentType;
        parameters["fb_content_id"] = contentId;
        // Each purchase is reported as a single item in the fixed USD currency, with price as the
        // value to sum, e.g. LogPurchaseEvent("gem", "pack_1", 4.99) sends 4.99 USD for one item.
        parameters["fb_num_items"] = 1;
        parameters["fb_currency"] = appCurrency;
        logAppEvent("fb_mobile_purchase", price, parameters);
        Debuger.Log(string.Format("FacebookController send {0}. value = {1}.", "fb_mobile_purchase", price));
    }

    public void LogInitiatedCheckout(string contentType, string contentId, double totalPrice)
    {
        var parameters = new Dictionary<string, object>();
        parameters["fb_content_type"] = contentType;
        parameters["fb_content_id"] = contentId;
        parameters["fb_num_items"] = 1;
        parameters["fb_currency"] = appCurrency;
        logAppEvent("fb_mobile_initiated_checkout", totalPrice, parameters);
        Debuger.Log(string.Format("FacebookController send {0}. value = {1}.", "fb_mobile_initiated_checkout", totalPrice));
    }

    /// <summary>
    /// 上報事件（參考：https://developers.facebook.com/docs/android/app-events#advanced）
    /// </summary>
    /// <param name="eventName">事件名稱。</param>
    /// <param name="valueToSum">該事件相關的數值的總和，只適用於購買等事件。</param>
    /// <param name="parameters">事件參數。</param>
    private void logAppEvent(string eventName, double? valueToSum = null, Dictionary<string, object> parameters = null)
    {
        // A null valueToSum selects the overload without a value, so events such as activation
        // carry no number rather than a zero.
        if (!valueToSum.HasValue)
        {
            FacebookAndroid.logEvent(eventName, parameters);
        }
        else
        {
            FacebookAndroid.logEvent(eventName, valueToSum.Value, parameters);
        }
    }
}
