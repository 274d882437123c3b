/*
 * Dialog for setting the bank password for the first time, used both during player creation and in
 * the lobby. ClickConfirm checks a game limit and that both fields are filled, then sends the
 * create request that fits the current stage. The matching response comes back through HandleEvent
 * into a static queue, and Update handles one message from it per frame. On success it records in
 * LoginConfig that a password is set and shows a box whose OK closes the dialog; a timed lockout
 * instead shows how long the password stays disabled.
 */
using System;
using System.Collections.Concurrent;
using AMF;
using UnityEngine;
using UnityEngine.UI;

public class CreateBankPasswordUI : UIBase
{
    private GameObject m_CloseBtn;
    private GameObject m_MaskBG;
    private GameObject m_ConfirmBtn;
    private InputField m_Input_Password;
    private InputField m_Input_rePassword;

    public CreateBankPasswordUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        // Children are looked up by fixed paths, so a renamed child in the prefab makes init fail.
        this.m_CloseBtn = this.UIGameObject.transform.Find("CloseBtn").gameObject;
        this.m_MaskBG = this.UIGameObject.transform.Find("BG/Mask").gameObject;
        this.m_ConfirmBtn = this.UIGameObject.transform.Find("ConfirmBtn").gameObject;
        this.m_Input_Password = this.UIGameObject.transform.Find("Input_Password").GetComponent<InputField>();
        this.m_Input_rePassword = this.UIGameObject.transform.Find("Input_rePassword").GetComponent<InputField>();
        EventTriggerListener.Get(this.m_CloseBtn).onClick += this.ClickClose;
        ButtonEffectSoundListener.SetButtonSound(this.m_CloseBtn, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(this.m_MaskBG).onClick += this.ClickClose;
        ButtonEffectSoundListener.SetButtonSound(this.m_MaskBG, EffectSound.UI_Close, EffectSound.None);
        EventTriggerListener.Get(this.m_ConfirmBtn).onClick += this.ClickConfirm;
        // Both the create-player response and the lobby response are subscribed, because
        // ClickConfirm sends one request or the other depending on the stage.
        this.addEventListener(MessageTypeID.S_BANK_CREATE_PASSWORD_RESPONSE, this);
        this.addEventListener(MessageTypeID.S_BANK_CREATE_PASSWORD_INLOBBY_RESPONSE, this);
        // Both fields share one handler, so a change to either field re-uppercases both.
        this.m_Input_Password.onValueChange.AddListener(CheckPasswordUpper);
        this.m_Input_rePassword.onValueChange.AddListener(CheckPasswordUpper);
    }

    public override void showUI()
    {
        // The fields are cleared before the base shows the dialog, so a reopened dialog starts
        // empty.
        this.m_Input_Password.text = string.Empty;
        this.m_Input_rePassword.text = string.Empty;
        base.showUI();
        HotKeyManager.Escmanger.Add(new Action(this.hideUI));
        // Enter runs the same path as the confirm button, and ClickConfirm unbinds it after
        // sending.
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = delegate()
        {
            this.ClickConfirm(null);
            return;
        };
        HotKeyManager.TextInput = true;
    }

