/*
 * Handles request timeouts and lost connections, and holds the message box button handlers.
 * TimeoutCallbackCheck works on a snapshot of the pending-request dictionary each frame. When a
 * request expires, it runs the request's timeout callback, resolves a string-table key, shows a
 * box chosen by TimeoutState, and drops the request's waiting entry. ConnectCheck notices a closed
 * socket or no network. It picks a message from the kick status or from GetDisconnectState, clears
 * all pending timeouts, and sets m_bIsDisconnect so the box is not shown again every frame. The
 * box buttons lead to ClickOkBackToLogin or ClickOkBackToLobby, which clear that flag and run the
 * teardown or the lobby reconnect.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class MessageHandler : MonoBehaviour
{
    private void TimeoutCallbackCheck()
    {
        Dictionary<MessageTypeID, TimeoutCallbackData> dic = null;
        lock (m_dicMsgTimeoutCB)
        {
            // Iterates a copy so callbacks and removals inside the loop do not change the
            // collection being enumerated. The values are shared record objects, so decrementing
            // m_fSecond on the copy updates the real record.
            dic = new System.Collections.Generic.Dictionary<MessageTypeID, TimeoutCallbackData>(m_dicMsgTimeoutCB);
        }

        foreach (KeyValuePair<MessageTypeID, TimeoutCallbackData> pair in dic)
        {
            MessageTypeID id = pair.Key;
            TimeoutCallbackData data = pair.Value;

            if (data == null)
                continue;

            // Counts down by real frame time. For example, a 3-second record at 60 fps expires
            // after about 180 frames.
            data.m_fSecond -= Time.deltaTime;

            if (data.m_fSecond <= 0f)
            {
                if (data.m_cb != null)
                {
                    Debuger.LogError("Timeout callback object:" + data.m_objParam);
                    // The callback receives the message that was sent, which is the object stored
                    // as m_objParam by the send methods.
                    data.m_cb(data.m_objParam);
                }
                // The TimeoutState's string value is parsed as a string-table key. Text that does
                // not parse gives key 0.
                string strKey = CommonFunc.GetStringValue(data.m_bTimeoutState);

                int iKey = 0;
                int.TryParse(strKey, out iKey);
                strKey = StringTable_AMFConfig.instance.GetString(iKey);
                string str = strKey;
                // Generic text with the numeric key appended; it may be replaced below by a
                // message-specific string.
                strKey = str + "\n(MSG:" + iKey + ")";
                MessageTypeIdStringTableIndex enumMessageTypeIDStringTableIndex = MessageTypeIdStringTableIndex.NONE;
                bool bError = false;
                try
                {
                    // Looks for a MessageTypeIdStringTableIndex member with the same name as the
                    // timed-out message type. When none exists, Enum.Parse throws, the catch logs
                    // it, and the generic text stays.
                    enumMessageTypeIDStringTableIndex = (MessageTypeIdStringTableIndex)Enum.Parse(typeof(MessageTypeIdStringTableIndex), id.ToString());
                    UtilityConfig.WriteErrorCode("TIME_OUT:" + id.ToString() + "  發生時間:" + (data.m_dtCreateClassTime).ToString("yyyy年MM月dd日HH時mm分ss秒"));
                }
                catch (System.Exception e)
                {
                    bError = true;
                    UtilityConfig.WriteErrorCode("無法辨識逾時訊息的回傳代碼:" + id.ToString() + "  發生時間:" + (data.m_dtCreateClassTime).ToString("yyyy年MM月dd日HH時mm分ss秒"));
                    Debuger.LogError("無法辨識逾時訊息的回傳代碼:" + id.ToString());
                    Debuger.LogError(e.ToString());
                }
                finally
                {
                    // When a matching member exists and its string value is non-empty, that value
                    // replaces both iKey and strKey. The return-to-login/lobby boxes below show
                    // iKey, so they see the new key too.
                    if (bError == false)
                    {
                        if (enumMessageTypeIDStringTableIndex != MessageTypeIdStringTableIndex.NONE)
                        {
                            string sNumber = string.Empty;
                            bool bErr = false;
                            try
                            {
                                sNumber = CommonFunc.GetStringValue(enumMessageTypeIDStringTableIndex);
                            }
                            catch (System.Exception e)
                            {
                                bErr = true;
                                Debuger.Log(e.ToString());
                            }
                            finally
                            {
                                if (bErr == false)
                                {
                                    if (sNumber != null && sNumber != string.Empty)
                                    {
                                        iKey = 0;
                                        int.TryParse(sNumber, out iKey);
                                        strKey = StringTable_AMFConfig.instance.GetString(iKey);
                                    }
                                }
                            }
                        }
                    }
                }
                switch (data.m_bTimeoutState)
                {
                    // These two states show no box, but the record and waiting entry are still
                    // removed below.
                    case TimeoutState.NONE:
                        break;
                    case TimeoutState.TIMEOUT_CREATEPLAYER_PERIOD_SYNC:
                        break;
                    // All receive listeners are dropped. On the main stage the box offers both
                    // lobby and login; on any other stage its OK button goes back to login. These
                    // boxes are given the numeric key as text, not strKey.
                    case TimeoutState.TIMEOUT_RETURN_LOGIN:
                    case TimeoutState.TIMEOUT_RETURN_LOBBY:
                    case TimeoutState.TIMEOUT_RETURN_LOBBY_IN_SEATLIST:
                    case TimeoutState.TIMEOUT_RETURN_LOBBY_IN_GAME:
                        {
                            m_messageReceive.removeAllEventListener();
                            MessageBoxUI e = UIManager.instance.GetUI<MessageBoxUI>(); // Instance UI
                            if (StageManager.instance.getNowStageType() == StageType.STAGE_MAIN)
                            {
                                e.ShowSystemWindow(iKey.ToString(), MessageBoxType.BOX_Disconnect_2btn, null, ClickOkBackToLobby, ClickOkBackToLogin, null, false, ClickOkBackToLobby, true, 7f, 548);
                            }
                            else
                            {
                                e.ShowSystemWindow(iKey.ToString(), MessageBoxType.BOX_Disconnect_OK, ClickBackToLogin, null, null, null, false, ClickBackToLogin, true, 7f, 548);
                            }
                        }
                        break;
                    // Removes only the listener whose id is this message type's parsed string
                    // value, then shows the resolved text in a plain OK box.
                    case TimeoutState.TIMEOUT_NONE:
                    default:
                        {
                            int key = 0;
                            int.TryParse(CommonFunc.GetStringValue(id), out key);
                            m_messageReceive.removeEventListener((MessageTypeID)key);
                            MessageBoxUI e = UIManager.instance.GetUI<MessageBoxUI>(); // Instance UI
                            e.ShowSystemWindow(strKey, MessageBoxType.BOX_OK, null, null, null, null, false, null, true, 7f, 548);
                        }
                        break;
                }
                UIManager.instance.SetWaitingUIshow(false, 0, false, 0f);
                // Removing by id means each expired record fires only once, unless a new send adds
                // it again.
                lock (m_dicMsgTimeoutCB)
                {
                    m_dicMsgTimeoutCB.Remove(id);
                }
                lock (WaitingUI.WaittingUI_List)
                {
                    if (WaitingUI.WaittingUI_List.ContainsKey(id))
                    {
                        WaitingUI.WaittingUI_List.Remove(id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 依照遊戲狀態分類
    /// </summary>
    /// <returns>The disconnect state.</returns>
    private DisconnectState GetDisconnectState()
    {
        // Maps the current stage to the disconnect case. Any stage not listed stays DEFAULT. On
        // the main stage, an active chat window without MainStageUI counts as the login case.
        StageType cur_type = StageManager.instance.getNowStageType();
        DisconnectState result = DisconnectState.DEFAULT;

        switch (cur_type)
        {
            case StageType.STAGE_LOGIN:
                result = DisconnectState.DISCONNECT_RETURN_LOGIN_IN_LOGIN;
                break;

            case StageType.STAGE_CREATE_PLAYER:
                result = DisconnectState.DISCONNECT_RETURN_LOGIN_IN_CREATEPLAYER;
                break;

            case StageType.STAGE_MAIN:
                if (GameManager.instance.IsInGame())
                    result = DisconnectState.DISCONNECT_RETURN_LOBBY_IN_GAME;
                else if (UIManager.instance.IsUIExistAndActive<SeatListUI>())
                    result = DisconnectState.DISCONNECT_RETURN_LOBBY_IN_SEATLIST;
                else if (UIManager.instance.IsUIExistAndActive<ChatWindow>()
                    && !UIManager.instance.IsUIExistAndActive<MainStageUI>())
                    result = DisconnectState.DISCONNECT_RETURN_LOGIN_IN_LOGIN;
                else
                    result = DisconnectState.DISCONNECT_RETURN_LOBBY_IN_LOBBY;
                break;
        }

        Debuger.Log("Disconnect state:" + result);
        return result;
    }

    /// <summary>
    /// Called every frame from Update.
    /// </summary>
    public void ConnectCheck(float dt = 0f)
    {
        if(MessageAction.IsCheckConnect() == false)
            return;

        //oneShop 從背景回來，會檢查斷線需立刻踢出，
        if (GameMain.instance.isFrombackground == true)
            return;
        //若顯示斷線訊息，則不進行檢查
        if (m_bIsDisconnect == true && UIManager.instance.IsUIExistAndActive<MessageBoxUI>() == true)
            return;

        // A socket reported as disconnected or no network reachability at all both count as a
        // disconnect.
        if (MessageAction.IsConnected() == false
            || Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debuger.LogError("ConnectCheck : Socket disconnection!!");

            // Set here and reset to false by ClickOkBackToLogin and ClickOkBackToLobby.
            ResourceCenter.instance.IsLoadABResource = true;


            // Kicks for shutdown, relogin or GM get a one-button box whose button and close both
            // go to login. The text key is the kick status's string value.
            if (User.instance.IsBeKick == KickStatu.KICK_BY_SERVER_SHUTDOWN
                    || User.instance.IsBeKick == KickStatu.KICK_BY_RELOGIN
                    || User.instance.IsBeKick == KickStatu.KICK_BY_GM)
            {
                int erroNumber = 0;
                string errorMessage = string.Empty;
                errorMessage = CommonFunc.GetStringValue(User.instance.IsBeKick);
                int.TryParse(errorMessage, out erroNumber);
                errorMessage = StringTable_AMFConfig.instance.GetString(erroNumber);
                MessageBoxUI messageBox = UIManager.instance.GetUI<MessageBoxUI>();

                string str_menuBtn = StringTable_AMFConfig.instance.GetString(1001009);

                messageBox.ShowCustomWindow(errorMessage, MessageBoxType.BOX_Custom_1btn,str_menuBtn , string.Empty
                    , ClickOkBackToLogin, null, ClickOkBackToLogin, null, false, false, null, false, false, false, 7f);
            }
            else if (User.instance.IsBeKick == KickStatu.KICK_BY_SERVER_SINGLE_MAINTAIN)
            {
                int erroNumber = 0;
                string errorMessage = string.Empty;
                errorMessage = CommonFunc.GetStringValue(User.instance.IsBeKick);
                int.TryParse(errorMessage, out erroNumber);
                errorMessage = StringTable_AMFConfig.instance.GetString(erroNumber);
                MessageBoxUI messageBox = UIManager.instance.GetUI<MessageBoxUI>();
				messageBox.hideUI ();
                string str_menuBtn = StringTable_AMFConfig.instance.GetString(1001009); //確認鍵： 關閉

                messageBox.ShowCustomWindow(errorMessage, MessageBoxType.BOX_Custom_1btn,str_menuBtn , string.Empty
				, ClickOkBackToLobby, null, ClickOkBackToLobby, null, false, false, null, false, false, false, 7f);
            }
            else
            {
                DisconnectState curDisState = GetDisconnectState();
                string errorMessageBoxText = CommonFunc.GetStringValue(curDisState);

                int errorMessageBoxTextInt = 0;
                int.TryParse(errorMessageBoxText, out errorMessageBoxTextInt);
                errorMessageBoxText = StringTable_AMFConfig.instance.GetString(errorMessageBoxTextInt);

                MessageBoxUI messageBox = UIManager.instance.GetUI<MessageBoxUI>();       // Instance UI

                // Login-side states get a single OK that returns to login. The three lobby states
                // fall through to one branch that drops all listeners and offers both lobby and
                // login.
                switch (curDisState)
                {
                    case DisconnectState.DEFAULT:
                    case DisconnectState.DISCONNECT_RETURN_LOGIN_IN_LOGIN:

                    case DisconnectState.DISCONNECT_RETURN_LOGIN_IN_CREATEPLAYER:
                        messageBox.ShowSystemWindow(errorMessageBoxTextInt.ToString(), MessageBoxType.BOX_Disconnect_OK
                            , ClickOkBackToLogin, null, null, null, false
                            , ClickOkBackToLogin, true, 7f, 548);
                        break;

                    case DisconnectState.DISCONNECT_RETURN_LOBBY_IN_LOBBY:
                        // no break;

                    case DisconnectState.DISCONNECT_RETURN_LOBBY_IN_SEATLIST:
                        // no break;

                    case DisconnectState.DISCONNECT_RETURN_LOBBY_IN_GAME:
                        m_messageReceive.removeAllEventListener();
                        messageBox.ShowCustomWindow(errorMessageBoxTextInt.ToString(), MessageBoxType.BOX_Disconnect_2btn
                            , null, null, null
                            , ClickOkBackToLobby, ClickOkBackToLogin, curDisState, false
                            , false
                            , ClickOkBackToLogin, false, true, true,
                            7f);
                        break;

                    default:
                        messageBox.ShowSystemWindow(errorMessageBoxTextInt.ToString(), MessageBoxType.BOX_Disconnect_OK
                            , ClickOkBackToLogin, null, null, null, false
                            , ClickOkBackToLogin, true, 7f, 548);
                        break;
                }
            }

            // Pending requests are dropped so no timeout box is stacked on the disconnect box.
            lock (m_dicMsgTimeoutCB)
            {
                m_dicMsgTimeoutCB.Clear();
            }

            lock (WaitingUI.WaittingUI_List)
            {
                WaitingUI.WaittingUI_List.Clear();
            }

            // While this flag is set and a box is still active, later frames return early. Once
            // the box is gone with the flag still set, the check runs again.
            m_bIsDisconnect = true;
        }
    }

    #region Callback

    public void RequestTimeout(object obj)
    {
    }

    public void RequestTimeoutWithoutBackLogin(object obj)
    {
    }

    public void RequestTimeoutAutoClose(object obj)
    {
    }

    public void ClickBackToLogin(object obj)
    {
        StageManager.instance.changeStage(StageType.STAGE_LOGIN);
        instance.SocketDisconnect_Form_EverySTAGE(
                           string.Format("{0}:{1}", GetType().Name, 915),
                           ChangeStageParamater.Value.NONE);
    }

    /// <summary>
    /// Public wrapper so other classes can reach the private lobby handler.
    /// </summary>
    public void ClickBackToLobby(object obj)
    {
        ClickOkBackToLobby(obj);
    }

    /// <summary>
    /// Clears the disconnect flag and the bundle download state, hides the box, then runs the full
    /// teardown to login.
    /// </summary>
    private void ClickOkBackToLogin(object obj)
    {
        m_bIsDisconnect = false;
        //清除所有下載的AB
        InstanceMaker<AssetBundleManger>.Instance.CleanDownloadABQueue();
        ResourceCenter.instance.IsLoadABResource = false;

        StageManager.instance.changeStage(StageType.STAGE_LOGIN);
        UIManager.instance.HideUI<MessageBoxUI>();

        SocketDisconnect_Form_EverySTAGE(
                            string.Format("{0}:{1}", GetType().Name, 934),
                            ChangeStageParamater.Value.NONE);
    }

    private void ClickOkBackToLobby(object obj)
    {
        m_bIsDisconnect = false;
        //清除所有下載的AB
        InstanceMaker<AssetBundleManger>.Instance.CleanDownloadABQueue();
        ResourceCenter.instance.IsLoadABResource = false;
        // A lobby reconnect is tried only with network available and a non-trial account;
        // otherwise it does the full teardown to login.
        if (Application.internetReachability != NetworkReachability.NotReachable && User.instance.trialAccount == false)
            SocketRecoonectIntoLobby();
        else
        {
            SocketDisconnect_Form_EverySTAGE(
                               string.Format("{0}:{1}", GetType().Name, 962),
                               ChangeStageParamater.Value.NONE);
        }
    }

    /// <summary>
    /// Show the web request timeout.
    /// </summary>
    public void ShowWebRequestTimeout()
    {
        MessageBoxUI messageBox = UIManager.instance.GetUI<MessageBoxUI>();
        // Unlike the disconnect boxes, this one is given the resolved text from the string table.
        messageBox.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1002001), MessageBoxType.BOX_OK
            , null, null, null, null, false, null, true, 7.0f, 548);
    }
    #endregion
}
