/*
 * Login screen for account-and-password login on the account platform. ClickLogin, also reached by
 * Enter, checks both fields, disables the login button and shows the waiting screen. It then
 * stores the login type, request body and account on User.instance and hands the body to
 * PlayerPlatform, whose answer arrives in CallLoginResult. That method restores the button first,
 * then either shows an error box or stores the open id and login code, saves the account to
 * PlayerPrefs and asks the current LoginStage to log into the game server. showUI refills the
 * fields from PlayerPrefs and binds Enter, and hideUI unbinds it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;

/// <summary>
/// The login screen: the account and password fields and the login, register and forgot-password
/// buttons, with the maintenance page (MainTainUI) and the important-notice page. The account logs
/// in at the account platform (PlayerPlatform), which answers CallLoginResult; its login code then
/// takes the login stage on to the game server.
/// </summary>
public class LoginUI : UIBase
{
    /// <summary>
    /// Only one of the two backgrounds is meant to show; MultiCountry_UIConfig.Login_UseActivityBG
    /// chooses between them in init.
    /// </summary>
    private GameObject m_ActivityBG;
    private GameObject m_NormalBG;

    private InputField m_Account_Input;
    private InputField m_Password_Input;
    private GameObject m_LoginBtn;
    private GameObject m_RegisterBtn;
    private GameObject m_ForgetBtn;

    private MainTainUI m_MainTainUI;

    private GameObject m_ImportantPage;
    private Text m_Important_Title;
    private Text m_Important_Content;
    private GameObject m_Important_OKBtn;
    private GameObject m_Important_CloseBtn;
    /// <summary>
    /// Empty means the notice's OK button only closes the page.
    /// </summary>
    private string m_Important_GoURL = string.Empty;

    // The keys under which RegisterUI keeps the last registered account.
    private const string sAccKey = "AccountKey";
    private const string sPassKey = "PasswordKey";
    private const string sLastLoginType = "LastLoginType";

    public LoginUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        // Transform.Find returns null for a path missing from the prefab, so the .gameObject and
        // GetComponent calls below need these paths to match the prefab's hierarchy.
        var t = UIGameObject.transform;
        m_ActivityBG = t.Find("BG/ActivityBG").gameObject;
        m_NormalBG = t.Find("BG/NormalBG").gameObject;

        m_Account_Input = t.Find("LoginPage/Account_Input").GetComponent<InputField>();
        m_Password_Input = t.Find("LoginPage/Password_Input").GetComponent<InputField>();
        m_LoginBtn = t.Find("LoginPage/LoginBtn").gameObject;
        m_RegisterBtn = t.Find("LoginPage/RegisterBtn").gameObject;
        m_ForgetBtn = t.Find("LoginPage/ForgetBtn").gameObject;

        m_MainTainUI = t.Find("MainTainPage").GetComponent<MainTainUI>();

        m_ImportantPage = t.Find("ImportantPage").gameObject;
        m_Important_Title = t.Find("ImportantPage/Title").GetComponent<Text>();
        m_Important_Content = t.Find("ImportantPage/Content").GetComponent<Text>();
        m_Important_OKBtn = t.Find("ImportantPage/OKBtn").gameObject;
        m_Important_CloseBtn = t.Find("ImportantPage/CloseBtn").gameObject;

        // The two placeholder ids are reused by ClickLogin for its empty-field messages, so
        // changing one changes both texts.
        t.Find("LoginPage/Account_Input/Placeholder").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1102013); //請輸入帳號
        t.Find("LoginPage/Password_Input/Placeholder").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(21923); //請輸入密碼
        t.Find("LoginPage/LoginBtn/Text").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103001); //登入
        t.Find("LoginPage/RegisterBtn/Text").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103002); //註冊
        t.Find("LoginPage/ForgetBtn/Text").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1103003); //忘記密碼
        t.Find("ImportantPage/OKBtn/Text").GetComponent<Text>().text = StringTable_AMFConfig.instance.GetString(1001009); //確定

        EventTriggerListener.Get(m_LoginBtn).onClick += ClickLogin;
        ButtonEffectSoundListener.SetButtonSound(m_LoginBtn, EffectSound.UI_Confirm, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_RegisterBtn).onClick += ClickRegister;
        ButtonEffectSoundListener.SetButtonSound(m_RegisterBtn, EffectSound.UI_Confirm, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_ForgetBtn).onClick += ClickForget;
        ButtonEffectSoundListener.SetButtonSound(m_ForgetBtn, EffectSound.UI_Confirm, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_Important_OKBtn).onClick += ClickImportantOK;
        ButtonEffectSoundListener.SetButtonSound(m_Important_OKBtn, EffectSound.UI_Confirm);
        EventTriggerListener.Get(m_Important_CloseBtn).onClick += ClickImportantClose;
        ButtonEffectSoundListener.SetButtonSound(m_Important_CloseBtn, EffectSound.UI_Close);

        MultiCountry_UIConfig.Login_UseActivityBG(m_ActivityBG, m_NormalBG);

        // Both pages start hidden. The notice page is opened only by ShowImportantMessagePage, and
        // the maintenance page is handed to other code through getMainTainUIScript.
        m_MainTainUI.gameObject.SetActive(false);
        m_ImportantPage.SetActive(false);
    }

    /// <summary>
    /// Fills the fields with the account last logged in or registered on this device.
    /// </summary>
    public override void showUI()
    {
        base.showUI();
        // Each field gets an empty string when nothing has been saved; CallLoginResult saves both
        // keys after an account login succeeds.
        m_Account_Input.text = PlayerPrefs.GetString(sAccKey, string.Empty);
        m_Password_Input.text = PlayerPrefs.GetString(sPassKey, string.Empty);
        // Re-enabled here because ClickLogin leaves the button disabled until CallLoginResult
        // runs.
        SetLoginBtnEnable(true);

        // Both settings are undone in hideUI, so Enter reaches this screen only while it is shown.
        HotKeyManager.TextInput = true;
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = Enter;
    }

    public override void hideUI()
    {
        base.hideUI();
        HotKeyManager.TextInput = false;
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    public MainTainUI getMainTainUIScript()
    {
        return m_MainTainUI;
    }

    /// <summary>
    /// Shows the important notice from the notice file; its OK button opens goURL when there is one.
    /// </summary>
    public void ShowImportantMessagePage(bool openSwitch, string title, string content, string goURL)
    {
        m_Important_Title.text = title;
        m_Important_Content.text = content;
        m_Important_GoURL = goURL;
        // With openSwitch false, the texts and URL are still stored but the page is hidden.
        m_ImportantPage.SetActive(openSwitch);
    }

    #region 給PlayerPlatform呼叫的方法
    /// <summary>
    /// The account platform's answer to a login: on success its open id and login code, else its
    /// error. The login stage then takes the login code to the game server.
    /// </summary>
    public void CallLoginResult(string response)
    {
        // Done before any check, so every return path below leaves the screen usable again.
        UIManager.instance.SetWaitingUIshow(false);
        SetLoginBtnEnable(true);

        if (string.IsNullOrEmpty(response))
        {
            ShowMessage(StringTable_AMFConfig.instance.GetString(1103004)); //登入失敗，請稍後再試
            return;
        }

        JObject json = null;
        try
        {
            // A response that is not valid JSON gets the same generic failure message and is
            // logged.
            json = JObject.Parse(response);
        }
        catch (Exception e)
        {
            ShowMessage(StringTable_AMFConfig.instance.GetString(1103004));
            Debuger.LogError("CallLoginResult Exception : " + e.ToString());
            return;
        }

        string errorCode = json.Value<string>("errcode");
        string errMsg = json.Value<string>("errmsg");
        // A non-empty errmsg means failure whatever errcode holds. Platform_ErrorMsgGet maps
        // errcode to a localized message; when it returns an empty string, the platform's own
        // errmsg is shown instead.
        if (!string.IsNullOrEmpty(errMsg))
        {
            //語系中增加錯誤訊息
            string replaceMsg = MultiCountry_DataConfig.Platform_ErrorMsgGet(errorCode);
            if (replaceMsg != string.Empty)
            {
                errMsg = replaceMsg;
            }

            ShowMessage(errMsg);
            return;
        }

        string openID = json.Value<string>("open_id");
        string loginCode = json.Value<string>("login_code");
        // Success needs both values; if either is missing, the login is treated as failed.
        if (string.IsNullOrEmpty(openID) || string.IsNullOrEmpty(loginCode))
        {
            ShowMessage(StringTable_AMFConfig.instance.GetString(1103004));
            return;
        }

        // These three are read into locals before the disconnect below and written back after it,
        // so the values ClickLogin set are kept whatever the disconnect does to User.
        LoginType loginType = User.instance.NowLoginType;
        Dictionary<string, string> loginData = User.instance.LoginDataDic;
        string account = User.instance.userAccount;

        // A login made outside the login stage (registering from the lobby) starts a new session.
        if (!(StageManager.instance.getNowStage() is LoginStage))
        {
            MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", GetType().Name, "CallLoginResult"));
        }

        User.instance.OpenID = openID;
        User.instance.IsPlayerPlantform = true;
        User.instance.NowLoginType = loginType;
        User.instance.LoginDataDic = loginData;
        User.instance.userAccount = account;
        LoginConfig.logincode = loginCode;

        // Only account logins save the account and password pair. The "account" and "password"
        // keys are present because ClickLogin built LoginDataDic with them. Every login of any
        // type saves sLastLoginType as the enum name, for example "acc".
        if (loginType == LoginType.acc)
        {
            PlayerPrefs.SetString(sAccKey, loginData["account"]);
            PlayerPrefs.SetString(sPassKey, loginData["password"]);
        }
        PlayerPrefs.SetString(sLastLoginType, loginType.ToString());

        (StageManager.instance.getNowStage() as LoginStage).LoginServer();
    }
    #endregion

    private void Enter()
    {
        // Enter is ignored while a message box or the register window is active, so pressing it
        // there does not start a login behind them.
        if (UIManager.instance.IsUIExistAndActive<MessageBoxUI>() || UIManager.instance.IsUIExistAndActive<RegisterUI>())
        {
            return;
        }

        ClickLogin(m_LoginBtn);
    }

    private void ClickLogin(GameObject obj)
    {
        string account = m_Account_Input.text;
        string password = m_Password_Input.text;

        // The empty checks run before anything is disabled, so a rejected click leaves the button
        // usable.
        if (string.IsNullOrEmpty(account))
        {
            ShowMessage(StringTable_AMFConfig.instance.GetString(1102013)); //請輸入帳號
            return;
        }

        if (string.IsNullOrEmpty(password))
        {
            ShowMessage(StringTable_AMFConfig.instance.GetString(21923)); //請輸入密碼
            return;
        }

        // The button stays disabled, under the waiting screen, until CallLoginResult re-enables
        // it, which blocks a second request while one is pending.
        SetLoginBtnEnable(false);
        UIManager.instance.SetWaitingUIshow(true, 0, true);

        // The same dictionary is sent to the platform and kept as LoginDataDic, which
        // CallLoginResult reads back to save the account and password.
        Dictionary<string, string> body = new Dictionary<string, string>();
        body.Add("login_type", LoginType.acc.ToString());
        body.Add("account", account);
        body.Add("password", password);

        User.instance.NowLoginType = LoginType.acc;
        User.instance.LoginDataDic = body;
        User.instance.userAccount = account;
        Debuger.Log("Call Login Api : " + account);
        PlayerPlatform.Instance.PlayerLoginSwitch(body);
    }

    private void ClickRegister(GameObject obj)
    {
        UIManager.instance.ShowUI<RegisterUI>();
    }

    private void ClickForget(GameObject obj)
    {
        UIManager.instance.ShowUI<ForgetPasswordUI>();
    }

    private void ClickImportantOK(GameObject obj)
    {
        if (!string.IsNullOrEmpty(m_Important_GoURL))
        {
            Application.OpenURL(m_Important_GoURL);
        }
        m_ImportantPage.SetActive(false);
    }

    private void ClickImportantClose(GameObject obj)
    {
        m_ImportantPage.SetActive(false);
    }

    private void SetLoginBtnEnable(bool enable)
    {
        // ClickLogin is attached to the EventTriggerListener rather than to the Button's onClick,
        // so the listener is turned off as well as the Button.
        m_LoginBtn.GetComponent<Button>().interactable = enable;
        m_LoginBtn.GetComponent<EventTriggerListener>().enabled = enable;
    }

    private void ShowMessage(string msg)
    {
        MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
        msgBoxUI.ShowSystemWindow(msg, MessageBoxType.BOX_OK);
    }
}
