/// <summary>
/// The character stage, entered once the account has logged in: the character-select screen
/// (SelectPlayerUI) when the account has characters (LoginConfig.userRoleCount), else the creation
/// of its first character (CreatePlayerUI). LoginGame logs the chosen character into its zone and
/// goes on to the main stage; going back logs the account out to the login stage.
/// </summary>
public class CreatePlayerStage : BasicStage
{
    public override void init(ChangeStageParamater param)
    {
        UIManager.instance.HideUI<RegisterUI>();
        OpenFirstUI();
    }

    public override void suspend()
    {
        UIManager.instance.HideUI<SelectPlayerUI>();
        UIManager.instance.HideUI<CreatePlayerUI>();
    }

    public override void resume()
    {
        OpenFirstUI();
    }

    public override void update(float deltaTime)
    {
    }

    public override void draw()
    {
    }

    public override void goNextStage()
    {
        StageManager.instance.changeStage(StageType.STAGE_MAIN, new ChangeStageParamater(StageType.STAGE_CREATE_PLAYER, ChangeStageParamater.Value.NONE));
    }

    private void OpenFirstUI()
    {
        int roleCount = 0;
        int.TryParse(LoginConfig.userRoleCount, out roleCount);
        if (roleCount > 0)
        {
            OpenSelectPlayerUI();
        }
        else
        {
            OpenCreatePlayerUI(false);
        }
    }

    /// <summary>
    /// The select screen asks for the character list and shows itself once the list arrives.
    /// </summary>
    public void OpenSelectPlayerUI()
    {
        UIManager.instance.HideUI<CreatePlayerUI>();
        UIManager.instance.ShowUI<SelectPlayerUI>();
    }

    /// <summary>
    /// Opens the creation screen: from the select screen to add a character, or for the first
    /// character of a new account.
    /// </summary>
    public void OpenCreatePlayerUI(bool fromSelect)
    {
        // The screens are hidden first: hiding the login screen ends its text input, which the
        // creation screen turns on again.
        UIManager.instance.HideUI<SelectPlayerUI>();
        UIManager.instance.HideUI<LoginUI>();
        CreatePlayerUI createPlayerUI = UIManager.instance.GetUI<CreatePlayerUI>();
        createPlayerUI.SetCreateFromSelect(fromSelect);
        UIManager.instance.ShowUI<CreatePlayerUI>();
        UIManager.instance.HideUI<LoadingUI>();
    }

    /// <summary>
    /// Logs the account out and goes back to the login screen.
    /// </summary>
    public void goBackLoginStage()
    {
        MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", GetType().Name, "goBackLoginStage"), ChangeStageParamater.Value.NONE);
    }

    /// <summary>
    /// Logs the character in User.instance.guid into its zone with the account's login code; the
    /// zone's answer brings the character's data.
    /// </summary>
    public void LoginGame()
    {
        // The server tells what the character's offline spins came to right after the login, so
        // the notice is listened for before the login is sent.
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_OFFLINE_SPIN_RESULT, RecvOfflineSpinResult);

        CPlayerLoginZoneRequest request = new CPlayerLoginZoneRequest(User.instance.guid, LoginConfig.logincode);
        MessageHandler.instance.send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, request, RecvLoginGame, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOGIN);
    }

    private void RecvLoginGame(object obj)
    {
        SPlayerLoginZoneResult result = obj as SPlayerLoginZoneResult;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(result.getResult().ToString(), MessageBoxPos.Msg))
        {
            MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_OFFLINE_SPIN_RESULT);
            return;
        }

        SSimplePlayer player = result.getPlayer();
        User.instance.GameTime = result.getServerTime();
        // The game limit mode decides which coin SetUserInfo reads, so it is set first.
        InstanceMaker<GameLimitInfo>.Instance.SetLimitState(player, true);
        User.instance.SetUserInfo(player);
        User.instance.LobbyModuleID = User.instance.ModuleID;

        goNextStage();
    }

    private void RecvOfflineSpinResult(object obj)
    {
        MainStage.OfflineSpinResultTemp = obj as SOfflineSpinResultMessage;
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_OFFLINE_SPIN_RESULT);
    }
}
