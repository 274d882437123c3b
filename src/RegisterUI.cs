/*
 * Runs a registration window with three main pages: a page for choosing a method, a phone page
 * that sends an SMS code and then registers with it, and an email page that registers directly.
 * Two overlay pages show the password rules and the terms of use. openPageType switches pages and
 * installs the Enter and Esc hot-key handlers, and Update polls the active phone or email page
 * every frame to enable buttons, move Tab focus and refresh the countdown. Button handlers check
 * the input and pass request dictionaries to PlayerPlatform, whose JSON replies come back through
 * CallSendSMSResult and CallRegisterResult. A System.Timers.Timer counts m_TimeText down once a
 * second on a pool thread, and the frame update reads that shared counter to show it and to detect
 * expiry. A successful registration saves the credentials in PlayerPrefs, then either logs in by
 * open_id or disconnects the socket for a trial account.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;

/// <summary>
/// init must run before showUI, because showUI, Update and every handler use the objects that
/// findUnitObject looks up.
/// </summary>
public class RegisterUI : UIBase
{

    //Select_RegisterPage
    private GameObject m_Select_RegisterPage;

    private GameObject m_Select_CloseBtn;
    /// <summary>
    /// Clicks on this backdrop go to ClickSelectPageBtn, whose default case hides the whole UI.
    /// </summary>
    private GameObject m_Select_BlockPage;

    private GameObject m_Select_EmailBtn;
    private GameObject m_Select_PhoneBtn;

    //Phone_RegisterPage
    private GameObject m_Phone_RegisterPage;

    /// <summary>
    /// The Dropdown's selected index is looked up in SetContryCodeDic to get the country code.
    /// showUI puts it back to its default each time the window opens.
    /// </summary>
    private GameObject m_Phone_Contry_DropDown;

    private GameObject m_Phone_SMSBtn;
    private GameObject m_Phone_RegisterBtn;
    private GameObject m_Phone_PasswordRuleBtn;
    private GameObject m_Phone_RegisterCloseBtn;
    private GameObject m_Phone_BlockPage;

    private GameObject m_Phone_AgreeRule;
    /// <summary>
    /// The agree state exists only as this child's activeSelf. ClickCheckBox toggles it, and
    /// Register_Phone stops when it is inactive.
    /// </summary>
    private GameObject m_Phone_AgreeRuleSelect;
    private GameObject m_Phone_TermsOfUseBtn;

    private InputField m_Phone_Account_Input;
    private InputField m_Phone_Password_Input;
    private InputField m_Phone_Confirm_Input;
    private InputField m_Phone_VerifyCode_Input;
    /// <summary>
    /// Shows the button label, and during a wait for the SMS code also a red countdown. Several
    /// per-frame checks write to it.
    /// </summary>
    private Text m_Phone_SMSBtn_Text;
    private Text m_Phone_RegisterBtn_Text;

    //Email_RegisterPage
    private GameObject m_Email_RegisterPage;

    private GameObject m_Email_RegisterBtn;
    private GameObject m_Email_PasswordRuleBtn;
    private GameObject m_Email_RegisterCloseBtn;
    private GameObject m_Email_BlockPage;

    private GameObject m_Email_AgreeRule;
    private GameObject m_Email_AgreeRuleSelect;
    private GameObject m_Email_TermsOfUseBtn;

    private InputField m_Email_Account_Input;
    private InputField m_Email_Password_Input;
    private InputField m_Email_Confirm_Input;
    private Text m_Email_RegisterBtn_Text;

    //PasswordRulePage
    private GameObject m_PasswordRulePage;

    private GameObject m_PasswordRule_CloseBtn;
    private GameObject m_PasswordRule_BlockPage;

    //TermsOfUsePage
    private GameObject m_TermsOfUsePage;

    private RectTransform m_TermsOfUse_ContentRect;
    private GameObject m_TermsOfUse_CloseBtn;
    private GameObject m_TermsOfUse_BlockPage;

    private string m_LastLoginType = string.Empty;

    //所有UI頁面選擇的索引
    enum RegisterUIPage
    {
        /// <summary>
        /// The first three values replace each other when opened. PasswordRulePage and
        /// TermsOfUsePage open on top of the current page without hiding it.
        /// </summary>
        Select_RegisterPage,
        Phone_RegisterPage,
        Email_RegisterPage,
        PasswordRulePage,
        TermsOfUsePage,
    };

    /// <summary>
    /// m_Account, m_Password and m_CountryCode are captured when the phone input is checked in
    /// SendVerifyCode. Register_Phone later sends these captured values instead of reading the
    /// fields again, and RegisterResult saves m_Account and m_Password to PlayerPrefs.
    /// </summary>
    private string m_Account = string.Empty;
    private string m_Password = string.Empty;
    private string m_Confirm = string.Empty;
    private string m_CountryCode = string.Empty;
    private string m_VerifyCode = string.Empty;
    private string m_OpenID = string.Empty;

    private const string sAccKey = "AccountKey";
    private const string sPassKey = "PasswordKey";
    private const string sLastUrlKey = "LastUrlKey";
    private const string sLastLoginType = "LastLoginType";
    /// <summary>
    /// Register_Phone accepts only a code of exactly this length. The per-frame check enables the
    /// register button once the text reaches at least this length.
    /// </summary>
    private const int VerifyCodeLength = 6;
    /// <summary>
    /// Counted in timer ticks of 1000 ms, so 480 gives a wait of 480 seconds (eight minutes) before
    /// a new SMS can be requested.
    /// </summary>
    private const int SMSTimeLength = 480;
    /// <summary>
    /// Written by the timer callback on a pool thread and read by the frame update. It is reset to
    /// SMSTimeLength by StartTimer, initPhoneRegisterPage and the expiry branch of
    /// checkSMSCodeCheck.
    /// </summary>
    private int m_TimeText = SMSTimeLength;

    /// <summary>
    /// A new timer is created for each accepted SMS request. The old one is stopped and closed
    /// first, so only one counts down at a time.
    /// </summary>
    private Timer m_Timer;
    /// <summary>
    /// Set once the server accepts an SMS request. While it is true, checkSMSBtnInteractable no
    /// longer enables the SMS button; only initPhoneRegisterPage clears it.
    /// </summary>
    private bool IsSendingSMS;
    /// <summary>
    /// True while a countdown is running. CountdownCheck does nothing while it is false.
    /// </summary>
    private bool IsStartTimer;
    /// <summary>
    /// Set when the counter reaches zero or when a phone registration reply fails. While it stays
    /// true, checkSMSCodeCheck turns the SMS button back into a resend button on every frame.
    /// </summary>
    private bool IsOverTime;
    /// <summary>
    /// When true, checkSMSCodeCheck leaves the register button as it is, even though the code is
    /// long enough. RegisterResult sets it after a successful registration.
    /// </summary>
    private bool IsHaveVerifyCode;
    /// <summary>
    /// A latch set when the email register button is enabled, so the button is not enabled again on
    /// every frame. It is cleared by resetBtn and initEmailRegisterPage.
    /// </summary>
    private bool IsHaveEmailText;
    /// <summary>
    /// Copied once from User.instance.trialAccount in init. It decides whether RegisterResult logs
    /// in or disconnects.
    /// </summary>
    private bool IsTrailRegister;
    /// <summary>
    /// Set by ClickCloseBtn when either account field has text. While it is true, the page init
    /// methods keep the account and password fields as typed.
    /// </summary>
    private bool IsHaveRegisterData;
    /// <summary>
    /// Gates Register_Phone_CountdownTimeShowControl. When false, the SMS button text is left to
    /// the other checks.
    /// </summary>
    private bool IsShowCountdownTime;

    //----------------------------------
    public RegisterUI() : base(global::Layer.First)
    {

    }

    public override void init()                                             // 繼承UIbase的初始化
    {
        // Read only here, so a change to trialAccount is not seen until init runs again.
        IsTrailRegister = User.instance.trialAccount;
        // Must come before setUnitEvent, because setUnitEvent attaches listeners to the objects
        // found here.
        findUnitObject();                                                   // 綁定顯示物件
        setUnitEvent();                                                     // 設定事件觸發
    }

    public override void showUI()                                           // 繼承UIbase的顯示事件
    {
        base.showUI();
        HotKeyManager.Escmanger.Add(hideUI);                                // 增加 壓esc時執行了類似關閉功能的對象
        // The country is reset before the page opens, so a reopened form does not keep the last
        // selection.
        MultiCountry_UIConfig.ChangeSelectCountryToDefult(m_Phone_Contry_DropDown.GetComponent<Dropdown>());                     // 類型改到預設值
        // A switch value of 1 opens the email page; any other value opens the phone page. The
        // chooser page is not shown on open.
        if (MultiCountry_UIConfig.Register_Phone_Email_Switch() == 1)
        {
            openPageType(RegisterUIPage.Email_RegisterPage);
        }
        else
        {
            openPageType(RegisterUIPage.Phone_RegisterPage);
        }
        // Runs after the page is opened, so it acts on the agree checkboxes and terms buttons of
        // pages that are already set up.
        MultiCountry_UIConfig.Register_SwitchAgreeRuleCheck(m_Phone_AgreeRule, m_Email_AgreeRule, m_Phone_TermsOfUseBtn, m_Email_TermsOfUseBtn);
    }

    public override void hideUI()                                           // 繼承UIbase的隱藏事件
    {
        // Going through the chooser case hides all five pages first, so the next showUI starts
        // from a clean page state.
        openPageType(RegisterUIPage.Select_RegisterPage);
        base.hideUI();
        HotKeyManager.Escmanger.Remove(hideUI);                             // 移除 壓esc時執行了類似關閉功能的對象
        // Checks whether this frame's Escape press caused the call, so the sound plays only for
        // key closes. Button clicks get their sound from ButtonEffectSoundListener.
        if (Input.GetKeyDown(KeyCode.Escape))                               // 按esc觸發上述事件
        {
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Confirm);
        }
    }

    /// <summary>
    /// Both are called on every frame, and each does nothing unless its own page is active.
    /// </summary>
    public override void Update(float dt)                                   // 繼承UIbase的物件
    {
        Update_Phone_RegisterPage();
        Update_Email_RegisterPage();
    }

    /// <summary>
    /// Returns true for every event without looking at it.
    /// </summary>
    public override bool HandleEvent(GameEventArgs evt)                     // 繼承UIbase的事件
    {
        return true;
    }

    #region 給WebHandler呼叫的方法    
    /// <summary>
    /// Entry points for the web handler. They pass the raw response string on to the private result
    /// handlers.
    /// </summary>
    public void CallSendSMSResult(string response)
    {
        SendSMSResult(response);
    }

    public void CallRegisterResult(string response)
    {
        RegisterResult(response);
    }
    #endregion

    #region 方法
    //------生成物件
    private void findUnitObject()                                           // 綁定物件
    {
        #region SelectRegisterPage
        // Each Find path must match the prefab hierarchy. Transform.Find returns null for a
        // missing child, and reading .gameObject from it then throws.
        var t = UIGameObject.transform;                                     // 用的是繼承 UIbase.cs 的 UIGameObject
        m_Select_RegisterPage = t.Find("Select_RegisterPage").gameObject;
        m_Select_CloseBtn = t.Find("Select_RegisterPage/CloseBtn").gameObject;
        m_Select_BlockPage = t.Find("Select_RegisterPage/BG/BlockPage").gameObject;
        m_Select_PhoneBtn = t.Find("Select_RegisterPage/PhoneBtn").gameObject;
        m_Select_EmailBtn = t.Find("Select_RegisterPage/EmailBtn").gameObject;
        #endregion

        #region PhoneRegisterPage
        m_Phone_RegisterPage = t.Find("Phone_RegisterPage").gameObject;

        // Resolved here but read as a Dropdown component at each use.
        m_Phone_Contry_DropDown = m_Phone_RegisterPage.transform.Find("Register_Phone_Dropdown").gameObject;

        m_Phone_SMSBtn = m_Phone_RegisterPage.transform.Find("SMSBtn").gameObject;
        m_Phone_RegisterBtn = m_Phone_RegisterPage.transform.Find("RegisterBtn").gameObject;
        m_Phone_PasswordRuleBtn = m_Phone_RegisterPage.transform.Find("PasswordRuleBtn").gameObject;
        m_Phone_RegisterCloseBtn = m_Phone_RegisterPage.transform.Find("PageCloseBtn").gameObject;
        m_Phone_BlockPage = m_Phone_RegisterPage.transform.Find("BG/BlockPage").gameObject;

        m_Phone_AgreeRule = m_Phone_RegisterPage.transform.Find("AgreeRuleCheck").gameObject;
        // This child is the visible check mark; its active state is the checkbox value.
        m_Phone_AgreeRuleSelect = m_Phone_AgreeRule.transform.Find("Select").gameObject;
        m_Phone_TermsOfUseBtn = m_Phone_RegisterPage.transform.Find("TermsOfUseBtn").gameObject;

        m_Phone_Account_Input = m_Phone_RegisterPage.transform.Find("Register_Number_Input").GetComponent<InputField>();
        m_Phone_Password_Input = m_Phone_RegisterPage.transform.Find("Password_Setting_Input").GetComponent<InputField>();
        m_Phone_Confirm_Input = m_Phone_RegisterPage.transform.Find("Password_Confirm_Input").GetComponent<InputField>();
        m_Phone_VerifyCode_Input = m_Phone_RegisterPage.transform.Find("VerifyCode_Input").GetComponent<InputField>();
        // Kept as a field so the countdown and the label resets can write the SMS button text
        // directly.
        m_Phone_SMSBtn_Text = m_Phone_SMSBtn.transform.Find("SMSBtn_Text").GetComponent<Text>();
        m_Phone_RegisterBtn_Text = m_Phone_RegisterBtn.transform.Find("Text").GetComponent<Text>();
        #endregion

        #region EmailRegisterPage
        m_Email_RegisterPage = t.Find("Email_RegisterPage").gameObject;

        m_Email_RegisterBtn = m_Email_RegisterPage.transform.Find("RegisterBtn").gameObject;
        m_Email_PasswordRuleBtn = m_Email_RegisterPage.transform.Find("PasswordRuleBtn").gameObject;
        m_Email_RegisterCloseBtn = m_Email_RegisterPage.transform.Find("PageCloseBtn").gameObject;
        m_Email_BlockPage = m_Email_RegisterPage.transform.Find("BG/BlockPage").gameObject;

        m_Email_AgreeRule = m_Email_RegisterPage.transform.Find("AgreeRuleCheck").gameObject;
        m_Email_AgreeRuleSelect = m_Email_AgreeRule.transform.Find("Select").gameObject;
        m_Email_TermsOfUseBtn = m_Email_RegisterPage.transform.Find("TermsOfUseBtn").gameObject;

        m_Email_Account_Input = m_Email_RegisterPage.transform.Find("Register_Email_Input").GetComponent<InputField>();
        m_Email_Password_Input = m_Email_RegisterPage.transform.Find("Password_Setting_Input").GetComponent<InputField>();
        m_Email_Confirm_Input = m_Email_RegisterPage.transform.Find("Password_Confirm_Input").GetComponent<InputField>();
        m_Email_RegisterBtn_Text = m_Email_RegisterBtn.transform.Find("Text").GetComponent<Text>();
        #endregion

        #region PasswordRulePage
        m_PasswordRulePage = t.Find("PasswordRulePage").gameObject;
        m_PasswordRule_CloseBtn = m_PasswordRulePage.transform.Find("PageCloseBtn").gameObject;
        m_PasswordRule_BlockPage = m_PasswordRulePage.transform.Find("BG/BlockPage").gameObject;
        #endregion

        #region TermsOfUseBtn
        m_TermsOfUsePage = t.Find("TermsOfUsePage").gameObject;

        m_TermsOfUse_CloseBtn = m_TermsOfUsePage.transform.Find("PageCloseBtn").gameObject;
        m_TermsOfUse_BlockPage = m_TermsOfUsePage.transform.Find("BG/BlockPage").gameObject;
        // This Content is the scrolled rect; openPageType resets its position when the terms page
        // opens.
        m_TermsOfUse_ContentRect = m_TermsOfUsePage.transform.Find("Terms/Viewport/Content").GetComponent<RectTransform>();
        #endregion
    }

    //------綁定按鈕事件
    private void setUnitEvent()
    {
        //SelectPage
        EventTriggerListener.Get(m_Select_CloseBtn).onClick += ClickSelectPageBtn;                                                              // 滑鼠左鍵點下
        ButtonEffectSoundListener.SetButtonSound(m_Select_CloseBtn, EffectSound.UI_Confirm);
        // The close button, this backdrop and both method buttons all share ClickSelectPageBtn,
        // which decides what to do from the clicked object's name.
        EventTriggerListener.Get(m_Select_BlockPage).onClick += ClickSelectPageBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Select_BlockPage, EffectSound.UI_Confirm);

        EventTriggerListener.Get(m_Select_PhoneBtn).onClick += ClickSelectPageBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Select_PhoneBtn, EffectSound.UI_Confirm);
        EventTriggerListener.Get(m_Select_EmailBtn).onClick += ClickSelectPageBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Select_EmailBtn, EffectSound.UI_Confirm);

        //PhoneRegisterPage
        EventTriggerListener.Get(m_Phone_SMSBtn).onClick += ClickSendSMSBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Phone_SMSBtn, EffectSound.UI_Confirm);
        // Phone and email register buttons share ClickRegisteBtn, which picks the flow from the
        // button's parent name.
        EventTriggerListener.Get(m_Phone_RegisterBtn).onClick += ClickRegisteBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Phone_RegisterBtn, EffectSound.UI_Confirm);
        EventTriggerListener.Get(m_Phone_PasswordRuleBtn).onClick += ClickPasswordRuleBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Phone_PasswordRuleBtn, EffectSound.UI_Confirm);
        // The close buttons of all four pages share ClickCloseBtn, which branches on the button's
        // parent name.
        EventTriggerListener.Get(m_Phone_RegisterCloseBtn).onClick += ClickCloseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Phone_RegisterCloseBtn, EffectSound.UI_Confirm);

        // The agree checkboxes use the UI_Pick sound, while the other buttons here use UI_Confirm.
        EventTriggerListener.Get(m_Phone_AgreeRule).onClick += ClickCheckBox;
        ButtonEffectSoundListener.SetButtonSound(m_Phone_AgreeRule, EffectSound.UI_Pick);
        EventTriggerListener.Get(m_Phone_TermsOfUseBtn).onClick += ClickTermsOfUseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Phone_TermsOfUseBtn, EffectSound.UI_Confirm);

        //EmailRegisterPage
        EventTriggerListener.Get(m_Email_RegisterBtn).onClick += ClickRegisteBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Email_RegisterBtn, EffectSound.UI_Confirm);
        EventTriggerListener.Get(m_Email_PasswordRuleBtn).onClick += ClickPasswordRuleBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Email_PasswordRuleBtn, EffectSound.UI_Confirm);
        EventTriggerListener.Get(m_Email_RegisterCloseBtn).onClick += ClickCloseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Email_RegisterCloseBtn, EffectSound.UI_Confirm);

        EventTriggerListener.Get(m_Email_AgreeRule).onClick += ClickCheckBox;
        ButtonEffectSoundListener.SetButtonSound(m_Email_AgreeRule, EffectSound.UI_Pick);
        EventTriggerListener.Get(m_Email_TermsOfUseBtn).onClick += ClickTermsOfUseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_Email_TermsOfUseBtn, EffectSound.UI_Confirm);

        //PasswordRulePage
        EventTriggerListener.Get(m_PasswordRule_CloseBtn).onClick += ClickCloseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_PasswordRule_CloseBtn, EffectSound.UI_Confirm);
        // The overlay backdrops sit under BG, so ClickBlockPage looks two parents up to find the
        // page.
        EventTriggerListener.Get(m_PasswordRule_BlockPage).onClick += ClickBlockPage;
        ButtonEffectSoundListener.SetButtonSound(m_PasswordRule_BlockPage, EffectSound.UI_Confirm);

        //TermsOfUseBtn
        EventTriggerListener.Get(m_TermsOfUse_CloseBtn).onClick += ClickCloseBtn;
        ButtonEffectSoundListener.SetButtonSound(m_TermsOfUse_CloseBtn, EffectSound.UI_Confirm);
        EventTriggerListener.Get(m_TermsOfUse_BlockPage).onClick += ClickBlockPage;
        ButtonEffectSoundListener.SetButtonSound(m_TermsOfUse_BlockPage, EffectSound.UI_Confirm);
    }

    // 觸發熱鍵：最前面
    private void Esc()
    {
        // Overlays are checked first, so Esc closes the rules or terms page before it asks about
        // leaving a form. One call hides both overlays and removes one Esc entry; each overlay
        // open adds one.
        if (m_PasswordRulePage.activeSelf || m_TermsOfUsePage.activeSelf)
        {
            m_PasswordRulePage.SetActive(false);
            m_TermsOfUsePage.SetActive(false);

            // Only one Esc entry is removed here, so the form's own entry stays registered for the
            // next Esc.
            HotKeyManager.Escmanger.Remove(Esc);

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                AudioManager.instance.EffectSound_Play(EffectSound.UI_Confirm);
            }
        }
        else if (m_Phone_RegisterPage.activeSelf || m_Email_RegisterPage.activeSelf)
        {
            // A form page is open with no overlay, so leaving goes through a yes/no box.
            // CloseRegisterPage is passed to it as a callback.
            MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            string _content = StringTable_AMFConfig.instance.GetString(6008301);         // 離開將會清除已填入資訊，是否確定離開

            msgBoxUI.ShowSystemWindow(_content, MessageBoxType.BOX_YES_NO, null, CloseRegisterPage, null, null, false, null, true, 7f, 548);     // 帶字串資訊的 訊息盒子的UI物件的訊息系統窗口 秀出來 強制秀出這個desc(用訊息地址)
        }
    }

    // 觸發熱鍵：最前面
    private void Enter()
    {
        // Enter is ignored while an overlay is open. On the email page it runs the full check of
        // the input. On the phone page Register_Phone checks only the code and the agree box,
        // using the values SendVerifyCode captured earlier. The sound plays whatever the check
        // result is.
        if (!m_PasswordRulePage.activeSelf && !m_TermsOfUsePage.activeSelf)
        {
            if (m_Email_RegisterPage.activeSelf)
            {
                Register_Email();
                AudioManager.instance.EffectSound_Play(EffectSound.UI_Confirm);
            }
            else if (m_Phone_RegisterPage.activeSelf)
            {
                Register_Phone();
                AudioManager.instance.EffectSound_Play(EffectSound.UI_Confirm);
            }
        }
    }

    /// <summary>
    /// 關閉完整Page(Phone，Email)
    /// </summary>
    /// <param name="obj"></param>
    private void CloseRegisterPage(object obj)
    {
        // Hides the form pages and clears the Enter hot key and text-input mode without calling
        // hideUI. With switch value 1 the email page is hidden too; otherwise only the phone page
        // is hidden.
        if (MultiCountry_UIConfig.Register_Phone_Email_Switch() == 1)
        {
            m_Phone_RegisterPage.SetActive(false);
            m_Email_RegisterPage.SetActive(false);
            HotKeyManager.Escmanger.Remove(hideUI);
        }
        else
        {
            m_Phone_RegisterPage.SetActive(false);
            HotKeyManager.Escmanger.Remove(hideUI);
        }

        HotKeyManager.Escmanger.Remove(Esc);                                            // 移除 壓esc時執行了類似關閉功能的對象
        // The Enter slot is cleared so Enter() no longer runs once no form is showing.
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;                    // 熱鍵為Enter
        HotKeyManager.TextInput = false;                    // 輸入文字control
    }

    private void openPageType(RegisterUIPage type)
    {
        // Overlay types skip this reset, so the form below stays active. Esc and Enter both test
        // the form's activeSelf.
        if (type != RegisterUIPage.PasswordRulePage && type != RegisterUIPage.TermsOfUsePage)
        {
            m_Select_RegisterPage.SetActive(false);
            m_Phone_RegisterPage.SetActive(false);
            m_Email_RegisterPage.SetActive(false);
        }

        switch (type)
        {
            case RegisterUIPage.Select_RegisterPage:
                initSelectRegisterPage();
                m_Select_RegisterPage.SetActive(true);
                break;

            case RegisterUIPage.Phone_RegisterPage:
                initPhoneRegisterPage();
                m_Phone_RegisterPage.SetActive(true);
                // The form pages take over the Enter hot key and turn on text-input mode. Each
                // open adds another Esc entry.
                HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = Enter;                   // 熱鍵為Enter
                HotKeyManager.TextInput = true;                     // 輸入文字control
                HotKeyManager.Escmanger.Add(Esc);                   // 增加 壓esc時執行了類似關閉功能的對象
                break;

            case RegisterUIPage.Email_RegisterPage:
                initEmailRegisterPage();
                m_Email_RegisterPage.SetActive(true);
                HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = Enter;                   // 熱鍵為Enter
                HotKeyManager.TextInput = true;                     // 輸入文字control
                HotKeyManager.Escmanger.Add(Esc);                   // 增加 壓esc時執行了類似關閉功能的對象
                break;

            case RegisterUIPage.PasswordRulePage:
                m_PasswordRulePage.SetActive(true);
                // Each overlay open adds one Esc entry, and Esc removes one when it closes the
                // overlays.
                HotKeyManager.Escmanger.Add(Esc);                   // 增加 壓esc時執行了類似關閉功能的對象
                break;

            case RegisterUIPage.TermsOfUsePage:
                // Moves the content back to its zero anchored position before showing it, so the
                // terms always open at the same scroll position.
                m_TermsOfUse_ContentRect.anchoredPosition = Vector2.zero;
                m_TermsOfUsePage.SetActive(true);
                HotKeyManager.Escmanger.Add(Esc);                   // 增加 壓esc時執行了類似關閉功能的對象
                break;

            //預設的就是 Page1
            default:
                initSelectRegisterPage();
                m_Select_RegisterPage.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Hides all five pages; the caller then activates the one it wants.
    /// </summary>
    private void initSelectRegisterPage()
    {
        m_Select_RegisterPage.SetActive(false);
        m_Phone_RegisterPage.SetActive(false);
        m_Email_RegisterPage.SetActive(false);
        m_PasswordRulePage.SetActive(false);
        m_TermsOfUsePage.SetActive(false);
    }

    /// <summary>
    /// Puts the phone page back to its starting state: both buttons greyed and disabled, and the
    /// code input locked until an SMS is accepted. The per-frame check enables the SMS button once
    /// all three fields have text.
    /// </summary>
    private void initPhoneRegisterPage()
    {
        IsSendingSMS = false;
        IsStartTimer = false;
        IsOverTime = false;
        IsHaveVerifyCode = false;

        if (!IsHaveRegisterData)
        {
            m_Phone_Account_Input.text = string.Empty;
            m_Phone_Password_Input.text = string.Empty;
            m_Phone_Confirm_Input.text = string.Empty;
        }
        // The verify code is always cleared, even when IsHaveRegisterData keeps the other fields.
        m_Phone_VerifyCode_Input.text = string.Empty;

        m_Phone_Account_Input.interactable = true;
        m_Phone_Password_Input.interactable = true;
        m_Phone_Confirm_Input.interactable = true;
        m_Phone_VerifyCode_Input.interactable = false;

        m_Phone_SMSBtn_Text.text = StringTable_AMFConfig.instance.GetString(1203006);
        // Grey (0.5, 0.5, 0.5) marks a disabled button text and white marks an enabled one,
        // throughout this class.
        m_Phone_SMSBtn_Text.color = new Color(0.5f, 0.5f, 0.5f);
        m_Phone_SMSBtn.GetComponent<Button>().interactable = false;
        // The EventTriggerListener is disabled along with the Button, since the click handlers are
        // attached to the listener, not to the Button.
        m_Phone_SMSBtn.GetComponent<EventTriggerListener>().enabled = false;

        m_Phone_RegisterBtn_Text.color = new Color(0.5f, 0.5f, 0.5f);
        m_Phone_RegisterBtn.GetComponent<Button>().interactable = false;
        m_Phone_RegisterBtn.GetComponent<EventTriggerListener>().enabled = false;

        m_TimeText = SMSTimeLength;
        IsShowCountdownTime = false;
    }

    /// <summary>
    /// Like the phone init, but with no timer or code state. The register button starts disabled
    /// until the per-frame check finds all three fields filled.
    /// </summary>
    private void initEmailRegisterPage()
    {
        IsHaveEmailText = false;

        if (!IsHaveRegisterData)
        {
            m_Email_Account_Input.text = string.Empty;
            m_Email_Password_Input.text = string.Empty;
            m_Email_Confirm_Input.text = string.Empty;
        }

        m_Email_Account_Input.interactable = true;
        m_Email_Password_Input.interactable = true;
        m_Email_Confirm_Input.interactable = true;

        m_Email_RegisterBtn_Text.color = new Color(0.5f, 0.5f, 0.5f);
        m_Email_RegisterBtn.GetComponent<Button>().interactable = false;
        m_Email_RegisterBtn.GetComponent<EventTriggerListener>().enabled = false;
    }

    /// <summary>
    /// Checks in this order: country code, empty account, phone format, empty password or confirm,
    /// password equal to account, mismatch, password rule. The first failure shows a box whose OK
    /// clears the account field for account errors or both password fields for password errors. On
    /// success the fields are locked and the SMS request goes out.
    /// </summary>
    private void SendVerifyCode()
    {
        Action resetAccountInput = () => { m_Phone_Account_Input.text = string.Empty; };
        Action resetPwdInput = () =>
        {
            m_Phone_Password_Input.text = string.Empty;
            m_Phone_Confirm_Input.text = string.Empty;
        };
        Dictionary<int, string> _dic = SetContryCodeDic();
        // The Dropdown value is used as a key of the rebuilt dictionary. If the index is not a
        // key, the indexer throws KeyNotFoundException.
        m_CountryCode = _dic[m_Phone_Contry_DropDown.GetComponent<Dropdown>().value];
        m_Account = m_Phone_Account_Input.text;
        m_Password = m_Phone_Password_Input.text;
        m_Confirm = m_Phone_Confirm_Input.text;

        if (string.IsNullOrEmpty(m_CountryCode))
        {
            callMessageBoxUI("Country Code Error.", (obj) => { resetAccountInput(); });
            return;
        }
        if (string.IsNullOrEmpty(m_Account))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102013), (obj) => { resetAccountInput(); });
            return;
        }

        // The mobile pattern is chosen by the country code, so the same number can pass for one
        // country and fail for another.
        if (!PlayerPlatform.Instance.IsMatch(m_Account, RegularExp.Mobile(m_CountryCode)))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1405019), (obj) => { resetAccountInput(); });
            return;
        }

        if (string.IsNullOrEmpty(m_Password) || string.IsNullOrEmpty(m_Confirm))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102015), (obj) => { resetPwdInput(); });
            return;
        }

        // A password equal to the phone number is rejected before the confirm check.
        if (m_Password == m_Account)
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102016), (obj) => { resetPwdInput(); });
            return;
        }

        if (m_Password != m_Confirm)
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102017), (obj) => { resetPwdInput(); });
            return;
        }

        if (!PlayerPlatform.Instance.IsPassword(m_Password))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1405022), (obj) => { resetPwdInput(); });
            return;
        }

        // Locked so that the values sent with the SMS match those Register_Phone sends later.
        // SendSMSResult unlocks them only when the request fails.
        m_Phone_Account_Input.interactable = false;
        m_Phone_Password_Input.interactable = false;
        m_Phone_Confirm_Input.interactable = false;

        Dictionary<string, string> body = SetSendSMSParDic(m_CountryCode, m_Account);
        Debuger.Log("SendSMS : " + m_Account);
        // The result comes back later through CallSendSMSResult.
        PlayerPlatform.Instance.PlayerSendSms(body);
    }

    /// <summary>
    /// Greys and disables the SMS button, starts a fresh countdown and unlocks the code input. The
    /// timer callback lowers m_TimeText by one each second; once the value is zero, the next tick
    /// stops and closes the timer. Starting at 480, the counter reaches 0 after 480 ticks and the
    /// 481st tick stops the timer.
    /// </summary>
    private void StartWaitVerifyCode()
    {
        Action<object, ElapsedEventArgs> m_TimerEvent = ((o, args) =>
        {
            if (m_TimeText <= 0)
            {
                m_TimeText = 0;
                m_Timer.Stop();
                m_Timer.Close();
            }
            else
            {
                m_TimeText--;
            }
        });

        // Sets the flags the frame update reads and draws the full count at once. Any earlier
        // timer is stopped and closed before the new one starts.
        Action StartTimer = (() =>
        {
            m_TimeText = SMSTimeLength;
            IsShowCountdownTime = true;
            Register_Phone_CountdownTimeShowControl();
            IsOverTime = false;
            IsStartTimer = true;
            if (m_Timer != null)
            {
                m_Timer.Stop();
                m_Timer.Close();
            }

            m_Timer = new Timer();
            m_Timer.Interval = 1000;
            m_Timer.Elapsed += new ElapsedEventHandler(m_TimerEvent);
            m_Timer.Start();
        });
        m_Phone_SMSBtn_Text.text = StringTable_AMFConfig.instance.GetString(1203007);

        m_Phone_SMSBtn_Text.color = new Color(0.5f, 0.5f, 0.5f);
        m_Phone_SMSBtn.GetComponent<Button>().interactable = false;
        m_Phone_SMSBtn.GetComponent<EventTriggerListener>().enabled = false;
        StartTimer();
        // The code input opens only after the server has accepted the SMS request.
        m_Phone_VerifyCode_Input.interactable = true;
    }

    /// <summary>
    /// Locks the code input, then requires exactly VerifyCodeLength characters and a ticked agree
    /// box. Only the length failure unlocks the input again, through its OK callback. The request
    /// uses the account, password and country code captured by SendVerifyCode.
    /// </summary>
    private void Register_Phone()
    {
        m_VerifyCode = m_Phone_VerifyCode_Input.text;
        m_Phone_VerifyCode_Input.interactable = false;

        if (string.IsNullOrEmpty(m_VerifyCode) || m_VerifyCode.Length != VerifyCodeLength)
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102019), (obj) =>
            {
                m_Phone_VerifyCode_Input.text = string.Empty;
                m_Phone_VerifyCode_Input.interactable = true;
            });
            return;
        }

        if (!m_Phone_AgreeRuleSelect.activeSelf)
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102020), null);
            return;
        }

        // Cleared before the request is sent. SendSMSResult sets it to true when a code is issued.
        LoginConfig.IsVerifyCodeStatus = false;
        Dictionary<string, string> body = setRegisterParDic(PlayerApiType.sms, m_Account, m_Password, m_CountryCode, m_VerifyCode);
        Debuger.Log("Call Register_Phone Api");
        PlayerPlatform.Instance.PlayerRegisterSwitch(body);
    }

    private void Register_Email()
    {
        // Checks in this order: empty email, agree box, email format, empty password or confirm,
        // password equal to email, mismatch, password rule. The agree check comes before the
        // format check here, while the phone flow checks agreement only at registration.
        Action resetAccountInput = () => { m_Email_Account_Input.text = string.Empty; };
        Action resetPwdInput = () =>
        {
            m_Email_Password_Input.text = string.Empty;
            m_Email_Confirm_Input.text = string.Empty;
        };
        m_Account = m_Email_Account_Input.text;
        m_Password = m_Email_Password_Input.text;
        m_Confirm = m_Email_Confirm_Input.text;

        if (string.IsNullOrEmpty(m_Account))
        {
            // This message is a literal English string, not a string-table lookup.
            callMessageBoxUI("Please input your Email.", (obj) => { resetAccountInput(); });
            return;
        }
        if (!m_Email_AgreeRuleSelect.activeSelf)
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102020), null);
            return;
        }
        if (!PlayerPlatform.Instance.IsEmail(m_Account))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102021), (obj) => { resetAccountInput(); });
            return;
        }

        if (string.IsNullOrEmpty(m_Password) || string.IsNullOrEmpty(m_Confirm))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102015), (obj) => { resetPwdInput(); });
            return;
        }

        if (m_Password == m_Account)
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102016), (obj) => { resetPwdInput(); });
            return;
        }

        if (m_Password != m_Confirm)
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102017), (obj) => { resetPwdInput(); });
            return;
        }

        if (!PlayerPlatform.Instance.IsPassword(m_Password))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102018), (obj) => { resetPwdInput(); });
            return;
        }
        
        m_Email_Account_Input.interactable = false;
        m_Email_Password_Input.interactable = false;
        m_Email_Confirm_Input.interactable = false;

        // An email registration sends only reg_type, password and mail; there is no country or
        // verify code.
        Dictionary<string, string> body = setRegisterParDic(PlayerApiType.mail, m_Account, m_Password);
        Debuger.Log("Call Register_Email Api");
        PlayerPlatform.Instance.PlayerRegisterSwitch(body);
    }

    /// <summary>
    /// Builds the SMS label, then a red count in Unity rich text, then a suffix from the table.
    /// With m_TimeText at 125, the text is the label, four spaces and a red "125" followed by the
    /// suffix. At zero or below it always shows a literal 0.
    /// </summary>
    private void Register_Phone_CountdownTimeShowControl()
    {
        if (IsShowCountdownTime)
        {
            if (m_TimeText <= 0)
            {
                m_Phone_SMSBtn_Text.text = StringTable_AMFConfig.instance.GetString(1203007) + "    <color=#FF0000>0" + StringTable_AMFConfig.instance.GetString(60200414) + "</color>";
            }
            else
            {
                m_Phone_SMSBtn_Text.text = StringTable_AMFConfig.instance.GetString(1203007) + "    <color=#FF0000>" + m_TimeText.ToString() + StringTable_AMFConfig.instance.GetString(60200414) + "</color>";
            }
        }
    }

    /// <summary>
    /// An empty response shows an error and unlocks the three fields. The body is parsed with no
    /// try/catch here, so malformed JSON throws out of this method.
    /// </summary>
    private void SendSMSResult(string response)
    {
        Action resetAccInput = (() => {
            m_Phone_Account_Input.interactable = true;
            m_Phone_Password_Input.interactable = true;
            m_Phone_Confirm_Input.interactable = true;
        });

        if (string.IsNullOrEmpty(response))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1405013), (obj) => { resetAccInput(); });
            return;
        }

        JObject _json = JObject.Parse(response);
        // Value<string> returns null when a key is missing. A non-empty errmsg alone marks
        // failure, and errcode is used only to look up replacement text.
        string _errorCode = _json.Value<string>("errcode");
        string _errMsg = _json.Value<string>("errmsg");

        if (!string.IsNullOrEmpty(_errMsg))
        {
            //語系中增加錯誤訊息
            string _replaceMsg = MultiCountry_DataConfig.Platform_ErrorMsgGet(_errorCode);
            // An empty string from Platform_ErrorMsgGet means no localized text exists, so the
            // server's errmsg is shown as it is.
            if (_replaceMsg != string.Empty)
            {
                _errMsg = _replaceMsg;
            }

            callMessageBoxUI(_errMsg, (obj) => { resetAccInput(); });
            return;
        }

        // On success, marks that a code was sent and sets IsSendingSMS so the per-frame check
        // stops enabling the button, then starts the countdown.
        LoginConfig.IsVerifyCodeStatus = true;
        IsSendingSMS = true;
        StartWaitVerifyCode();
    }

    /// <summary>
    /// Handles the registration reply for either page. Every failure path shows a box whose OK runs
    /// resetInputText. resetInputText clears and unlocks the active page's fields. On the phone
    /// page it also stops the timer and sets IsOverTime, so the next frame offers the resend
    /// button.
    /// </summary>
    private void RegisterResult(string response)
    {
        Action resetInputText = (() =>
        {
            if (m_Phone_RegisterPage.activeSelf)
            {
                m_Phone_Account_Input.text = string.Empty;
                m_Phone_Password_Input.text = string.Empty;
                m_Phone_Confirm_Input.text = string.Empty;
                m_Phone_VerifyCode_Input.text = string.Empty;

                m_Phone_Account_Input.interactable = true;
                m_Phone_Password_Input.interactable = true;
                m_Phone_Confirm_Input.interactable = true;
                m_Phone_VerifyCode_Input.interactable = false;
                m_Timer.Stop();
                m_Timer.Close();
                IsShowCountdownTime = false;
                IsStartTimer = false;
                IsOverTime = true;
            }
            else if (m_Email_RegisterPage.activeSelf)
            {
                m_Email_Account_Input.text = string.Empty;
                m_Email_Password_Input.text = string.Empty;
                m_Email_Confirm_Input.text = string.Empty;

                m_Email_Account_Input.interactable = true;
                m_Email_Password_Input.interactable = true;
                m_Email_Confirm_Input.interactable = true;
            }
        });

        if (string.IsNullOrEmpty(response))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1102024), (obj) => { resetInputText(); });
            return;
        }

        // Only parsing is wrapped; a parse failure shows an error and logs the exception.
        JObject _json = null;
        try
        {
            _json = JObject.Parse(response);
        }
        catch (Exception e)
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1405016), (obj) => { resetInputText(); });
            Debuger.LogError("RegisterResult Exception : " + e.ToString());
            return;
        }

        string _errorCode = _json.Value<string>("errcode");
        string _errMsg = _json.Value<string>("errmsg");

        if (!string.IsNullOrEmpty(_errMsg))
        {
            //語系中增加錯誤訊息
            string _replaceMsg = MultiCountry_DataConfig.Platform_ErrorMsgGet(_errorCode);
            if (_replaceMsg != string.Empty)
            {
                _errMsg = _replaceMsg;
            }

            callMessageBoxUI(_errMsg, (obj) => { resetInputText(); });
            return;
        }

        // The id is written to User before the empty check, so an empty reply still overwrites
        // User.instance.OpenID.
        m_OpenID = _json.Value<string>("open_id");
        User.instance.OpenID = m_OpenID;

        if (string.IsNullOrEmpty(m_OpenID))
        {
            callMessageBoxUI(StringTable_AMFConfig.instance.GetString(1405017), (obj) => { resetInputText(); });
            return;
        }

        // The account and password are stored in PlayerPrefs exactly as entered, under the keys
        // declared at the top of the class.
        PlayerPrefs.SetString(sAccKey, m_Account);
        PlayerPrefs.SetString(sPassKey, m_Password);

        // Stops any running countdown. IsHaveVerifyCode keeps the per-frame check from changing
        // the register button after success.
        if (m_Timer != null)
        {
            m_Timer.Stop();
            m_Timer.Close();
            IsShowCountdownTime = false;
            IsHaveVerifyCode = true;
        }

        FacebookController.Instance.LogCompletedRegistrationEvent(m_OpenID);        //Facebook追蹤函式__註冊事件

        // A trial registration records its login type and disconnects the socket. The disconnect
        // call passes a tag made of the class name and a fixed number.
        if (IsTrailRegister)
        {
            AppsFlyerManager.TrailRegister(m_OpenID);
            PlayerPrefs.SetString(sLastLoginType, LoginType.trailRegister.ToString());
            MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", GetType().Name, 866));
        }
        else
        {
            AppsFlyerManager.AccountRegister(m_OpenID);
            PlayerPrefs.SetString(sLastLoginType, LoginType.open_id.ToString());

            // A normal registration logs in at once by open_id. The body and login type are stored
            // on User before the login call.
            Dictionary<string, string> body = SetLoginParDic(LoginType.open_id, null, null, null, null, m_OpenID);
            User.instance.NowLoginType = LoginType.open_id;
            User.instance.LoginDataDic = body;
            PlayerPlatform.Instance.PlayerLoginSwitch(body);
        }
    }



    /// <summary>
    /// 綁定UI頁面事件--選擇註冊方式頁面
    /// </summary>
    /// <param name="obj"></param>
    private void ClickSelectPageBtn(GameObject obj)
    {
        // Dispatches on the clicked object's name. Anything other than the two method buttons,
        // such as the close button or the backdrop, hides the whole UI.
        switch (obj.name)
        {
            case "PhoneBtn":
                openPageType(RegisterUIPage.Phone_RegisterPage);
                break;

            case "EmailBtn":
                openPageType(RegisterUIPage.Email_RegisterPage);
                break;

            default:
                hideUI();
                break;
        }
    }

    /// <summary>
    /// 綁定UI頁面事件--密碼格式說明
    /// </summary>
    /// <param name="obj"></param>
    private void ClickPasswordRuleBtn(GameObject obj)
    {
        // Opens on top of whichever form is showing.
        openPageType(RegisterUIPage.PasswordRulePage);
    }

    /// <summary>
    /// 綁定UI頁面事件--使用者條款
    /// </summary>
    /// <param name="obj"></param>
    private void ClickTermsOfUseBtn(GameObject obj)
    {
        openPageType(RegisterUIPage.TermsOfUsePage);
    }

    /// <summary>
    /// 綁定UI頁面事件--關閉按鈕
    /// </summary>
    /// <param name="obj"></param>
    private void ClickCloseBtn(GameObject obj)
    {
        // The button's parent is the page. For a form page it first records whether either account
        // field has text, so a reopened form keeps the input. Both paths then call Esc, which
        // closes an open overlay or asks before leaving a form.
        GameObject _target = obj.transform.parent.gameObject;
        switch (_target.name)
        {
            case "Phone_RegisterPage":
            case "Email_RegisterPage":
                // Both account fields are checked whichever form is open, so text left on either
                // page counts.
                IsHaveRegisterData = (!string.IsNullOrEmpty(m_Phone_Account_Input.text) || !string.IsNullOrEmpty(m_Email_Account_Input.text));
                Esc();
                break;

            default:
                Esc();
                break;
        }
    }

    /// <summary>
    /// 綁定UI頁面事件--blockPage
    /// </summary>
    /// <param name="obj"></param>
    private void ClickBlockPage(GameObject obj)
    {
        // BlockPage sits under BG, so two parents up is the page. A form page is hidden before Esc
        // runs; for any other page Esc closes the overlays.
        GameObject _target = obj.transform.parent.parent.gameObject;
        switch (_target.name)
        {
            case "Phone_RegisterPage":
            case "Email_RegisterPage":
                _target.SetActive(false);
                Esc();
                break;

            default:
                Esc();
                break;
        }
    }

    /// <summary>
    /// 綁定UI頁面事件--CheckBox
    /// </summary>
    /// <param name="obj"></param>
    private void ClickCheckBox(GameObject obj)
    {
        // Toggles the Select child. The checked state is kept only in that child's activeSelf.
        GameObject _target = obj.transform.Find("Select").gameObject;
        _target.SetActive(!_target.activeSelf);
    }

    /// <summary>
    /// 綁定UI頁面事件--發送簡訊驗證碼
    /// </summary>
    /// <param name="obj"></param>
    private void ClickSendSMSBtn(GameObject obj)
    {
        // All the checking and the request happen in SendVerifyCode.
        SendVerifyCode();
    }

    /// <summary>
    /// 綁定UI頁面事件--註冊按鈕
    /// </summary>
    /// <param name="obj"></param>
    private void ClickRegisteBtn(GameObject obj)
    {
        // Picks the flow from the button's parent name. Any other parent name does nothing.
        switch (obj.transform.parent.name)
        {
            case "Phone_RegisterPage":
                Register_Phone();
                break;

            case "Email_RegisterPage":
                Register_Email();
                break;
        }
    }
    #endregion

    #region 相關方法

    /// <summary>
    /// The same callback is passed in two argument positions. A null callback means the box just
    /// closes.
    /// </summary>
    private void callMessageBoxUI(string msg, MessageBoxUI.VoidDelegate okCallBacK = null)
    {
        MessageBoxUI msgBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
        msgBoxUI.ShowSystemWindow(msg, MessageBoxType.BOX_OK, okCallBacK, null, null, null, false, okCallBacK, true, 7f, 548);     // 帶字串資訊的 訊息盒子的UI物件的訊息系統窗口 秀出來 強制秀出這個desc(用訊息地址)
    }

    //組好登入需要的body
    private Dictionary<string, string> SetLoginParDic(LoginType login, string third = null, string account = null, string password = null, string uid = null, string oid = null)
    {
        // login_type is always added, and other keys depend on the type. For example, open_id
        // gives {login_type: "open_id", open_id: oid}. A type not in the switch gets only
        // login_type.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("login_type", login.ToString());
        switch (login)
        {
            case LoginType.acc:
                dic.Add("account", account);
                dic.Add("password", password);
                break;

            case LoginType.third:
                dic.Add("third_type", third);
                dic.Add("uid", uid);
                break;

            case LoginType.open_id:
                dic.Add("open_id", oid);
                break;
        }
        return dic;
    }

    //組好註冊需要的body
    private Dictionary<string, string> setRegisterParDic(PlayerApiType type, string account, string password, string countryCode = null, string verifyCode = null)
    {
        // For mail with account a and password p the result is {reg_type: "mail", password: p,
        // mail: a}. The sms type adds country_code, phone_number and sms_code instead of mail.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("reg_type", type.ToString());
        dic.Add("password", password);
        switch (type)
        {
            case PlayerApiType.mail:
                dic.Add("mail", account);
                break;

            case PlayerApiType.sms:
                dic.Add("country_code", countryCode);
                dic.Add("phone_number", account);
                dic.Add("sms_code", verifyCode);
                break;
        }
        return dic;
    }

    //組好傳送簡訊需要的body
    private Dictionary<string, string> SetSendSMSParDic(string countryCode, string account)
    {
        // The same keys as the sms registration body, without password or code.
        Dictionary<string, string> dic = new Dictionary<string, string>
        {
            { "country_code", countryCode },
            { "phone_number", account }
        };
        return dic;
    }

    /// <summary>
    /// 依據國家語系取代區碼字串、設定好Dropdown所有Items
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, string> SetContryCodeDic()
    {
        // Rebuilt on every call. The list index becomes the key and the enum's integer value,
        // written in decimal, becomes the code; the item at index 2 maps key 2 to that item's
        // number. The Dropdown options must be in the same order as this list.
        Dictionary<int, string> _dic = new Dictionary<int, string>();
        List<CountryCode> _items = MultiCountry_UIConfig.Register_GetCountryCodeList(UtilityConfig.GetGameSetting().e_Language);
        for (int i = 0; i < _items.Count; i++)
        {
            _dic.Add(i, ((int)_items[i]).ToString());
        }
        return _dic;
    }
    #endregion

    #region Update相關方法
    private void Update_Phone_RegisterPage()
    {
        // Tab moves account, password, confirm, code, then back to account. With no phone field
        // focused it goes to the account field.
        Action checkInputFocus = (() =>
        {
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                if (m_Phone_Account_Input.isFocused)
                {
                    m_Phone_Password_Input.Select();
                }
                else if (m_Phone_Password_Input.isFocused)
                {
                    m_Phone_Confirm_Input.Select();
                }
                else if (m_Phone_Confirm_Input.isFocused)
                {
                    m_Phone_VerifyCode_Input.Select();
                }
                else
                {
                    m_Phone_Account_Input.Select();
                }
            }
        });

        // Any empty field greys the SMS button and resets its label, even during a countdown. When
        // all three have text, the button is enabled unless an SMS has already been accepted.
        Action checkSMSBtnInteractable = (() =>
        {
            if (string.IsNullOrEmpty(m_Phone_Account_Input.text)
                || string.IsNullOrEmpty(m_Phone_Password_Input.text)
                || string.IsNullOrEmpty(m_Phone_Confirm_Input.text))
            {
                m_Phone_SMSBtn_Text.text = StringTable_AMFConfig.instance.GetString(1203006);
                m_Phone_SMSBtn_Text.color = new Color(0.5f, 0.5f, 0.5f);
                m_Phone_SMSBtn.GetComponent<Button>().interactable = false;
                m_Phone_SMSBtn.GetComponent<EventTriggerListener>().enabled = false;
            }
            else
            {
                if (IsSendingSMS)
                {
                    return;
                }
                m_Phone_SMSBtn_Text.color = new Color(1f, 1f, 1f);
                m_Phone_SMSBtn.GetComponent<Button>().interactable = true;
                m_Phone_SMSBtn.GetComponent<EventTriggerListener>().enabled = true;
            }
        });

        // Reads the counter written by the timer thread. At zero it ends the countdown and sets
        // IsOverTime; otherwise it redraws the count.
        Action CountdownCheck = (() =>
        {
            if (!IsStartTimer)
            {
                return;
            }
            if (m_TimeText <= 0)
            {
                IsStartTimer = false;
                IsOverTime = true;
            }
            else
            {
                Register_Phone_CountdownTimeShowControl();
            }
        });

        // IsOverTime stays true until StartTimer or initPhoneRegisterPage clears it, so this block
        // applies the resend state on every frame after expiry. The register button is enabled at
        // a length of VerifyCodeLength or more, so a 7-character code enables it and
        // Register_Phone then rejects it.
        Action checkSMSCodeCheck = (() =>
        {
            if (IsOverTime)
            {
                LoginConfig.IsVerifyCodeStatus = false;
                IsShowCountdownTime = false;
                m_TimeText = SMSTimeLength;
                m_Phone_SMSBtn_Text.text = StringTable_AMFConfig.instance.GetString(1203008);
                m_Phone_SMSBtn_Text.color = new Color(1f, 1f, 1f);
                m_Phone_SMSBtn.GetComponent<Button>().interactable = true;
                m_Phone_SMSBtn.GetComponent<EventTriggerListener>().enabled = true;
            }

            if (string.IsNullOrEmpty(m_Phone_VerifyCode_Input.text) || m_Phone_VerifyCode_Input.text.Length < VerifyCodeLength)
            {
                IsHaveVerifyCode = false;
                m_Phone_RegisterBtn_Text.color = new Color(0.5f, 0.5f, 0.5f);
                m_Phone_RegisterBtn.GetComponent<Button>().interactable = false;
                m_Phone_RegisterBtn.GetComponent<EventTriggerListener>().enabled = false;
            }
            else
            {
                if (IsHaveVerifyCode)
                {
                    return;
                }
                m_Phone_RegisterBtn_Text.color = new Color(1f, 1f, 1f);
                m_Phone_RegisterBtn.GetComponent<Button>().interactable = true;
                m_Phone_RegisterBtn.GetComponent<EventTriggerListener>().enabled = true;
            }
        });

        // CountdownCheck runs before checkSMSCodeCheck, so expiry found this frame switches the
        // button to resend in the same frame.
        if (m_Phone_RegisterPage.activeSelf)
        {
            checkInputFocus();
            checkSMSBtnInteractable();
            CountdownCheck();
            checkSMSCodeCheck();
        }
    }

    private void Update_Email_RegisterPage()
    {
        // Tab moves account, password, confirm, then back to account. With no email field focused
        // it goes to the account field.
        Action checkInputFocus = (() =>
        {
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                if (m_Email_Account_Input.isFocused)
                {
                    m_Email_Password_Input.Select();
                }
                else if (m_Email_Password_Input.isFocused)
                {
                    m_Email_Confirm_Input.Select();
                }
                else if (m_Email_Confirm_Input.isFocused)
                {
                    m_Email_Account_Input.Select();
                }
                else
                {
                    m_Email_Account_Input.Select();
                }
            }
        });

        // Greys and disables the email register button and clears the latch, so the next filled
        // state enables it again.
        Action resetBtn = (() =>
        {
            IsHaveEmailText = false;
            m_Email_RegisterBtn_Text.color = new Color(0.5f, 0.5f, 0.5f);
            m_Email_RegisterBtn.GetComponent<Button>().interactable = false;
            m_Email_RegisterBtn.GetComponent<EventTriggerListener>().enabled = false;
        });

        // Any empty field resets the button. When all three have text, the button is enabled once
        // and the latch then skips the following frames.
        Action checkRegisterBtnInteractable = (() =>
        {
            if (string.IsNullOrEmpty(m_Email_Account_Input.text))
            {
                resetBtn();
                return;
            }
            if (string.IsNullOrEmpty(m_Email_Password_Input.text))
            {
                resetBtn();
                return;
            }
            if (string.IsNullOrEmpty(m_Email_Confirm_Input.text))
            {
                resetBtn();
                return;
            }
            if (IsHaveEmailText)
            {
                return;
            }
            IsHaveEmailText = true;
            m_Email_RegisterBtn_Text.color = new Color(1f, 1f, 1f);
            m_Email_RegisterBtn.GetComponent<Button>().interactable = true;
            m_Email_RegisterBtn.GetComponent<EventTriggerListener>().enabled = true;
        });

        // Runs only while the email page is active.
        if (m_Email_RegisterPage.activeSelf)
        {
            checkInputFocus();
            checkRegisterBtnInteractable();
        }
    }//end Update_Email_RegisterPage
    #endregion
}
