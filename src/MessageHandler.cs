/*
 * Drives the client's socket messaging from one MonoBehaviour that keeps static connection state.
 * Each frame, Update runs three steps in order: it counts down pending request timeouts,
 * dispatches queued incoming messages, then checks whether the socket is still connected.
 * SocketDisconnect_Form_EverySTAGE is the shared teardown. It drops listeners, pending timeouts,
 * hotkeys, user, audio and bundle state, then sends the game to the login stage. The two reconnect
 * entry points run that teardown first and then start the Reconnect coroutine. SocketConnectServer
 * clears pending timeouts and either creates the NetSocketManager or restarts it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using P31RestKit;

public partial class MessageHandler : MonoBehaviour
{

    public bool IsTimeoutEnable = true;
    /// <summary>
    /// Number of attempts Reconnect makes, with a one-second wait after each failed attempt. With 5
    /// it gives up after about five seconds. With 0 or less the loop never runs, and the reconnect
    /// flag and GUID are cleared at once.
    /// </summary>
    public int tryReconnectCount = 5;

    /// <summary>
    /// Set by the first Awake only; later MessageHandler instances do not replace it.
    /// </summary>
    private static MessageHandler m_instance = null;
    private static NetSocketManager m_netSocketInstance = null;
    private static MessageReceive m_messageReceive = null;
    /// <summary>
    /// Pending requests keyed by their sent message type, so there is at most one record per type.
    /// Every access locks on the dictionary itself.
    /// </summary>
    private System.Collections.Generic.Dictionary<MessageTypeID, TimeoutCallbackData> m_dicMsgTimeoutCB = new System.Collections.Generic.Dictionary<MessageTypeID, TimeoutCallbackData>();
    private static float m_fConnectCheckTimer = 0f;
    /// <summary>
    /// Set by ConnectCheck once a disconnect box is shown, and cleared by the box's login or lobby
    /// handlers. While it is set and a MessageBoxUI is active, ConnectCheck does nothing.
    /// </summary>
    private static bool m_bIsDisconnect = false;
    /// <summary>
    /// Set by SocketRecoonectIntoLobby and cleared only when Reconnect runs out of attempts; other
    /// code can also clear it through IsReconnect.
    /// </summary>
    private static bool m_bIsReconnect = false;
    private static GUID m_RecoonectGUID;

    public bool IsDisconnect { get { return m_bIsDisconnect; } }
    public bool IsReconnect { get { return m_bIsReconnect; } set { m_bIsReconnect = value; } }
    public GUID ReconnectGUID { get { return m_RecoonectGUID; } }

    /// <summary>
    /// One countdown record per pending request. TimeoutCallbackCheck subtracts frame time from
    /// m_fSecond and fires m_cb when it reaches zero.
    /// </summary>
    class TimeoutCallbackData
    {
        public TimeoutCallbackData(VoidDelegate callback, object param = null, float countdownSec = 0.0f, MessageTypeID idSend = MessageTypeID.NONE, MessageTypeID idReceive = MessageTypeID.NONE, TimeoutState timeoutState = TimeoutState.TIMEOUT_NONE)
        {
            m_cb = callback;
            m_objParam = param;

            // A zero countdown means "use the default" UtilityConfig.SOCKET_TIMEOUT. A negative
            // value is kept as given and expires on the next check.
            if (countdownSec == 0.0f)
            {
                m_fSecond = UtilityConfig.SOCKET_TIMEOUT;
            }
            else
            {
                m_fSecond = countdownSec;
            }

            m_idSend = idSend;
            m_idReceive = idReceive;

            // Taken in server time; it is used only to timestamp the timeout error log.
            m_dtCreateClassTime = User.instance.Game2ServerTime;
            m_bTimeoutState = timeoutState;
        }

        public VoidDelegate m_cb = null;
        public object m_objParam = null;
        public float m_fSecond = 0.0f;
        public MessageTypeID m_idSend = MessageTypeID.NONE;
        public MessageTypeID m_idReceive = MessageTypeID.NONE;
        public System.DateTime m_dtCreateClassTime;
        public TimeoutState m_bTimeoutState;
    }

    public static MessageHandler instance
    {
        get { return m_instance; }
    }

    private void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
        }

        if (m_messageReceive == null)
        {
            m_messageReceive = new MessageReceive();
        }

        // Hooks GameEventManger's response handler to NetAsync server responses. This runs on
        // every Awake, even when m_instance was already set.
        P31RestKit.NetAsync.serverResponse += GameEventManger.instance.ResponseCallback;
    }

    private void Update()
    {
        // Timeouts are processed before the receive queue is drained.
        TimeoutCallbackCheck();
        m_messageReceive.MessageDequeue();
        ConnectCheck(0f);
    }

    /// <summary>
    /// Full teardown back to login. Waiting records are cleared so no timeout box appears after the
    /// reset. The current stage is read before changeStage, so the login stage receives where it
    /// came from along with the given parameter value.
    /// </summary>
    public void SocketDisconnect_Form_EverySTAGE(string log, ChangeStageParamater.Value changeStageParamaterValue = ChangeStageParamater.Value.NONE)
    {
        Debuger.LogWarning("==========================");
        Debuger.LogWarning(log);
        Debuger.LogWarning("==========================");

        // 聊天視窗監聽消息清除
        if (UIManager.instance.IsUIExist<ChatWindow>())
            UIManager.instance.GetUI<ChatWindow>().removeAllEventListener();

        m_messageReceive.removeAllEventListener();

        // 遊戲廣播、伺服器回應的事件監聽清除
        GameEventManger.instance.removeAllEventListener();

        // 等待顯示清除
        lock (m_dicMsgTimeoutCB)
        {
            m_dicMsgTimeoutCB.Clear();
        }
        lock (WaitingUI.WaittingUI_List)
        {
            WaitingUI.WaittingUI_List.Clear();
        }

        //熱鍵Manager清除
         

        HotKeyManager.Escmanger.Clear();

        // Only these specific hotkey slots are nulled; other entries in the hotkey tables are left
        // as they are.
        HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter] = null;
        HotKeyManager.MainHotKey[HotKeyManager.HotKey.Tab] = null;
        HotKeyManager.MainHotKey[HotKeyManager.HotKey.KeyC] = null;
        HotKeyManager.MainHotKey[HotKeyManager.HotKey.KeyL] = null;
        HotKeyManager.HotkeyObjList.Clear();
        HotKeyManager.TextInput = false;
        HotKeyManager.MsgEsc = false;

        User.instance.Clear_User_Instance();
        MainStageUI.GameInterface = null;
        FacebookController.Instance.ClearUserData();
        GameManager.instance.ResetGame();
        AudioManager.instance.Close_BGM_And_AMB_Sound();

        AudioDataControler.Instance.UnLoadAudio();

        //清除所有下載的AB
        InstanceMaker<AssetBundleManger>.Instance.CleanDownloadABQueue();
        UIManager.instance.unloadAllUIGObj();
        MessageAction.Disconnect();

        // The loading UI is shown at zero progress before the stage change starts.
        LoadingUI loadingUI = UIManager.instance.ShowUI<LoadingUI>();
        loadingUI.Loadingtips("Loading...");
        loadingUI.HandleProgress(0f);

        StageType fromStage = StageManager.instance.getNowStageType();
        ChangeStageParamater param = new ChangeStageParamater(fromStage, changeStageParamaterValue);

        StageManager.instance.changeStage(StageType.STAGE_LOGIN, param);
    }

    /// <summary>
    /// Tears down with OPEN_LOADINGUI, then starts reconnect attempts. Unlike
    /// SocketRecoonectIntoLobby, it does not set the reconnect flag or the GUID.
    /// </summary>
    public void SockerDisconnect_For_CharacterList()
    {
        string tips = StringTable_AMFConfig.instance.GetString(8000246);

        SocketDisconnect_Form_EverySTAGE("messageHandler SockerDisconnect_For_CharacterList", ChangeStageParamater.Value.OPEN_LOADINGUI);

        StartCoroutine(Reconnect());
    }

    public void SocketRecoonectIntoLobby()
    {
        // The user's GUID is saved before the teardown calls User.instance.Clear_User_Instance.
        m_RecoonectGUID = User.instance.guid;
        m_bIsReconnect = true;
        string tips = StringTable_AMFConfig.instance.GetString(8000246);

        SocketDisconnect_Form_EverySTAGE("Message Handler SocketRecoonectIntoLobby", ChangeStageParamater.Value.OPEN_LOADINGUI);

        //重新連線
        StartCoroutine(Reconnect());
    }

    /// <summary>
    /// Calls MessageAction.Reconnect once per second. For example, with tryReconnectCount 5 and
    /// every attempt failing, it tries at 0, 1, 2, 3 and 4 seconds and then clears the reconnect
    /// state.
    /// </summary>
    IEnumerator Reconnect()
    {
        int i = 0;
        while (i < tryReconnectCount)
        {
            if (MessageAction.Reconnect())
            {
                // On success the reconnect flag and GUID stay set, so later code can see that a
                // reconnect happened.
                yield break;
            }

            yield return new WaitForSeconds(1f);
            i++;
        }

        m_RecoonectGUID = null;
        m_bIsReconnect = false;
    }

    public void SocketConnectServer()
    {
        lock (m_dicMsgTimeoutCB)
        {
            m_dicMsgTimeoutCB.Clear();
        }

        lock (WaitingUI.WaittingUI_List)
        {
            WaitingUI.WaittingUI_List.Clear();
        }

        // The first call builds the manager around this handler; later calls restart the client on
        // that same instance.
        if (m_netSocketInstance == null)
            m_netSocketInstance = new NetSocketManager(this);
        else
            m_netSocketInstance.StartClient();
    }
}
