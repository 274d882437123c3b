/*
 * Shows a small fading overlay with recent chat lines while the full chat window is closed and
 * reminders are on. ReceiverMessage colors and formats each incoming line and keeps at most
 * keepMsgCount of them. CheckShowCount then reveals the lines one at a time through
 * TimedDisplayMsg. Once every kept line is shown, DelayTimer waits and then starts FadeOut, which
 * either resets everything or fades back in if new lines arrived. The coroutines share the state
 * field and the isReset and isReceiveMsg flags, polling the flags each frame to stop early, and
 * they all run on the chatMsg component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AMF;
using AMF.Chat;
using DataStruct;
using ProtocolBufferSerialize;
using UnityEngine;
using UnityEngine.UI;

public class RemindChatWindow : UIBase
{
    private GameObject m_gChatWindow;
    public CanvasGroup canvasGroup;
    public RectTransform transparentBG;
    public Text chatMsg;
    /// <summary>
    /// STANDBY is the hidden resting state that ResetUI returns to, and showUI starts a fade-in
    /// only from it.
    /// </summary>
    private enum FadeState
    {
        STANDBY,
        FADEIN,
        FADEIN_DONE,
        FADEOUT
    }
    private FadeState state;
    /// <summary>
    /// Number of leading entries from receiverMsgList currently written into chatMsg.
    /// </summary>
    private int showCount;
    private float delayTime;
    /// <summary>
    /// Set by ResetUI so running fade and delay coroutines stop; showUI clears it.
    /// </summary>
    private bool isReset;
    /// <summary>
    /// True while lines are still being revealed. DelayTimer stops when it sees the flag, and
    /// FadeOut fades back in.
    /// </summary>
    private bool isReceiveMsg;
    private RemindChatWindowData data;
    private string showMsg = string.Empty;
    public List<string> receiverMsgList = new List<string>();

    public static bool IsChatRemind = true;

    public RemindChatWindow() : base(Layer.First)
    {
    }

    public override void init()
    {
        m_gChatWindow = UIGameObject;
        m_gChatWindow.transform.SetSiblingIndex(0);
        canvasGroup = m_gChatWindow.transform.GetComponent<CanvasGroup>();
        transparentBG = m_gChatWindow.transform.Find("Background").GetComponent<RectTransform>();
        chatMsg = m_gChatWindow.transform.Find("Background/Text").GetComponent<Text>();
        data = m_gChatWindow.transform.GetComponent<RemindChatWindowData>();
    }

    public override void showUI()
    {
        base.showUI();
        m_gChatWindow.transform.SetSiblingIndex(0);
        // Nothing is shown while the full chat window is open or reminders are off.
        if (ChatWindow.isOpen == true || IsChatRemind == false)
            return;
        isReset = false;
        switch (state)
        {
            case FadeState.STANDBY:
                state = FadeState.FADEIN;
                chatMsg.StartCoroutine(FadeIn(data.fadeDuring));
                break;
            case FadeState.FADEIN:
                break;
            // Already fully visible, so zeroing delayTime restarts the wait before fading out.
            case FadeState.FADEIN_DONE:
                delayTime = 0;
                break;
            case FadeState.FADEOUT:
                break;
        }
    }

    public void ResetUI()
    {
        // Returns the overlay to its hidden resting state with no lines; FadeOut also calls this
        // when it finishes.
        isReset = true;
        canvasGroup.alpha = 0;
        state = FadeState.STANDBY;
        delayTime = 0;
        showCount = 0;
        receiverMsgList.Clear();
        transparentBG.sizeDelta = new Vector2(transparentBG.sizeDelta.x, 0);
    }

    public string GetRecentChatMsg(string p_listener, string p_sender, string p_msg, string p_colorKey = "#ffffff", ChatRoomType p_type = ChatRoomType.PUBLIC)
    {
        if (ChatWindow.isOpen == true || IsChatRemind == false)
        {
            return string.Empty;
        }
        // The sender must contain '#'. Text before it becomes the name, and the rest, including
        // '#', is drawn smaller in its own color; for example, abc#12 gives abc and #12. Without
        // '#', an empty string comes back and no line is added.
        int index = p_sender.IndexOf('#');
        if (index < 0)
            return string.Empty;
        string name = p_sender.Substring(0, index);
        string code = p_sender.Substring(index);
        // With a font size of 24, the code part is drawn at size 18.
        string size = (chatMsg.fontSize * 0.75f).ToString();
        string resultMsg = string.Empty;

        // Strips bold, italic, size, color, material and quad tags so only the wrapping color
        // applies. The second pass removes opening fragments that had no closing '>' for the regex
        // to match.
        p_msg = Regex.Replace(p_msg, "<b>|</b>|<i>|</i>|<size=.*?>|</size>|<size>|<color=.*?>|</color>|<color>|<material=.*?>|</material>|<quad.*?/>", string.Empty);
        p_msg = p_msg.Replace("<size=", string.Empty).Replace("<color=", string.Empty).Replace("<material=", string.Empty);
        // Private lines take their layout from the string table, with the same six arguments in
        // the same order.
        if (p_type != ChatRoomType.PRIVATE)
            resultMsg = string.Format(@"<color={0}>【{1}】{2}<color=#83fff1><size={3}>{4}</size></color>：{5}</color>", p_colorKey, p_listener, name, size, code, p_msg);
        else
            resultMsg = string.Format(StringTable_AMFConfig.instance.GetString(6010329), p_colorKey, p_listener, name, size, code, p_msg);
        return resultMsg;
    }

    private IEnumerator FadeIn(float during)
    {
        // Alpha rises by 1/during per second, so with during 0.3 the fade takes about 0.3 seconds.
        yield return new WaitForEndOfFrame();
        while (canvasGroup.alpha < 1f)
        {
            canvasGroup.alpha += (1f / during) * Time.deltaTime;
            yield return new WaitForEndOfFrame();
            // A reset stops the fade without reaching FADEIN_DONE.
            if (isReset == true)
                yield break;
        }
        canvasGroup.alpha = 1f;
        state = FadeState.FADEIN_DONE;
    }

    private IEnumerator FadeOut(float during)
    {
        yield return new WaitForEndOfFrame();
        while (canvasGroup.alpha > 0f)
        {
            canvasGroup.alpha -= (1f / during) * Time.deltaTime;
            yield return new WaitForEndOfFrame();
            // A new message during fade-out fades the overlay back in instead of finishing the fade.
            if (isReset == true)
            {
                ResetUI();
                yield break;
            }
            if (isReceiveMsg == true)
            {
                state = FadeState.FADEIN;
                chatMsg.StartCoroutine(FadeIn(during));
                yield break;
            }
        }
        // Fully faded, so the lines are cleared and the state returns to STANDBY.
        ResetUI();
    }

    public void ReceiverMessage(string p_listener, string p_senderName, string p_msg, ChatRoomType p_type)
    {
        // Private and service messages replace the listener label with string-table text, while
        // other room types keep the caller's label. Unlisted room types stay white.
        string msgColor = "#ffffff";
        switch (p_type)
        {
            case ChatRoomType.PUBLIC:
                msgColor = data.publicColorKey;
                break;
            case ChatRoomType.PRIVATE:
                p_listener = StringTable_AMFConfig.instance.GetString(30100);
                msgColor = data.privateColorKey;
                break;
            case ChatRoomType.GROUPS:
                msgColor = data.groupColorKey;
                break;
            case ChatRoomType.SERVICE:
                p_listener = StringTable_AMFConfig.instance.GetString(30103);
                msgColor = data.serviceColorKey;
                break;
        }

        // Stickers appear as a fixed string-table text instead of their raw content.
        if (StickerManager.IsSticker(p_msg) == true)
        {
            p_msg = StringTable_AMFConfig.instance.GetString(6010316);
        }
        string recentMsg = GetRecentChatMsg(p_listener, p_senderName, p_msg, msgColor, p_type);
        if (string.IsNullOrEmpty(recentMsg) == false)
            receiverMsgList.Add(recentMsg);
        // When over the limit, the oldest line is dropped and showCount drops with it, so the same
        // later lines stay counted as shown. For example, with 9 kept and all shown, a tenth line
        // removes the first, showCount goes from 9 to 8, and CheckShowCount reveals the new ninth
        // line.
        if (receiverMsgList.Count > data.keepMsgCount)
        {
            showCount--;
            receiverMsgList.RemoveAt(0);
        }
        CheckShowCount();
    }

    private void CheckShowCount()
    {
        // Each call reveals one more line and schedules the next check, so lines appear one per
        // showNextDuring. When all lines are shown, the fade-out timer starts instead.
        if(showCount < receiverMsgList.Count)
        {
            isReceiveMsg = true;
            delayTime = 0;
            showCount++;
            chatMsg.StartCoroutine(TimedDisplayMsg());
        }
        else
        {
            isReceiveMsg = false;
            chatMsg.StartCoroutine(DelayTimer());
        }
    }

    private IEnumerator TimedDisplayMsg()
    {
        string showText = string.Empty;
        // Rebuilds the text from the first showCount lines, with a newline after each line except
        // the list's last entry.
        for (int i = 0; i < showCount; i++)
        {
            showText += receiverMsgList[i];
            if (i != receiverMsgList.Count - 1)
                showText += "\n";
        }
        chatMsg.text = showText;
        yield return new WaitForSeconds(data.showNextDuring);
        // The background follows the text height but is capped at bgLimitHeight; for example, text
        // 300 high with a limit of 230 gives 230.
        transparentBG.sizeDelta = new Vector2(transparentBG.sizeDelta.x, (chatMsg.rectTransform.sizeDelta.y < data.bgLimitHeight ? chatMsg.rectTransform.sizeDelta.y : data.bgLimitHeight));
        CheckShowCount();
    }

    private IEnumerator DelayTimer()
    {
        // Counts up to waitingFadeOutTime seconds. showUI and CheckShowCount zero delayTime to
        // extend the wait, and a new line or a reset ends this timer.
        while (delayTime < data.waitingFadeOutTime)
        {
            delayTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
            if (isReceiveMsg == true || isReset == true)
                yield break;
        }
        chatMsg.StartCoroutine(FadeOut(data.fadeDuring));
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        // Accepts every event without acting on it.
        return true;
    }
}