    public override void Update(float dt)
    {
        // Queued responses are handled first, on every frame.
        this.MessageQueueHandle();
        // Tab moves from the password field to the repetition field and back; with neither field
        // focused it selects the password field.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (this.m_Input_Password.isFocused)
            {
                this.m_Input_rePassword.Select();
            }
            else if (this.m_Input_rePassword.isFocused)
            {
                this.m_Input_Password.Select();
            }
            else
            {
                this.m_Input_Password.Select();
            }
        }
        if (this.m_Input_Password.isFocused && Input.GetKeyDown(KeyCode.Tab))
        {
            this.m_Input_rePassword.Select();
        }
        if (this.m_Input_rePassword.isFocused && Input.GetKeyDown(KeyCode.Tab))
        {
            this.m_Input_Password.Select();
        }
    }

    private void CheckPasswordUpper(string value)
    {
        // Every field is rewritten whatever the argument, so "ab" typed into either field becomes
        // "AB".
        this.m_Input_Password.text = this.m_Input_Password.text.ToUpper();
        this.m_Input_rePassword.text = this.m_Input_rePassword.text.ToUpper();
    }

    private void ClickClose(object obj)
    {
        // Closing also hides BankUI and SendGiftUI when they exist and are active, and then hides
        // this dialog.
        if (UIManager.instance.IsUIExistAndActive<BankUI>())
        {
            UIManager.instance.HideUI<BankUI>();
        }
        if (UIManager.instance.IsUIExistAndActive<SendGiftUI>())
        {
            UIManager.instance.HideUI<SendGiftUI>();
        }
        this.hideUI();
    }

    private void ClickConfirm(object obj)
    {
        // A configured limit on setting the bank password comes first: the limit message is shown
        // and nothing is sent.
        if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.BANK_SET_PASSWORD))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.BANK_SET_PASSWORD);
        }
        else if (!string.IsNullOrEmpty(this.m_Input_Password.text) && !string.IsNullOrEmpty(this.m_Input_rePassword.text))
        {
            // The create-player stage uses the plain create request and every other stage uses the
            // in-lobby one; both carry an empty old password and the two typed entries.
            if (StageManager.instance.getNowStageType() == StageType.STAGE_CREATE_PLAYER)
            {
                MessageHandler.instance.send(MessageTypeID.C_BANK_CREATE_PASSWORD_REQUEST, new BankRequest(0L, 0L, string.Empty, this.m_Input_Password.text, this.m_Input_rePassword.text), null, true, ModuleIDType.DYNAMIC, TimeoutState.TIMEOUT_NONE, 0f);
                // Enter is unbound after sending, so a second Enter cannot send again.
                HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
            }
            else
            {
                MessageHandler.instance.send(MessageTypeID.C_BANK_CREATE_PASSWORD_INLOBBY_REQUEST, new BankRequest(0L, 0L, string.Empty, this.m_Input_Password.text, this.m_Input_rePassword.text), null, true, ModuleIDType.DYNAMIC, TimeoutState.TIMEOUT_NONE, 0f);
                HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
            }
        }
    }

    private void CreatePasswordCB(object obj)
    {
        this.hideUI();
    }

    /// <summary>
    /// Only queues the event and reports it as handled; MessageQueueHandle, called from Update,
    /// does the UI work.
    /// </summary>
    public override bool HandleEvent(GameEventArgs evt)
    {
        CreateBankPasswordUI.m_MsgQ.Enqueue(evt);
        return true;
    }

    /// <summary>
    /// Handles at most one message per call, and any message other than the two create responses is
    /// dequeued and dropped.
    /// </summary>
    private void MessageQueueHandle()
    {
        if (CreateBankPasswordUI.m_MsgQ.Count == 0)
        {
            return;
        }
        GameEventArgs gameEventArgs = null;
        CreateBankPasswordUI.m_MsgQ.TryDequeue(out gameEventArgs);
        MessageTypeID messageId = (MessageTypeID)gameEventArgs.messageId;
        MessageTypeID messageTypeID = messageId;
        if (messageTypeID != MessageTypeID.S_BANK_CREATE_PASSWORD_RESPONSE)
        {
            if (messageTypeID != MessageTypeID.S_BANK_CREATE_PASSWORD_INLOBBY_RESPONSE)
            {
                return;
            }
        }
        BankResponse bankResponse = gameEventArgs.data as BankResponse;
        // Success needs a non-null response that the error-code manager accepts;
        // LoginConfig.IsSetPassword is set before the success box appears.
        if (bankResponse != null && MessageErrorCodeManager.instance.CheckReturnSucess(bankResponse.errorCode.ToString(), MessageBoxPos.Msg))
        {
            LoginConfig.IsSetPassword = true;
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(StringTable_AMFConfig.instance.GetString(21926), MessageBoxType.BOX_OK, new MessageBoxUI.VoidDelegate(this.CreatePasswordCB), null, null, null, false, null, true, 7f, 548);
        }
        else
        {
            this.CheckBankResponseError(bankResponse);
        }
    }

    /// <summary>
    /// Only the lockout error gets its own window; a null response or any other code returns
    /// quietly. A positive disableTime adds the formatted remaining time on a new line.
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
    /// Static, so all instances share one queue; ConcurrentQueue lets HandleEvent add messages
    /// while Update removes them.
    /// </summary>
    private static ConcurrentQueue<GameEventArgs> m_MsgQ = new ConcurrentQueue<GameEventArgs>();
}
