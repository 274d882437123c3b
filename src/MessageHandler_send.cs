/*
 * The outgoing request API. Each send overload refuses to send when the socket is down or the key
 * exchange has not finished. Otherwise it registers a timeout record keyed by the sent id, unless
 * IsIndependentMsg exempts that id, adds an optional waiting-UI entry, adds receive listeners, and
 * calls messageSend. Only the first pending request per sent id is tracked; repeating the send
 * while one is pending keeps the original timer and callback. Send and Send<T> wrap the callback
 * form so a coroutine can yield on a request. RemoveTimeoutCB and RemoveTimeoutCallbackBySendID
 * cancel pending records, usually once a reply arrives.
 */
using UnityEngine;

public partial class MessageHandler : MonoBehaviour
{
    /// <summary>
    /// 傳送訊息時的基本類
    /// </summary>

    public class Send<T> : Send
    {
        /// <summary>
        /// Casts whatever was stored. After a timeout that is the sent message, so a T that does
        /// not match its type throws InvalidCastException. A null result gives null for a reference
        /// T.
        /// </summary>
        public T result { get { return (T)base.result; } }
        public Send(MessageTypeID msgTypeIDSend, MessageTypeID msgTypeIDReceive, object message, bool needShowWaitUI = false, ModuleIDType mid = ModuleIDType.DYNAMIC, string gameTypeMID = "", TimeoutState timeoutState = TimeoutState.TIMEOUT_NONE, float timeout = 0f)
            : base(msgTypeIDSend, msgTypeIDReceive, message, needShowWaitUI, mid, gameTypeMID, timeoutState, timeout) { }
    }

    /// <summary>
    /// Lets a coroutine yield on a request until a reply arrives. Timeout is passed as the receive
    /// callback too, so when the timeout callback fires, keepWaiting also ends; then result holds
    /// the sent message, not a reply. When the send is refused, waiting ends at once with a null
    /// result.
    /// </summary>
    public class Send : CustomYieldInstruction
    {
        /// <summary>
        /// Becomes true once either callback runs or the send is refused.
        /// </summary>
        bool received = false;

        public object result {
            get; private set;
        }

        public override bool keepWaiting {
            get { return !received; }
        }

        public Send(MessageTypeID msgTypeIDSend, MessageTypeID msgTypeIDReceive, object message, bool needShowWaitUI = false, ModuleIDType mid = ModuleIDType.DYNAMIC, string gameTypeMID = "", TimeoutState timeoutState = TimeoutState.TIMEOUT_NONE, float timeout = 0f)
        {
            // If send returns false (not connected or key exchange not done), neither callback
            // ever runs, so waiting ends at once and result stays null.
            if (!instance.send(msgTypeIDSend, msgTypeIDReceive, message,
                (object r) => { result = r; received = true; },
                (object r) => { result = r; received = true; },
                needShowWaitUI, mid, gameTypeMID, timeoutState, timeout))
                received = true;
        }
    }

    /// <summary>
    /// 送Request
    /// </summary>
    /// <param name="msgTypeID">Message type I.</param>
    /// <param name="message">傳遞的Parameter</param>
    /// <param name="cb">Time out callback</param>
    public bool send(MessageTypeID msgTypeID, object message, VoidDelegate timeoutCB = null, bool needShowWaitUI = false, ModuleIDType mid = ModuleIDType.DYNAMIC, TimeoutState timeoutState = TimeoutState.TIMEOUT_NONE, float timeout = 0f)
    {
        // Both refusals log the same text and return false before anything is registered.
        if (!MessageAction.IsConnected())
        {
            Debuger.LogError("Socket connect failed!!");
            return false;
        }

        if (!MessageAction.IsKeyChangeCompleted())
        {
            Debuger.LogError("Socket connect failed!!");
            return false;
        }

        // Ids that IsIndependentMsg reports as independent skip both the timeout record and the
        // waiting UI.
        if (!IsIndependentMsg(msgTypeID))
        {
            lock (m_dicMsgTimeoutCB)
            {
                // If a record for this id already exists, the new timeout callback, message and
                // countdown are ignored.
                if (!m_dicMsgTimeoutCB.ContainsKey(msgTypeID))
                    m_dicMsgTimeoutCB.Add(msgTypeID, new TimeoutCallbackData(timeoutCB, message, timeout, msgTypeID, MessageTypeID.NONE, timeoutState));
            }

            lock (WaitingUI.WaittingUI_List)
            {
                // A waiting entry is added only when requested and when WaitingUI.always_show is
                // off.
                if (!WaitingUI.WaittingUI_List.ContainsKey(msgTypeID) && needShowWaitUI 
                    && !WaitingUI.always_show)
                    WaitingUI.WaittingUI_List.Add(msgTypeID, string.Empty);
            }
        }

        messageSend(msgTypeID, message, mid);
        return true;
    }

