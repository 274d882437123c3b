/*
 * Dialog that uses up a rename-card item to change the player's name. It starts hidden, checks the
 * length of the typed name locally, then sends the item serial stored by setItemSn together with
 * the name, and shows a waiting indicator until RecvUseChangeNameCard runs. On success the player
 * is told, the OK button returns to login and the window destroys itself; Esc, registered while
 * the window is enabled, also closes it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChangeNameWindow : MonoBehaviour
{
    public Button CancelBtn;
    public Button UseBtn;
    public Button CloseBtn;
    public Button RandomNameBtn;
    public InputField ContentInput;
    private string ItemSn = string.Empty;

    private void Awake()
    {
        // Deactivating in Awake keeps the window hidden until something enables it, and enabling
        // it registers the Esc handler in OnEnable.
        base.gameObject.SetActive(false);
        this.CancelBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.CloseWindow));
        this.CloseBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.CloseWindow));
        this.UseBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.UseButton));
        this.RandomNameBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.RandomName));
        this.ContentInput.text = string.Empty;
        // The regional config switch decides how the random-name button is handled.
        MultiCountry_UIConfig.CreatePlayerUI_RandomNameSwitch(this.RandomNameBtn.gameObject);
    }

    private void OnEnable()
    {
        HotKeyManager.Escmanger.Add(new Action(this.CloseWindow));
    }

    private void OnDisable()
    {
        HotKeyManager.Escmanger.Remove(new Action(this.CloseWindow));
    }

    public void setItemSn(string itemsn)
    {
        this.ItemSn = itemsn;
    }

    private void RandomName()
    {
        // Fills the field with a random name chosen for the player's gender.
        this.ContentInput.text = AnyName_AMFConfig.instance.GetRandomName(User.instance.userData.Gender);
    }

    private void CloseWindow()
    {
        // Esc is unregistered explicitly before the object is destroyed.
        HotKeyManager.Escmanger.Remove(new Action(this.CloseWindow));
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void UseButton()
    {
        if (string.IsNullOrEmpty(this.ContentInput.text))
        {
            string message = StringTable_AMFConfig.instance.GetString(1205001);
            this.SystemWindow(message, MessageBoxType.BOX_OK, null);
            return;
        }
        // A name longer than 12 characters is always rejected.
        if (this.ContentInput.text.Length > 12)
        {
            string message2 = StringTable_AMFConfig.instance.GetString(9000094);
            this.SystemWindow(message2, MessageBoxType.BOX_OK, null);
            return;
        }
        // Names of 7 to 12 characters are weighed: a character whose UTF-8 form takes more than
        // one byte counts 2, any other counts 1, and a total above 12 is rejected. For example, 7
        // ASCII letters weigh 7 and pass, 5 ASCII letters plus 2 multi-byte characters weigh 9 and
        // pass, and 7 multi-byte characters weigh 14 and fail. Names of 6 or fewer characters
        // cannot weigh more than 12, so they skip the loop.
        if (this.ContentInput.text.Length > 6)
        {
            char[] array = this.ContentInput.text.ToCharArray();
            int num = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (System.Text.Encoding.UTF8.GetBytes(array[i].ToString()).Length > 1)
                {
                    num += 2;
                }
                else
                {
                    num++;
                }
            }
            if (num > 12)
            {
                string message3 = StringTable_AMFConfig.instance.GetString(9000094);
                this.SystemWindow(message3, MessageBoxType.BOX_OK, null);
                return;
            }
        }
        this.UseChangeNameCardResponse();
    }

    private void cleanText(object obj)
    {
        this.ContentInput.text = string.Empty;
    }

    private void UseChangeNameCardResponse()
    {
        // The waiting indicator is cleared again at the start of RecvUseChangeNameCard.
        UIManager.instance.SetWaitingUIshow(true, 1, false, 0f);
        CUseChangeNameCardRequest cuseChangeNameCardRequest = new CUseChangeNameCardRequest();
        cuseChangeNameCardRequest.setItemSn(this.ItemSn);
        cuseChangeNameCardRequest.setName(this.ContentInput.text);
        // Both the request id and the expected response id are passed, so the reply is routed to
        // RecvUseChangeNameCard.
        MessageHandler.instance.send(MessageTypeID.C_ZONE_USE_CHANGE_NAME_CARD_REQUEST, MessageTypeID.S_ZONE_USE_CHANGE_NAME_CARD_RESPONSE, cuseChangeNameCardRequest, new VoidDelegate(this.RecvUseChangeNameCard), null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE, 0f);
    }

    private void RecvUseChangeNameCard(object obj)
    {
        UIManager.instance.SetWaitingUIshow(false, 0, false, 0f);
        SUseChangeNameCardResponse susechangeNameCardResponse = obj as SUseChangeNameCardResponse;
        // A missing reply, or one of another type, gets a generic error box.
        if (susechangeNameCardResponse == null)
        {
            this.SystemWindow(StringTable_AMFConfig.instance.GetString(1102023), MessageBoxType.BOX_OK, null);
            return;
        }
        // On failure the error-code manager is left to report the problem, and the window stays
        // open.
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(susechangeNameCardResponse.getErrorCode().ToString(), MessageBoxPos.ToLobby))
        {
            return;
        }
        string message = StringTable_AMFConfig.instance.GetString(6010501);
        MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
        // OK sends the player back to login; the window closes straight away, without waiting for
        // OK.
        ui.ShowSystemWindow(message, MessageBoxType.BOX_OK, new MessageBoxUI.VoidDelegate(MessageHandler.instance.ClickBackToLogin), null, null, null, false, null, true, 7f, 548);
        this.CloseWindow();
    }

    private void SystemWindow(string msg, MessageBoxType type = MessageBoxType.BOX_OK, MessageBoxUI.VoidDelegate okBtnCallback = null)
    {
        MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI>();
        ui.ShowSystemWindow(msg, type, okBtnCallback, null, null, null, false, null, true, 7f, 548);
    }
}
