using System;
using UnityEngine;

/// <summary>
/// The first stage: the login screen. Once the account platform has let the player in (LoginUI
/// keeps its login code in LoginConfig.logincode), the stage connects to the game server, waits for
/// the key exchange, logs the account in with the login code (C_PLAYER_LOGIN_ZONE_REQUEST with no
/// character), reads the account's character list and goes on to the character stage.
/// Entered to reconnect (ChangeStageParamater.Value.OPEN_LOADINGUI), it keeps the loading screen
/// up while MessageHandler connects again, then logs the character that was playing back into the
/// lobby (MessageHandler.IsReconnect), or the account back in for its character list.
/// </summary>
public class LoginStage : BasicStage
{
    private enum LoginState
    {
        IDLE,
        WAIT_KEY_EXCHANGE,
        WAIT_LOGIN,
    }

    private LoginState m_state = LoginState.IDLE;
    private float m_waitTime = 0f;

    public override void init(ChangeStageParamater param)
    {
        GameMain.setLogin(false);
        GameMain.instance.setHeartBeat(false);
        UIManager.instance.SetWaitingUIshow(false);

        if (param != null && param.value == ChangeStageParamater.Value.OPEN_LOADINGUI)
        {
            LoadingUI loadingUI = UIManager.instance.ShowUI<LoadingUI>();
            loadingUI.Loadingtips(StringTable_AMFConfig.instance.GetString(8000246)); //重新連線中…
            StartWaitKeyExchange();
        }
        else
        {
            ShowLoginUI();
        }
    }

    public override void suspend()
    {
        m_state = LoginState.IDLE;
    }

    /// <summary>
    /// Back to the login screen from a stage that gave up its connection.
    /// </summary>
    public override void resume()
    {
        GameMain.setLogin(false);
        GameMain.instance.setHeartBeat(false);
        MessageAction.Disconnect();
        ShowLoginUI();
    }

    public override void update(float deltaTime)
    {
        if (m_state != LoginState.WAIT_KEY_EXCHANGE)
        {
            return;
        }

        if (MessageAction.IsKeyChangeCompleted())
        {
            if (MessageHandler.instance.IsReconnect)
            {
                SendReconnectLogin();
            }
            else
            {
                SendAccountLogin();
            }
            return;
        }

        // A reconnect tries once a second for tryReconnectCount seconds, each try waiting up to
        // the socket timeout.
        m_waitTime += deltaTime;
        if (m_waitTime > UtilityConfig.SOCKET_TIMEOUT + MessageHandler.instance.tryReconnectCount)
        {
            LoginFailed(StringTable_AMFConfig.instance.GetString(1001002)); //與伺服器連線中斷，請重新登入
        }
    }

    public override void draw()
    {
    }

    public override void goNextStage()
    {
        StageManager.instance.changeStage(StageType.STAGE_CREATE_PLAYER, new ChangeStageParamater(StageType.STAGE_LOGIN, ChangeStageParamater.Value.NONE));
    }

    /// <summary>
    /// Connects to the game server with the login code that the account platform gave; a server
    /// that cannot be reached is under maintenance.
    /// </summary>
    public void LoginServer()
    {
        UIManager.instance.SetWaitingUIshow(true, 0, true);
        MessageHandler.instance.SocketConnectServer();

        MainTainUI mainTainUI = UIManager.instance.GetUI<LoginUI>().getMainTainUIScript();
        mainTainUI.SetMaintain(!MessageAction.IsConnected());
        mainTainUI.OpenMaintainPage();
        if (mainTainUI.IsMaintain)
        {
            UIManager.instance.SetWaitingUIshow(false);
            return;
        }

        StartWaitKeyExchange();
    }

    private void StartWaitKeyExchange()
    {
        m_state = LoginState.WAIT_KEY_EXCHANGE;
        m_waitTime = 0f;
    }

    private void ShowLoginUI()
    {
        m_state = LoginState.IDLE;
        if (!UIManager.instance.IsUIExistAndActive<LoginUI>())
        {
            UIManager.instance.ShowUI<LoginUI>();
        }
        UIManager.instance.HideUI<LoadingUI>();
    }

