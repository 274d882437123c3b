/*
 * Runs the lobby dialog for changing the bank password. init binds the close, mask, confirm and
 * forgot-password controls and subscribes to the change-password response. showUI resets the three
 * fields and installs the Esc and Enter hotkeys, and ClickConfirm sends the current, new and
 * repeated password to the server. The reply reaches HandleEvent, which only puts it in a static
 * queue; Update takes one message per frame and either shows a success box that closes the dialog
 * or, for a timed lockout, shows how long the password stays disabled.
 */
using System;
using System.Collections.Concurrent;
using AMF;
using UnityEngine;
using UnityEngine.UI;

public class ChangeBankPasswordUI : UIBase
{
    private GameObject m_CloseBtn;
    private GameObject m_MaskBG;
    private GameObject m_ConfirmBtn;
    private GameObject m_ForgetPasswordBtn;
    /// <summary>
    /// The three fields are, in tab order, the current password, the new password and its
    /// repetition; all three are kept in upper case by CheckPasswordUpper.
    /// </summary>
    private InputField m_Input_prePassword;
    private InputField m_Input_Password;
    private InputField m_Input_rePassword;

    public ChangeBankPasswordUI() : base(Layer.Third)
    {
    }

    /// <summary>
    /// Children are looked up by fixed paths, so a renamed child in the prefab makes Find return
    /// null and init fails. The mask behind the dialog closes it just like the close button, but
    /// plays no selection sound.
    /// </summary>
    public override void init()
    {
        this.m_CloseBtn = this.UIGameObject.transform.Find("CloseBtn").gameObject;
        this.m_MaskBG = this.UIGameObject.transform.Find("BG/Mask").gameObject;
        this.m_ConfirmBtn = this.UIGameObject.transform.Find("ConfirmBtn").gameObject;
        this.m_ForgetPasswordBtn = this.UIGameObject.transform.Find("ForgetPasswordBtn").gameObject;
        this.m_Input_prePassword = this.UIGameObject.transform.Find("Input_prePassword").GetComponent<InputField>();
        this.m_Input_Password = this.UIGameObject.transform.Find("Input_Password").GetComponent<InputField>();
        this.m_Input_rePassword = this.UIGameObject.transform.Find("Input_rePassword").GetComponent<InputField>();
        EventTriggerListener.Get(this.m_CloseBtn).onClick += this.ClickClose;
        ButtonEffectSoundListener.SetButtonSound(this.m_CloseBtn, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(this.m_MaskBG).onClick += this.ClickClose;
        ButtonEffectSoundListener.SetButtonSound(this.m_MaskBG, EffectSound.UI_Close, EffectSound.None);
        EventTriggerListener.Get(this.m_ConfirmBtn).onClick += this.ClickConfirm;
        EventTriggerListener.Get(this.m_ForgetPasswordBtn).onClick += this.ClickForgetPassword;
        // Without this subscription the change-password response never reaches HandleEvent.
        this.addEventListener(MessageTypeID.S_BANK_CHANGE_PASSWORD_INLOBBY_RESPONSE, this);
        // All three fields share one handler, so typing in any field re-uppercases every field.
        this.m_Input_prePassword.onValueChange.AddListener(CheckPasswordUpper);
        this.m_Input_Password.onValueChange.AddListener(CheckPasswordUpper);
        this.m_Input_rePassword.onValueChange.AddListener(CheckPasswordUpper);
    }

    public override void showUI()
    {
        // The fields are cleared before the base shows the dialog, so a reopened dialog never
        // shows the previous entry.
        this.m_Input_prePassword.text = string.Empty;
        this.m_Input_Password.text = string.Empty;
        this.m_Input_rePassword.text = string.Empty;
        base.showUI();
        // Delegate equality compares method and target, so the fresh Action created in hideUI
        // matches this one when it is removed.
        HotKeyManager.Escmanger.Add(new Action(this.hideUI));
        // Enter runs the same path as the confirm button; ClickConfirm clears this binding after
        // sending, so a second Enter does not send again.
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = delegate()
        {
            this.ClickConfirm(null);
            return;
        };
        HotKeyManager.TextInput = true;
        // The forgot-password button is hidden when the regional config returns 1; any other value
        // leaves its active state unchanged.
        if (this.m_ForgetPasswordBtn != null && MultiCountry_UIConfig.Register_Phone_Email_Switch() == 1)
        {
            this.m_ForgetPasswordBtn.SetActive(false);
        }
    }

    public override void hideUI()
    {
        base.hideUI();
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Close, false, 0f, 0.8f);
        HotKeyManager.Escmanger.Remove(new Action(this.hideUI));
    }