    /// <summary>
    /// 送Request with Service specific data diversion
    /// </summary>
    /// <param name="msgTypeIDSend">Message type I.</param>
    /// <param name="message">傳遞的Parameter</param>
    /// <param name="gameTypeMID">Service specific data diversion</param>
    /// <param name="cb">Time out callback</param>
    public void sendByGameType(MessageTypeID msgTypeID, object message, string gameTypeMID, ModuleIDType mid = ModuleIDType.GAME_TYPE_ONLY, VoidDelegate timeoutCB = null, bool needShowWaitUI = false, TimeoutState timeoutState = TimeoutState.TIMEOUT_NONE, float timeout = 0f)
    {
        // Returns void, so a refused send is visible only in the log.
        if (!MessageAction.IsConnected())
        {
            Debuger.LogError("Socket connect failed!!");
            return;
        }

        if (!MessageAction.IsKeyChangeCompleted())
        {
            Debuger.LogError("Socket connect failed!!");
            return;
        }

        if (!IsIndependentMsg(msgTypeID))
        {
            lock (m_dicMsgTimeoutCB)
            {
                if (!m_dicMsgTimeoutCB.ContainsKey(msgTypeID))
                    m_dicMsgTimeoutCB.Add(msgTypeID, new TimeoutCallbackData(timeoutCB, message, timeout, msgTypeID, MessageTypeID.NONE, timeoutState));
            }

            lock (WaitingUI.WaittingUI_List)
            {
                if (!WaitingUI.WaittingUI_List.ContainsKey(msgTypeID) && needShowWaitUI 
                    && !WaitingUI.always_show)
                    WaitingUI.WaittingUI_List.Add(msgTypeID, string.Empty);
            }
        }

        // Same registration as send, but passes gameTypeMID through for game-type routing.
        messageSend(msgTypeID, message, mid, gameTypeMID);
    }

	/// <summary>
	/// 送Request
	/// </summary>
	/// <param name="msgTypeIDSend">Message type I.</param>
	/// <param name="msgTypeIDReceive">Message type receive.</param>
	/// <param name="message">傳遞的Parameter</param>
	/// <param name="ReceiveCallback">Response callback.</param>
	/// <param name="TimeoutCallback">Time out callback.</param>
	public bool send(MessageTypeID msgTypeIDSend, MessageTypeID msgTypeIDReceive, object message, VoidDelegate ReceiveCallback = null, VoidDelegate TimeoutCallback = null, bool needShowWaitUI = false, ModuleIDType mid = ModuleIDType.DYNAMIC, string gameTypeMID = "", TimeoutState timeoutState = TimeoutState.TIMEOUT_NONE, float timeout = 0f)
	{
        if (!MessageAction.IsConnected())
        {
            Debuger.LogError("Socket connect failed!!");
            return false;
        }

        if (!MessageAction.IsKeyChangeCompleted())
        {
            Debuger.LogError("Socket connect failed!!");
            return false;
        }

        if (!IsIndependentMsg(msgTypeIDSend))
		{
            lock (m_dicMsgTimeoutCB)
			{
				// This record stores both the sent id and the expected receive id.
				if (!m_dicMsgTimeoutCB.ContainsKey(msgTypeIDSend))
					m_dicMsgTimeoutCB.Add(msgTypeIDSend, new TimeoutCallbackData(TimeoutCallback, message, timeout, msgTypeIDSend, msgTypeIDReceive, timeoutState));
			}

            lock (WaitingUI.WaittingUI_List)
            {
                if (!WaitingUI.WaittingUI_List.ContainsKey(msgTypeIDSend) && needShowWaitUI 
                    && !WaitingUI.always_show)
                    WaitingUI.WaittingUI_List.Add(msgTypeIDSend, string.Empty);
            }
        }

        // A receive id of zero skips listener registration; the timeout record is still added.
        if (msgTypeIDReceive != 0)
			m_messageReceive.addEventListener(msgTypeIDSend, msgTypeIDReceive, ReceiveCallback);

        messageSend(msgTypeIDSend, message, mid, gameTypeMID);
        return true;
	}



   
	/// <summary>
	/// 送Request
	/// </summary>
	/// <param name="msgTypeIDSend">Message type I.</param>
	/// <param name="msgTypeIDReceive">Message type receive.</param>
	/// <param name="message">傳遞的Parameter</param>
	/// <param name="ReceiveCallback">Response callback.</param>
	/// <param name="TimeoutCallback">Time out callback.</param>
	public bool send(MessageTypeID msgTypeIDSend, MessageTypeID[] msgTypeIDReceive, object message, VoidDelegate[] ReceiveCallback = null, VoidDelegate TimeoutCallback = null, bool needShowWaitUI = false, ModuleIDType mid = ModuleIDType.DYNAMIC, string gameTypeMID = "", TimeoutState timeoutState = TimeoutState.TIMEOUT_NONE, float timeout = 0f)
	{
        if (!MessageAction.IsConnected())
        {
            Debuger.LogError("Socket connect failed!!");
            return false;
        }

        if (!MessageAction.IsKeyChangeCompleted())
        {
            Debuger.LogError("Socket connect failed!!");
            return false;
        }

        if (!IsIndependentMsg(msgTypeIDSend))
		{
            lock (m_dicMsgTimeoutCB)
			{
				// Unlike the single-receive overload, this record stores NONE for both ids.
				if (!m_dicMsgTimeoutCB.ContainsKey(msgTypeIDSend))
					m_dicMsgTimeoutCB.Add(msgTypeIDSend, new TimeoutCallbackData(TimeoutCallback, message, timeout, MessageTypeID.NONE, MessageTypeID.NONE, timeoutState));
			}

            lock (WaitingUI.WaittingUI_List)
            {
                if (!WaitingUI.WaittingUI_List.ContainsKey(msgTypeIDSend) && needShowWaitUI 
                    && !WaitingUI.always_show)
                    WaitingUI.WaittingUI_List.Add(msgTypeIDSend, string.Empty);
            }
        }

        // ReceiveCallback is indexed in step with msgTypeIDReceive. It must be non-null and at
        // least as long, or the loop throws.
        if (msgTypeIDReceive != null)
		{
			for (int i = 0; i < msgTypeIDReceive.Length; i++)
			{
				m_messageReceive.addEventListener(msgTypeIDSend, msgTypeIDReceive[i], ReceiveCallback[i]);
			}
		}

        messageSend(msgTypeIDSend, message, mid, gameTypeMID);
        return true;
	}