    /// <summary>
    /// Drops the connection and goes back to the login screen with the message.
    /// </summary>
    private void LoginFailed(string message)
    {
        MessageHandler.instance.IsReconnect = false;
        MessageAction.Disconnect();
        UIManager.instance.SetWaitingUIshow(false);
        ShowLoginUI();
        if (!string.IsNullOrEmpty(message))
        {
            UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(message, MessageBoxType.BOX_OK);
        }
    }

    #region 帳號登入
    private void SendAccountLogin()
    {
        m_state = LoginState.WAIT_LOGIN;
        // No character yet: the account zone takes the login code alone.
        User.instance.ModuleID = string.Empty;
        CPlayerLoginZoneRequest request = new CPlayerLoginZoneRequest(null, LoginConfig.logincode);
        MessageHandler.instance.send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, request, RecvAccountLogin, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOGIN);
    }

    private void RecvAccountLogin(object obj)
    {
        SPlayerLoginZoneResult result = obj as SPlayerLoginZoneResult;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(result.getResult().ToString(), MessageBoxPos.Msg))
        {
            LoginFailed(null);
            return;
        }

        User.instance.GameTime = result.getServerTime();
        LoginConfig.localTimeZone = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
        // The login code also brings a lost connection back within userReconnectTokenTimeOut.
        LoginConfig.userReconnectToken = LoginConfig.logincode;
        GameMain.setLogin(true);
        GameMain.instance.setHeartBeat(true);

        MessageHandler.instance.send(MessageTypeID.C_ACCOUNT_CHARACTER_LIST_REQUEST, MessageTypeID.S_ACCOUNT_CHARACTER_LIST_RESPONSE, null, RecvCharacterList, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOGIN);
    }

    /// <summary>
    /// The number of characters decides whether the character stage offers the list or the
    /// creation of the first character.
    /// </summary>
    private void RecvCharacterList(object obj)
    {
        SAccountCharacterListResponse ret = obj as SAccountCharacterListResponse;
        LoginConfig.userRoleCount = ret.characters.Count.ToString();
        LoginConfig.IsSetPassword = ret.bankPassword;
        LoginConfig.IshasFirstRewardPlayer = ret.hasFirstRewardPlayer;
        UIManager.instance.SetWaitingUIshow(false);
        m_state = LoginState.IDLE;
        goNextStage();
    }
    #endregion

    #region 斷線重連
    /// <summary>
    /// Logs the character that was playing back in with the reconnect token.
    /// </summary>
    private void SendReconnectLogin()
    {
        m_state = LoginState.WAIT_LOGIN;
        GUID guid = MessageHandler.instance.ReconnectGUID;
        User.instance.guid = guid;
        User.instance.ModuleID = string.Empty;
        CPlayerLoginZoneRequest request = new CPlayerLoginZoneRequest(guid, LoginConfig.userReconnectToken);
        MessageHandler.instance.send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, request, RecvReconnectLogin, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOGIN);
    }

    private void RecvReconnectLogin(object obj)
    {
        SPlayerLoginZoneResult result = obj as SPlayerLoginZoneResult;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(result.getResult().ToString(), MessageBoxPos.Msg))
        {
            LoginFailed(null);
            return;
        }

        MessageHandler.instance.IsReconnect = false;
        m_state = LoginState.IDLE;
        User.instance.GameTime = result.getServerTime();
        // The game limit mode decides which coin SetUserInfo reads, so it is set first.
        InstanceMaker<GameLimitInfo>.Instance.SetLimitState(result.getPlayer());
        User.instance.SetUserInfo(result.getPlayer());
        User.instance.LobbyModuleID = User.instance.ModuleID;
        GameMain.setLogin(true);
        GameMain.instance.setHeartBeat(true);

        StageManager.instance.changeStage(StageType.STAGE_MAIN, new ChangeStageParamater(StageType.STAGE_LOGIN, ChangeStageParamater.Value.OPEN_LOADINGUI));
    }
    #endregion
}