    public override void Update(float dt)
    {
        // Queued responses are handled before the visibility check, so a response that arrives
        // after the dialog is hidden is still consumed.
        this.MessageQueueHandle();
        if (!UIManager.instance.IsUIExistAndActive<ChangeBankPasswordUI>())
        {
            return;
        }
        // Tab moves from the current field to the new field, then to the repeated field and back
        // to the current one; with no field focused it starts at the current-password field.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (this.m_Input_prePassword.isFocused)
            {
                this.m_Input_Password.Select();
            }
            else if (this.m_Input_Password.isFocused)
            {
                this.m_Input_rePassword.Select();
            }
            else if (this.m_Input_rePassword.isFocused)
            {
                this.m_Input_prePassword.Select();
            }
            else
            {
                this.m_Input_prePassword.Select();
            }
        }
    }

    /// <summary>
    /// The argument is ignored and every field is rewritten, so typing "ab" into any field leaves
    /// it as "AB".
    /// </summary>
    private void CheckPasswordUpper(string value)
    {
        this.m_Input_prePassword.text = this.m_Input_prePassword.text.ToUpper();
        this.m_Input_Password.text = this.m_Input_Password.text.ToUpper();
        this.m_Input_rePassword.text = this.m_Input_rePassword.text.ToUpper();
    }

    private void ClickClose(object obj)
    {
        this.hideUI();
    }

    private void ClickConfirm(object obj)
    {
        // Nothing is sent unless all three fields hold text; this method does not check whether
        // the new and repeated passwords match, since both go to the server.
        if (string.IsNullOrEmpty(this.m_Input_prePassword.text) || string.IsNullOrEmpty(this.m_Input_Password.text) || string.IsNullOrEmpty(this.m_Input_rePassword.text))
        {
            return;
        }
        MessageHandler.instance.send(MessageTypeID.C_BANK_CHANGE_PASSWORD_INLOBBY_REQUEST, new BankRequest(0L, 0L, this.m_Input_prePassword.text, this.m_Input_Password.text, this.m_Input_rePassword.text), null, true, ModuleIDType.DYNAMIC, TimeoutState.TIMEOUT_NONE, 0f);
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
    }

    private void ClickForgetPassword(object obj)
    {
        // The forgot-password dialog loads asynchronously, and this dialog hides only in the
        // callback, once the other dialog is ready.
        UIManager.instance.AsyShowUI<ForgetPasswordUI>(delegate(UIBase o)
        {
            this.hideUI();
            return;
        }, false, new object[0]);
    }

    /// <summary>
    /// OK callback of the success box; it closes the dialog.
    /// </summary>
    private void CreatePasswordCB(object obj)
    {
        this.hideUI();
    }

    /// <summary>
    /// Only queues the event and reports it as handled; all UI work happens later in
    /// MessageQueueHandle, called from Update.
    /// </summary>
    public override bool HandleEvent(GameEventArgs evt)
    {
        ChangeBankPasswordUI.m_MsgQ.Enqueue(evt);
        return true;
    }

    /// <summary>
    /// Handles at most one message per call, and any message other than the change-password
    /// response is dequeued and dropped. Success requires a non-null BankResponse whose error code
    /// the error-code manager accepts; otherwise the response, which may be null, goes to
    /// CheckBankResponseError.
    /// </summary>
    private void MessageQueueHandle()
    {
        if (ChangeBankPasswordUI.m_MsgQ.Count == 0)
        {
            return;
        }
        GameEventArgs gameEventArgs = null;
        ChangeBankPasswordUI.m_MsgQ.TryDequeue(out gameEventArgs);
        MessageTypeID messageId = (MessageTypeID)gameEventArgs.messageId;
        if (messageId != MessageTypeID.S_BANK_CHANGE_PASSWORD_INLOBBY_RESPONSE)
        {
            return;
        }
        BankResponse bankResponse = gameEventArgs.data as BankResponse;
        if (bankResponse != null && MessageErrorCodeManager.instance.CheckReturnSucess(bankResponse.errorCode.ToString(), MessageBoxPos.Msg))
        {
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6008201), MessageBoxType.BOX_OK, new MessageBoxUI.VoidDelegate(this.CreatePasswordCB), null, null, null, false, null, true, 7f, 548);
        }
        else
        {
            this.CheckBankResponseError(bankResponse);
        }
    }

    /// <summary>
    /// Only the lockout error gets a window of its own; a null response or any other code returns
    /// without showing anything here. When disableTime is positive, the formatted remaining time is
    /// added on a new line; otherwise the lockout text is shown alone.
    /// </summary>
    private void CheckBankResponseError(BankResponse res)
    {
        if (res == null)
        {
            return;
        }
        MessageErrorCode errorCode = (MessageErrorCode)res.errorCode;
        if (errorCode != MessageErrorCode.PASSWORD_ERROR_DISABLE_TIME)
        {
            return;
        }
        string str = StringTable_AMFConfig.instance.GetString(11217);
        if (res.disableTime > 0L)
        {
            str = str + "\n" + TimerManager.instance.TransStringTimeTotal(res.disableTime, 10000);
        }
        MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
        ui.ShowLobbyWindow(str, MessageBoxType.BOX_OK, null, null, null, null, false);
    }

    /// <summary>
    /// Static, so every instance of this dialog shares one queue; ConcurrentQueue lets HandleEvent
    /// add messages while Update removes them.
    /// </summary>
    private static ConcurrentQueue<GameEventArgs> m_MsgQ = new ConcurrentQueue<GameEventArgs>();
}
