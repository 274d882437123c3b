using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's own info: head, name, level, VIP and balance, what was bet and won today and the
/// day's game records, one PlayerInfoRecordEntrySet row each. A record row opens the record's
/// details; an invitee's row opens the invitee popup with that player's name. C toggles the screen
/// (HotKeyManager.UseKey.KeyC while it is open).
/// </summary>
public class PlayerInfoUI : UIBase
{
    private Image m_Head;
    private Text m_Name;
    private Text m_Level;
    private Text m_VIP;
    private Text m_Money;
    private Text m_TodayBet;
    private Text m_TodayScore;
    private PlayerInfoRecordEntrySet[] m_Records;

    private GameObject m_RecordPopup;
    private Text m_RecordGame;
    private Text m_RecordMachine;
    private Text m_RecordRound;
    private Text m_RecordTime;
    private Text m_RecordBet;
    private Text m_RecordScore;
    private Text m_RecordGain;
    private Text m_RecordLastMoney;

    private GameObject m_InvitorPopup;
    private Text m_InvitorName;

    public PlayerInfoUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        Button button;
        m_Head = GetUIComponent<Image>("Frame/Head/Mask/HeadSprite");
        m_Name = GetUIComponent<Text>("Frame/Info/Name");
        m_Level = GetUIComponent<Text>("Frame/Info/Level");
        m_VIP = GetUIComponent<Text>("Frame/Info/VIP");
        m_Money = GetUIComponent<Text>("Frame/Info/Money");
        m_TodayBet = GetUIComponent<Text>("Frame/Info/TodayBet");
        m_TodayScore = GetUIComponent<Text>("Frame/Info/TodayScore");
        m_Records = GetUIComponent<Transform>("Frame/Record/List").GetComponentsInChildren<PlayerInfoRecordEntrySet>(true);

        m_RecordPopup = GetUIComponent<GameObject>("RecordPopup");
        m_RecordGame = GetUIComponent<Text>("RecordPopup/Game");
        m_RecordMachine = GetUIComponent<Text>("RecordPopup/Machine");
        m_RecordRound = GetUIComponent<Text>("RecordPopup/Round");
        m_RecordTime = GetUIComponent<Text>("RecordPopup/Time");
        m_RecordBet = GetUIComponent<Text>("RecordPopup/Bet");
        m_RecordScore = GetUIComponent<Text>("RecordPopup/Score");
        m_RecordGain = GetUIComponent<Text>("RecordPopup/Gain");
        m_RecordLastMoney = GetUIComponent<Text>("RecordPopup/LastMoney");
        SetButton("RecordPopup/CloseBtn", out button, o => m_RecordPopup.SetActive(false), EffectSound.UI_Close);

        m_InvitorPopup = GetUIComponent<GameObject>("InvitorPopup");
        m_InvitorName = GetUIComponent<Text>("InvitorPopup/Name");
        SetButton("InvitorPopup/CloseBtn", out button, o => m_InvitorPopup.SetActive(false), EffectSound.UI_Close);

        SetButton("Frame/CloseBtn", out button, o => hideUI(), EffectSound.UI_Close);
        AddButtonEvent(GetUIComponent<GameObject>("Mask"), o => hideUI(), EffectSound.UI_Close);
    }

    /// <summary>
    /// Shows what User holds at once and asks the server for today's figures and records.
    /// </summary>
    public override void showUI()
    {
        base.showUI();
        m_RecordPopup.SetActive(false);
        m_InvitorPopup.SetActive(false);
        m_Head.sprite = User.instance.Get_Sprite_Facephoto(User.instance.userData.FacePhoto);
        m_Name.text = User.instance.userData.NickName;
        m_Level.text = User.instance.userData.Level.ToString();
        m_VIP.text = User.instance.userData.VIP.ToString();
        m_Money.text = User.instance.userData.CurrentCoins.ToString("N0");
        m_TodayBet.text = string.Empty;
        m_TodayScore.text = string.Empty;
        SetRecords(null);

        HotKeyManager.NowUse = HotKeyManager.UseKey.KeyC;
        HotKeyManager.Escmanger.Remove(hideUI);
        HotKeyManager.Escmanger.Add(hideUI);

        MessageHandler.instance.send(MessageTypeID.C_CHARACTER_INFO_REQUEST, MessageTypeID.S_CHARACTER_INFO_RESPONSE,
            new CharacterInfoRequest(User.instance.GameTime, string.Empty), OnCharacterInfo);
    }

    public override void hideUI()
    {
        base.hideUI();
        if (HotKeyManager.NowUse == HotKeyManager.UseKey.KeyC)
            HotKeyManager.NowUse = HotKeyManager.UseKey.none;
        HotKeyManager.Escmanger.Remove(hideUI);
    }

    /// <summary>
    /// Opens the details of one game record.
    /// </summary>
    public void SetPopupRecordPage(GameLogInfo info)
    {
        m_RecordGame.text = BasicSetting_AMFConfig.instance.GetGameName(info.gameName);
        m_RecordMachine.text = info.machineId.ToString();
        m_RecordRound.text = info.roundNumber;
        m_RecordTime.text = TimerManager.instance.TransStringTimeTotal(info.time, 10000);
        m_RecordBet.text = info.bet;
        m_RecordScore.text = info.score;
        m_RecordGain.text = info.gain;
        m_RecordLastMoney.text = info.lastplayerMoney;
        m_RecordPopup.SetActive(true);
    }

    /// <summary>
    /// Opens the invitee popup on the named player; the commission detail that the row asked for
    /// is that player's.
    /// </summary>
    public void SetPopupInvitorPagePlayerName(string name)
    {
        m_InvitorName.text = name;
        m_InvitorPopup.SetActive(true);
    }

    private void OnCharacterInfo(object obj)
    {
        CharacterInfoResponse response = (CharacterInfoResponse)obj;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(response.errorCode.ToString(), MessageBoxPos.Msg))
            return;

        m_TodayBet.text = response.todayBet;
        m_TodayScore.text = response.todayScore;
        SetRecords(response);
    }

    /// <summary>
    /// Fills the record rows in order and clears the rest.
    /// </summary>
    private void SetRecords(CharacterInfoResponse response)
    {
        for (int i = 0; i < m_Records.Length; i++)
        {
            m_Records[i].ClearContent();
            if (response != null && response.gameInfoLog != null && i < response.gameInfoLog.Count)
            {
                m_Records[i].SetContent((i + 1).ToString(), response.gameInfoLog[i]);
            }
        }
    }
}
