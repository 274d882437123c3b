using System;
using System.Collections;
using System.Collections.Generic;
using AMF;

/// <summary>
/// The lobby stage, entered once a character has logged into its zone. It shows the chat window,
/// reads the hall list, shows the lobby (MainStageUI), opens the daily wheel when the day's turn
/// waits, and keeps the player's data up to date from the server's notices:
/// changed attributes, kicks and maintenance. Attribute changes that raise the balance while a slot
/// machine's score is still to be collected (scoreController) are held until the machine collects
/// it (UpdatePlayerAttribute()), so that the balance counts up then.
/// </summary>
public class MainStage : BasicStage
{
    private static SlotMenu s_scoreController = null;

    /// <summary>
    /// The slot machine panel now open (SlotMenu registers itself while enabled). When it goes,
    /// the changes still held for it are applied: a machine left with no score to collect gives
    /// the balance no collect to count up to.
    /// </summary>
    public static SlotMenu scoreController
    {
        get { return s_scoreController; }
        set
        {
            s_scoreController = value;
            MainStage stage = value == null ? StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage : null;
            if (stage != null)
                stage.ApplyHeldAttributes();
        }
    }

    /// <summary>
    /// Set when a collected score is applied: the lobby animates the next balance change once.
    /// </summary>
    public static bool lockScore = false;

    /// <summary>
    /// What the character's offline spins came to, until the lobby has shown it.
    /// </summary>
    public static SOfflineSpinResultMessage OfflineSpinResultTemp = null;

    private readonly List<UpdateAttribute> m_heldAttributes = new List<UpdateAttribute>();

    private bool m_isSingleMaintain = false;
    private long m_singleMaintainCountdownTime = 0;

    private bool m_isReconnectIntoGame = false;
    private string m_reconnectGameName = string.Empty;

    /// <summary>
    /// Whether the game being played is closing for maintenance.
    /// </summary>
    public bool IsSingleMaintain
    {
        get { return m_isSingleMaintain; }
    }

    /// <summary>
    /// Seconds from the single-game maintenance notice until the player is sent back to the lobby.
    /// </summary>
    public long getSingleMaintainCountdownTime
    {
        get { return m_singleMaintainCountdownTime; }
    }

    /// <summary>
    /// Asks the stage to take the player back into the game being played once the lobby reconnect
    /// ends. The reconnect clears the user data, so the game is remembered here as the flag is set.
    /// </summary>
    public bool IsRecoonectIntoGame
    {
        get { return m_isReconnectIntoGame; }
        set
        {
            m_isReconnectIntoGame = value;
            m_reconnectGameName = value ? User.instance.GameName : string.Empty;
        }
    }

