using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box. One box serves the whole game: ShowSystemWindow shows a message over every
/// screen, ShowLobbyWindow and ShowChatWindow in the lobby's and the chat's frame, and
/// ShowCustomWindow with the caller's own button texts. The prefab holds a frame for each of
/// System, Lobby and Chat, and in each a window for each MessageBoxType, named by the type's string
/// value (Window_OK, Window_YesNo, ...), with its Text, its buttons (OKBtn, or YesBtn and NoBtn)
/// and a CloseBtn. A new message replaces the one shown. A button closes the box and then calls
/// its callback with the box's param; the close button, Esc and the end of a countdown call the
/// close callback.
/// </summary>
public class MessageBoxUI : UIBase, EnterInterface
{
    public delegate void VoidDelegate(object obj);

    private const string SystemFrame = "System";

    private const string LobbyFrame = "Lobby";

    private const string ChatFrame = "Chat";

    private static readonly string[] Frames = { SystemFrame, LobbyFrame, ChatFrame };

    private VoidDelegate m_Callback;

    private VoidDelegate m_YesCallback;

    private VoidDelegate m_NoCallback;

    private VoidDelegate m_CloseCallback;

    private object m_Param;

    private bool m_TwoButtons;

    private bool m_EnterPress;

    private bool m_EscClose;

    private bool m_IsCountDown;

    private float m_RemainTime;

    private GameObject m_Window;

    public MessageBoxUI() : base(Layer.First)
    {
    }

    public override void init()
    {
        foreach (string frame in Frames)
        {
            foreach (MessageBoxType type in Enum.GetValues(typeof(MessageBoxType)))
            {
                string path = WindowPath(frame, type);
                Button button;
                if (IsTwoButtons(type))
                {
                    SetButton(path + "/YesBtn", out button, ClickYes, EffectSound.UI_Confirm);
                    SetButton(path + "/NoBtn", out button, ClickNo, EffectSound.UI_Close);
                }
                else
                {
                    SetButton(path + "/OKBtn", out button, ClickOK, EffectSound.UI_Confirm);
                }

                SetButton(path + "/CloseBtn", out button, ClickClose, EffectSound.UI_Close);
                GetUIComponent<GameObject>(path).SetActive(false);
            }
        }
    }

    /// <summary>
    /// A message over every screen. A disconnect box (BOX_Disconnect_*) takes the string-table id
    /// of its text as content. textWidth sets the width of the text.
    /// </summary>
    public void ShowSystemWindow(string content, MessageBoxType type, VoidDelegate callback = null,
        VoidDelegate yesCallback = null, VoidDelegate noCallback = null, object param = null,
        bool isCountDown = false, VoidDelegate closeCallback = null, bool KeepUIEvent = true,
        float duringTime = 7f, int textWidth = 548)
    {
        Show(SystemFrame, content, type, null, null, callback, yesCallback, noCallback, param, isCountDown, true,
            closeCallback, KeepUIEvent, false, true, duringTime, textWidth);
    }

    public void ShowLobbyWindow(string content, MessageBoxType type, VoidDelegate callback = null,
        VoidDelegate yesCallback = null, VoidDelegate noCallback = null, object param = null,
        bool isCountDown = false)
    {
        Show(LobbyFrame, content, type, null, null, callback, yesCallback, noCallback, param, isCountDown, true,
            null, true, false, true, 7f, 0);
    }

    public void ShowChatWindow(string content, MessageBoxType type, VoidDelegate callback = null,
        VoidDelegate yesCallback = null, VoidDelegate noCallback = null, object param = null,
        bool isCountDown = false)
    {
        Show(ChatFrame, content, type, null, null, callback, yesCallback, noCallback, param, isCountDown, true,
            null, true, false, true, 7f, 0);
    }

    /// <summary>
    /// A system box with the caller's button texts: yesText on the first button (OKBtn of a
    /// one-button box, YesBtn of a two-button one), noText on the second; null keeps the prefab's
    /// text. The close button shows only with showCloseBtn. With enterPress, Enter presses the first
    /// button; with escClose, Esc closes the box; without it Esc does nothing while the box is up.
    /// </summary>
    public void ShowCustomWindow(string content, MessageBoxType type, string yesText, string noText,
        VoidDelegate callback = null, VoidDelegate yesCallback = null, VoidDelegate noCallback = null,
        object param = null, bool isCountDown = false, bool showCloseBtn = false,
        VoidDelegate closeCallback = null, bool KeepUIEvent = true, bool enterPress = false,
        bool escClose = false, float duringTime = 7f)
    {
        Show(SystemFrame, content, type, yesText, noText, callback, yesCallback, noCallback, param, isCountDown,
            showCloseBtn, closeCallback, KeepUIEvent, enterPress, escClose, duringTime, 0);
    }