    public void AddBoradcastListener(MessageTypeID msgTypeIDReceive, VoidDelegate ReceiveCallback)
	{
		// Registers a listener that is not tied to any sent request, through the broadcast update
		// path.
		m_messageReceive.UpdateEventListenerForBroadcast(msgTypeIDReceive, ReceiveCallback);
	}

	public void RemoveBoradcastListener(MessageTypeID msgTypeIDReceive)
	{
		// Removes by receive id; this does not touch pending timeout records.
		m_messageReceive.removeEventListener(msgTypeIDReceive);
	}

    /// <summary>
    /// 訊息的字串值與其數值相同時，不需要逾時檢查
    /// </summary>
    private bool IsIndependentMsg(MessageTypeID msgTypeID)
    {
        // Parses the id's string value as an integer. If it equals the id's own numeric value, for
        // example value 1001 with string "1001", the message is not timeout-tracked. If the string
        // names another number or does not parse, it is tracked, unless the id's value happens to
        // equal the parsed number or 0.
        int key;
        int.TryParse(CommonFunc.GetStringValue(msgTypeID), out key);
        if (key == (int)msgTypeID)
            return true;

        return false;
    }

    /// <summary>
    /// 依訊息的字串值移除逾時檢查
    /// </summary>
    public void RemoveTimeoutCB(MessageTypeID mode)
    {
        // Converts the given id to the id named by its string value and removes that record. For
        // example, an id whose string value is "1001" removes the entry keyed by
        // (MessageTypeID)1001.
        int key = 0;
        int.TryParse(CommonFunc.GetStringValue(mode), out key);

        lock (m_dicMsgTimeoutCB)
        {
            if (m_dicMsgTimeoutCB.ContainsKey((MessageTypeID)key))
                m_dicMsgTimeoutCB.Remove((MessageTypeID)key);
        }

        lock (WaitingUI.WaittingUI_List)
        {
            if (WaitingUI.WaittingUI_List.ContainsKey((MessageTypeID)key))
                WaitingUI.WaittingUI_List.Remove((MessageTypeID)key);
        }
    }

    /// <summary>
    /// 依送出的訊息移除逾時檢查
    /// </summary>
    public void RemoveTimeoutCallbackBySendID(MessageTypeID mode)
    {
        lock (m_dicMsgTimeoutCB)
        {
            if (m_dicMsgTimeoutCB.ContainsKey(mode))
                m_dicMsgTimeoutCB.Remove(mode);
        }

        lock (WaitingUI.WaittingUI_List)
        {
            if (WaitingUI.WaittingUI_List.ContainsKey(mode))
                WaitingUI.WaittingUI_List.Remove(mode);
        }
    }

    private void messageSend(MessageTypeID msgTypeID, object message, ModuleIDType mid, string gameTypeMID = "")
    {
        // The outcome is only logged; send still returns true after a failed sendMessage.
        if (MessageAction.sendMessage((int)msgTypeID, message, mid, gameTypeMID))
        {
            // Periodic sync requests are left out of the success log.
            if (msgTypeID != MessageTypeID.C_PERIOD_SYNC_REQUEST)
                Debuger.Log("Request success(" + User.instance.Game2ServerTime.ToString() + "): mode(" + msgTypeID + "), data(" + message + ")");
        }
        else
        {
            Debuger.LogError("Request failed(" + User.instance.Game2ServerTime.ToString() + "): mode(" + msgTypeID + "), data(" + message + ")");
        }
    }
}
