/*
 * Debug console window. It sends typed commands to the zone server and prints the replies in a
 * growing text area. A few commands are handled on the client and change chat settings. Server
 * replies are joined with newlines in a buffer by `HandleEvent` and written to the text once per
 * `Update`. Up/Down arrows go back through earlier commands, and buttons switch message timeouts,
 * the debug text, and clear `PlayerPrefs`.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugCommandUI : UIBase
{
    InputField m_CommandInput;

    RectTransform m_DebugContentRect;
    Text m_DebugContent;

    Text m_TimeoutLabel;
    Button m_TimeoutBtn;

    GameObject m_Enter;

    Text m_DebugLabel;
    Button m_DebugBtn;

    Button m_CleanPrefs;

    public DebugCommandUI() : base(Layer.Third) { }

    /// <summary>
    /// Reply buffer; `HandleEvent` adds to it and `Update` flushes and clears it.
    /// </summary>
    string m_tmpContent = string.Empty;

    List<string> m_preCommandList = new List<string>();
    /// <summary>
    /// History cursor. After each send it is set to `Count`, one past the newest entry.
    /// </summary>
    int m_tmpCommandIndex = -1;

    public override void init()
    {
        m_CommandInput       = UIGameObject.transform.Find("CommandInput").GetComponent<InputField>();

        m_DebugContentRect   = UIGameObject.transform.Find("DebugContent/Text").GetComponent<RectTransform>();
        m_DebugContent       = UIGameObject.transform.Find("DebugContent/Text").GetComponent<Text>();

        m_TimeoutLabel       = UIGameObject.transform.Find("TimeoutGroup/Text").GetComponent<Text>();
        m_TimeoutBtn         = UIGameObject.transform.Find("TimeoutGroup/Button").GetComponent<Button>();

        m_CleanPrefs         = UIGameObject.transform.Find("CleanPlayerPrefs/Button").GetComponent<Button>();

        m_Enter              = UIGameObject.transform.Find("Enter").gameObject;
        EventTriggerListener.Get(m_Enter).onClick += SendCommand;

        Button.ButtonClickedEvent vUnityEvnet = new Button.ButtonClickedEvent();
        vUnityEvnet.AddListener(SwitchTimeoutFunc);

        m_TimeoutBtn.onClick = vUnityEvnet;

        // `SetButton` binds this button and the debug button to their click handlers by path.
        SetButton("CleanPlayerPrefs/Button", out m_CleanPrefs, ClickCleanPlayerPrefs);
        SetButton("DebugGroup/Button", out m_DebugBtn, SwitchDenugFunc);
        m_DebugLabel         = UIGameObject.transform.Find("DebugGroup/Text").GetComponent<Text>();

        m_CommandInput.ActivateInputField();

        // Subscribes to debug replies so `HandleEvent` gets them.
        addEventListener(MessageTypeID.S_ZONE_DEBUG_COMMAND_RESPONSE, this);
    }

    public override void showUI()
    {
        base.showUI();
        m_CommandInput.ActivateInputField();
    }

    public override void Update(float dt)
    {
        // Enter sends from anywhere, while history keys work only when the field has focus.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            SendCommand(null);
        }
        else
        {
            if (m_CommandInput.isFocused)
            {
                // Down moves toward newer entries. At the end it changes nothing. Example with 3
                // entries and the cursor at 3: both checks fail and the field keeps its text.
                if (Input.GetKeyDown(KeyCode.DownArrow)
                    && m_preCommandList.Count > 0)
                {
                    if (m_tmpCommandIndex < m_preCommandList.Count - 1)
                    {
                        m_tmpCommandIndex++;
                    }

                    if (m_tmpCommandIndex < m_preCommandList.Count)
                    {
                        m_CommandInput.text = m_preCommandList[m_tmpCommandIndex];
                        m_CommandInput.MoveTextEnd(false);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.UpArrow)
                    && m_preCommandList.Count > 0)
                {
                    if (m_tmpCommandIndex > 0)
                    {
                        m_tmpCommandIndex--;
                    }

                    m_CommandInput.text = m_preCommandList[m_tmpCommandIndex];
                    m_CommandInput.MoveTextEnd(false);
                }
            }
        }

        if (m_tmpContent != string.Empty)
        {
            SetDebugContent(m_tmpContent);
            m_tmpContent = string.Empty;
        }
    }

    /// <summary>
    /// Empty input is ignored. Every other command goes into the history, whether it runs on the
    /// client or the server.
    /// </summary>
    void SendCommand(GameObject obj)
    {
        if (m_CommandInput.text != string.Empty)
        {
            if (m_CommandInput.text == "checkoverflow")
            {
                ChatRoomUI.checkoverflow = !ChatRoomUI.checkoverflow;
            }
            else if (m_CommandInput.text.Contains("showmax"))
            {
                var temp = m_CommandInput.text;
                // Reads the number after the 7-letter "showmax", so "showmax30" sets 30.
                ChatWindow.showchatmax = int.Parse(temp.Substring(7));
                Debuger.LogWarning(ChatWindow.showchatmax);
            }
            else if (m_CommandInput.text.Contains("eachload"))
            {
                var temp = m_CommandInput.text;
                // Reads the number after the 8-letter "eachload", so "eachload5" sets 5.
                ChatWindow.eachload = int.Parse(temp.Substring(8));
                Debuger.LogWarning(ChatWindow.eachload);
            }
            else
            {
                MessageHandler.instance.send(MessageTypeID.C_ZONE_DEBUG_COMMAND_REQUEST, m_CommandInput.text);
            }
            m_preCommandList.Add(m_CommandInput.text);
            m_CommandInput.text = string.Empty;
            m_CommandInput.ActivateInputField();
            m_tmpCommandIndex = m_preCommandList.Count;
        }
    }

    /// <summary>
    /// Adds a line and resizes the text rect to its preferred height, so the scroll area grows with
    /// the log.
    /// </summary>
    void SetDebugContent(string content)
    {
        if (m_DebugContent.text != string.Empty)
        {
            m_DebugContent.text += "\n";
        }

        m_DebugContent.text += content;

        m_DebugContentRect.sizeDelta = new Vector2(
                m_DebugContentRect.sizeDelta.x,
                LayoutUtility.GetPreferredHeight(m_DebugContent.rectTransform)
            );
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        switch ((MessageTypeID)evt.messageId)
        {
            case MessageTypeID.S_ZONE_DEBUG_COMMAND_RESPONSE:
                if (m_tmpContent != string.Empty)
                {
                    m_tmpContent += "\n";
                }
                m_tmpContent += evt.data.ToString();
                break;
        }

        return true;
    }
    bool debugactive = true;
    /// <summary>
    /// Flips the global timeout switch on `MessageHandler` and shows the new state; the button
    /// offers the opposite action.
    /// </summary>
    void SwitchTimeoutFunc()
    {
        bool enable = !MessageHandler.instance.IsTimeoutEnable;
        MessageHandler.instance.IsTimeoutEnable = enable;
        m_TimeoutLabel.text = "TimeoutState:" + enable.ToString();
        m_TimeoutBtn.GetComponentInChildren<Text>().text = enable ? "Turn off" : "Turn on";
    }
    void SwitchDenugFunc(UnityEngine.Object go)
    {
        debugactive = !debugactive;
        DebugLog.Instance.ActiveDebugText(debugactive);
        m_DebugLabel.text = "DebugState:" + debugactive.ToString();
    }
    void ClickCleanPlayerPrefs(UnityEngine.Object obj)
    {
        Debuger.Log("ClickCleanPlayerPrefs");
        PlayerPrefs.DeleteAll();
    }
}