    /// <summary>
    /// Reminds the player that no bank password is set yet, with the bank's own prompt; Yes opens
    /// the screen that creates one.
    /// </summary>
    public void ShowCreateBankPasswordRemind()
    {
        ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1204008), MessageBoxType.BOX_YES_SKIP, null,
            delegate { UIManager.instance.ShowUI<CreateBankPasswordUI>(); });
    }

    /// <summary>
    /// keepUIEvent false drops the Esc handlers of the screens under the box, for a box whose answer
    /// leaves them. isCountDown closes the box after duringTime seconds.
    /// </summary>
    private void Show(string frame, string content, MessageBoxType type, string yesText, string noText,
        VoidDelegate callback, VoidDelegate yesCallback, VoidDelegate noCallback, object param, bool isCountDown,
        bool showCloseBtn, VoidDelegate closeCallback, bool keepUIEvent, bool enterPress, bool escClose,
        float duringTime, int textWidth)
    {
        int stringId;
        if ((type == MessageBoxType.BOX_Disconnect_OK || type == MessageBoxType.BOX_Disconnect_2btn) &&
            int.TryParse(content, out stringId))
        {
            content = StringTable_AMFConfig.instance.GetString(stringId);
        }

        m_Callback = callback;
        m_YesCallback = yesCallback;
        m_NoCallback = noCallback;
        m_CloseCallback = closeCallback;
        m_Param = param;
        m_TwoButtons = IsTwoButtons(type);
        m_EnterPress = enterPress;
        m_EscClose = escClose;
        m_IsCountDown = isCountDown;
        m_RemainTime = duringTime;

        if (m_Window != null)
        {
            m_Window.SetActive(false);
        }

        foreach (string f in Frames)
        {
            GetUIComponent<GameObject>(f).SetActive(f == frame);
        }

        string path = WindowPath(frame, type);
        m_Window = GetUIComponent<GameObject>(path);
        Text text = GetUIComponent<Text>(path + "/Text");
        text.text = content;
        if (textWidth > 0)
        {
            text.rectTransform.sizeDelta = new Vector2(textWidth, text.rectTransform.sizeDelta.y);
        }

        SetButtonText(path + (m_TwoButtons ? "/YesBtn/Text" : "/OKBtn/Text"), yesText);
        if (m_TwoButtons)
        {
            SetButtonText(path + "/NoBtn/Text", noText);
        }

        GetUIComponent<GameObject>(path + "/CloseBtn").SetActive(showCloseBtn);
        m_Window.SetActive(true);

        if (!keepUIEvent)
        {
            HotKeyManager.Escmanger.Clear();
        }

        HotKeyManager.Escmanger.Remove(Esc);
        HotKeyManager.Escmanger.Add(Esc);
        HotKeyManager.HotkeyObjList.Remove(this);
        if (enterPress)
        {
            HotKeyManager.HotkeyObjList.Add(this);
        }

        HotKeyManager.MsgEsc = true;
        showUI();
    }

    public override void hideUI()
    {
        base.hideUI();
        m_IsCountDown = false;
        HotKeyManager.Escmanger.Remove(Esc);
        HotKeyManager.HotkeyObjList.Remove(this);
        HotKeyManager.MsgEsc = false;
    }

    public override void Update(float dt)
    {
        if (m_IsCountDown && !IsHide())
        {
            m_RemainTime -= dt;
            if (m_RemainTime <= 0f)
            {
                Close(m_CloseCallback);
            }
        }
    }

    public void Enter()
    {
        if (m_EnterPress)
        {
            Close(m_TwoButtons ? m_YesCallback : m_Callback);
        }
    }

    private void Esc()
    {
        if (m_EscClose)
        {
            Close(m_CloseCallback);
        }
    }

    private void ClickOK(GameObject go)
    {
        Close(m_Callback);
    }

    private void ClickYes(GameObject go)
    {
        Close(m_YesCallback);
    }

    private void ClickNo(GameObject go)
    {
        Close(m_NoCallback);
    }

    private void ClickClose(GameObject go)
    {
        Close(m_CloseCallback);
    }

    /// <summary>
    /// The box closes first, so that the callback may show the next message.
    /// </summary>
    private void Close(VoidDelegate callback)
    {
        object param = m_Param;
        hideUI();
        if (callback != null)
        {
            callback(param);
        }
    }

    private void SetButtonText(string path, string text)
    {
        if (text != null)
        {
            GetUIComponent<Text>(path).text = text;
        }
    }

    private static bool IsTwoButtons(MessageBoxType type)
    {
        return type == MessageBoxType.BOX_YES_NO || type == MessageBoxType.BOX_YES_SKIP ||
               type == MessageBoxType.BOX_Custom_2btn || type == MessageBoxType.BOX_Disconnect_2btn;
    }

    private static string WindowPath(string frame, MessageBoxType type)
    {
        return frame + "/" + CommonFunc.GetStringValue(type);
    }
}