    public override void init(ChangeStageParamater param)
    {
        m_isSingleMaintain = false;
        m_singleMaintainCountdownTime = 0;
        m_heldAttributes.Clear();
        lockScore = false;
        User.instance.DataInit = false;

        LoadingUI loadingUI = UIManager.instance.ShowUI<LoadingUI>();
        loadingUI.Loadingtips(StringTable_AMFConfig.instance.GetString(1101001)); //載入中…
        loadingUI.HandleProgress(0.5f);

        AddBroadcastListener();
        // The chat window comes with the lobby: made on the zone login's reply, it hears the chat
        // channel that the login put the character in (S_CHANNEL_JOIN); then the social lists.
        UIManager.instance.ShowUI<ChatWindow>().SendServer_GetAllFriendList();
        // With asset bundles, the manifest and the lobby bundle are checked first.
        if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE)
            ResourceCenter.instance.StartCoroutine(AssetBundleManger.GetManifest(RequestHallTypeList));
        else
            RequestHallTypeList(null);
    }

    private void RequestHallTypeList(object obj)
    {
        MessageHandler.instance.send(MessageTypeID.C_LOBBY_HALLTYPELIST_REQUEST, MessageTypeID.S_LOBBY_HALLTYPELIST_RESPONSE, null, RecvHallTypeList, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOGIN);
    }

    public override void suspend()
    {
        RemoveBroadcastListener();
    }

    public override void resume()
    {
        AddBroadcastListener();
    }

    public override void update(float deltaTime)
    {
        NotifyCenter.instance.Update(deltaTime);
    }

    public override void draw()
    {
    }

    #region 大廳資料
    /// <summary>
    /// DataInit [0]: the games of the lobby; the lobby opens once they are in.
    /// </summary>
    private void RecvHallTypeList(object obj)
    {
        SLobbyHallListResponse response = obj as SLobbyHallListResponse;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            Debuger.LogError("DataInit [0] faild MainStage hall type list");
            return;
        }

        User.instance.GameList = response.getDataList();
        User.instance.GameActivitySettings = response.getGameActivitySettings();
        User.instance.DataInit = true;
        Debuger.Log("DataInit [0] success MainStage hall type list");

        ShowLobby();
    }

    private void ShowLobby()
    {
        UIManager.instance.HideUI<LoginUI>();
        UIManager.instance.HideUI<SelectPlayerUI>();
        UIManager.instance.HideUI<CreatePlayerUI>();

        MainStageUI mainStageUI = UIManager.instance.ShowUI<MainStageUI>();
        UIManager.instance.HideUI<LoadingUI>();
        mainStageUI.SetLobbyUIVisible(true);

        NotifyCenter.instance.CheckDailyReward();
        UpdateSendGiftNotifyData();
        DailyWheelingRewardsUI.Port_DailyWheelingRewrd_Check();
        mainStageUI.OpenActiveDepositAdsUI();

        if (m_isReconnectIntoGame)
        {
            string gameName = m_reconnectGameName;
            IsRecoonectIntoGame = false;
            ReenterGame(gameName);
        }
    }

    /// <summary>
    /// Takes the player back into the game, as a click on its lobby button does; the seat that the
    /// server kept is taken again from there.
    /// </summary>
    private void ReenterGame(string gameName)
    {
        if (string.IsNullOrEmpty(gameName))
        {
            return;
        }

        User.instance.GameName = gameName;
        UIManager.instance.GetUI<MainStageUI>().SetLobbyUIVisible(false);
        if (gameName == "BACR")
        {
            User.instance.NeedKeepSeat = false;
            InstanceMaker<Bacr_DataBase>.Instance.GetTableList(false);
        }
        else
        {
            User.instance.NeedKeepSeat = true;
            InstanceMaker<LobbyToGameManager>.Instance.Get(gameName).In();
        }
    }

    /// <summary>
    /// Calls back at once when the player's open id is known, else once the server has told it.
    /// </summary>
    public void GetUserOpenID(Action onOpenID)
    {
        if (!string.IsNullOrEmpty(User.instance.OpenID))
        {
            onOpenID();
            return;
        }

        MessageHandler.instance.send(MessageTypeID.C_GET_OP_ID_REQUEST, MessageTypeID.S_GET_OP_ID_RESPONSE, null,
            (object resObj) =>
            {
                SOPIDResponse response = resObj as SOPIDResponse;
                if (response == null)
                    return;
                if (MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
                {
                    User.instance.OpenID = response.getOpID();
                    onOpenID();
                }
            });
    }

    /// <summary>
    /// Asks for the player's gifts: those under way light the lobby's gift badge, and a timer checks
    /// when the oldest of them times out.
    /// </summary>
    public void UpdateSendGiftNotifyData()
    {
        MessageHandler.instance.send(MessageTypeID.C_GIFT_NOTIFY_DATA_REQUEST, MessageTypeID.S_GIFT_NOTIFY_DATA_RESPONSE, null, RecvSendGiftNotifyData);
    }

    private void RecvSendGiftNotifyData(object obj)
    {
        SGiftNotifyDataResponse response = obj as SGiftNotifyDataResponse;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            return;
        }

        List<NotifyData> notifyList = response.getNotifyList();
        // Drops the gifts that timed out before the badge counts what waits for an answer.
        NotifyCenter.instance.SendGiftTimerSet(notifyList, null);
        User.instance.sendGiftData.NotifyList = notifyList;
        User.instance.sendGiftData.RecordList = response.getRecordList();
    }
    #endregion

    #region 玩家屬性
    /// <summary>
    /// Applies the changed attributes to the player's data and refreshes the lobby's display.
    /// </summary>
    public void UpdatePlayerAttribute(List<UpdateAttribute> data)
    {
        UserData userData = User.instance.userData;
        foreach (UpdateAttribute attribute in data)
        {
            switch (attribute.type)
            {
                case PlayerAttributeType.GOLD_COIN:
                    userData.Money = CoinConversion.Parse(attribute.value);
                    break;
                case PlayerAttributeType.TRIAL_COIN:
                    userData.TrialCoin = CoinConversion.Parse(attribute.value);
                    break;
                case PlayerAttributeType.LUCKY_COIN:
                    userData.LuckyCoin = CoinConversion.Parse(attribute.value);
                    break;
                case PlayerAttributeType.LEVEL:
                    userData.Level = int.Parse(attribute.value);
                    // The game limit (which coin is played) follows the level.
                    InstanceMaker<GameLimitInfo>.Instance.m_simplePlayer.setLevel(userData.Level);
                    InstanceMaker<GameLimitInfo>.Instance.StateUpdate();
                    break;
                case PlayerAttributeType.VIP:
                    userData.VIP = int.Parse(attribute.value);
                    break;
                case PlayerAttributeType.SILENT_EXPIRE_TIME:
                    userData.SilentExpireTime = long.Parse(attribute.value);
                    break;
                case PlayerAttributeType.NAME:
                    userData.NickName = attribute.value;
                    break;
                case PlayerAttributeType.TOTAL_EXP:
                    userData.TotalExp = CoinConversion.Parse(attribute.value);
                    break;
                case PlayerAttributeType.VIP_EXP:
                    userData.VIPExp = long.Parse(attribute.value);
                    break;
                case PlayerAttributeType.INVITE_CODE:
                    userData.InviteCode = attribute.value;
                    break;
                case PlayerAttributeType.CRYSTAL:
                    userData.Crystal = int.Parse(attribute.value);
                    break;
                case PlayerAttributeType.BAN_TALK_TIME_BY_GMTOOL:
                    userData.BanTalkTime = long.Parse(attribute.value);
                    break;
                case PlayerAttributeType.EXP_IN_CURRENT_LEVEL:
                    userData.CurrentExp = CoinConversion.Parse(attribute.value);
                    break;
                case PlayerAttributeType.EXP_TO_NEXT_LEVEL:
                    userData.ToNextLevelExp = CoinConversion.Parse(attribute.value);
                    break;
                default:
                    Debuger.LogWarning("UpdatePlayerAttribute: no player data for attribute " + attribute.type);
                    break;
            }
        }

        if (UIManager.instance.IsUIExist<MainStageUI>())
        {
            UIManager.instance.GetUI<MainStageUI>().UpdatePlayerAttr();
        }
    }

    /// <summary>
    /// Applies the changes held while a score waited to be collected; the balance counts up to
    /// them.
    /// </summary>
    public IEnumerator UpdatePlayerAttribute()
    {
        if (m_heldAttributes.Count > 0)
        {
            lockScore = true;
            ApplyHeldAttributes();
        }
        yield break;
    }

    private void ApplyHeldAttributes()
    {
        if (m_heldAttributes.Count == 0)
            return;
        List<UpdateAttribute> held = new List<UpdateAttribute>(m_heldAttributes);
        m_heldAttributes.Clear();
        UpdatePlayerAttribute(held);
    }

    private void RecvUpdateAttribute(object obj)
    {
        List<UpdateAttribute> data = (List<UpdateAttribute>)AMFConvert.ChangeType(obj, typeof(List<UpdateAttribute>));

        // The ZCJB machine holds its own broadcasts until its score is collected.
        if (UIManager.instance.IsUIExistAndActive<ZcjbUI>())
        {
            UIManager.instance.GetUI<ZcjbUI>().zcjbScene.MoneyUpdateByBroadcase(data);
            return;
        }

        if (scoreController != null && IsCoinRise(data))
        {
            m_heldAttributes.AddRange(data);
            return;
        }

        UpdatePlayerAttribute(data);
    }

    private static bool IsCoinRise(List<UpdateAttribute> data)
    {
        UserData userData = User.instance.userData;
        foreach (UpdateAttribute attribute in data)
        {
            if (attribute.type == PlayerAttributeType.GOLD_COIN && CoinConversion.Parse(attribute.value) > userData.Money)
                return true;
            if (attribute.type == PlayerAttributeType.TRIAL_COIN && CoinConversion.Parse(attribute.value) > userData.TrialCoin)
                return true;
        }
        return false;
    }
    #endregion

    #region 伺服器通知
    private void AddBroadcastListener()
    {
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_PLAYER_UPDATE_ATTRIBUTE, RecvUpdateAttribute);
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_PLAYER_KICK, RecvKick);
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_SERVER_WAIT_TO_CLOSE, RecvServerWaitToClose);
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_SINGLE_GAME_MAINTAIN, RecvSingleGameMaintain);
    }

    private void RemoveBroadcastListener()
    {
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_PLAYER_UPDATE_ATTRIBUTE);
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_PLAYER_KICK);
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_SERVER_WAIT_TO_CLOSE);
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_SINGLE_GAME_MAINTAIN);
    }

    /// <summary>
    /// The server drops the connection after this notice; the lost connection then tells why.
    /// </summary>
    private void RecvKick(object obj)
    {
        User.instance.IsBeKick = (KickStatu)Convert.ToInt32(obj);
    }

    private void RecvServerWaitToClose(object obj)
    {
        MessageHandler.SetServerIsWaitToClose(false);
    }

    private void RecvSingleGameMaintain(object obj)
    {
        m_isSingleMaintain = true;
        m_singleMaintainCountdownTime = Convert.ToInt64(obj);
        MessageHandler.SetServerIsWaitToClose(true);
    }
    #endregion
}
