/*
 * Builds the auto-play settings panel: the round count, eight stop-condition toggles, and three
 * amount fields with their OK markers. AutoPlaySetting stores the bet and callback and fills the
 * panel from an AutoPlayData; toggle and input handlers write back into that same object. The
 * Start button or Enter hands a copy of it to the callback. While play runs,
 * CheckAutoPlayStopCondition and CheckAutoPlayCoin test that data against the user's current
 * coins. The Set..._OK methods show which condition was met, and showUI and ClearHotKey register
 * and remove the Esc and Enter keys.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static HotKeyManager;

public class AutoPlayUI : UIBase
{
    /// <summary>
    /// Round-count limits used by CheckAndSetCount. int.MaxValue sits outside this range and stands
    /// for unlimited play.
    /// </summary>
    private const int iMinAutoPlay = 1;
    private const int iMaxAutoPlay = 99999;

    private Button m_CloseBtn;               //关闭自动游玩UI
    private Button m_Mask;
    private Button m_AutoRoundCustomBtn;     //自定义自动次数
    private Button m_StartBtn;               //开始 确认 按钮
    private GameObject m_AutoRoundSelectBtn; //自动次数选择按钮

    private InputField m_AutoRoundInputField;       //自动游玩次数输入栏位
    private InputField m_Input_CoinOver;            //自动停止形式 获得金额
    private InputField m_Input_CoinLess;            //自动停止形式 遗失金额
    private InputField m_Input_ScoreOver;           //自动停止形式 单次获得金额
    private Toggle m_AutoPlayStop_CoinOver;         //自动游玩下次取消条件 勾选"达成获得金额下次取消"
    private Toggle m_AutoPlayStop_CoinLess;         //自动游玩下次取消条件 选择"低于最低获得金额下次取消"
    private Toggle m_AutoPlayStop_ScoreOver;        //自动游玩下次取消条件 选择"达成单次获得金额下次取消"
    private Toggle m_AutoPlayStop_AutoAllStop;      //自动游玩下次取消条件 选择"播放Bonus中和自由游戏中下次取消"
    private Toggle m_AutoPlayStop_JPWin;            //自动游玩下次取消条件 达成JP赢取时下次取消游玩
    private Toggle m_AutoPlayStop_StopRemind;       //自动游玩下次取消条件 当获取设定提醒金额时下次取消游玩
    private Toggle m_AutoPlayStop_BonusOrFreeGame;  //自动游玩下次取消条件 优惠游戏出现时取消游玩
    private Toggle m_AutoPlayStop_PlayOffline;      //离线继续自动游玩
    private GameObject m_Complete_CoinOver;
    private GameObject m_Complete_CoinLess;
    private GameObject m_Complete_SocreOver;
    private GameObject m_Complete_JPWin;
    private AutoPlayPopUI m_PopUI;

    private Action<AutoPlayData> StartBetEvent;
    private AutoPlayData m_autoplaydata = new AutoPlayData();
    public bool isStopSound = false;
    private bool isHaveJP;
    private bool isHaveBouns;

    /// <summary>
    /// Set whenever a field is being typed into. The Enter hotkey consumes it once, so the Enter
    /// that submits a field does not also start play.
    /// </summary>
    private bool isValueUpdate = false;//限制数值被自改
    private int BetValue;
    private int betTotalQuota;
    private Color colorGreen = new Color(0.004f, 0.914f, 0.114f);//輸入框字體

    public AutoPlayUI() : base(Layer.Second)
    {

    }
    /// <summary>
    /// BetValue is overwritten whenever the incoming bet differs; otherwise the local argument is
    /// zeroed instead, which has no further effect.
    /// </summary>
    public void AutoPlaySetting(Action<AutoPlayData> callBack, int _BetValue, bool hasJP, bool hasBouns = true)
    {
        if (BetValue != _BetValue)
        {
            BetValue = _BetValue;
        }
        else
        {
            _BetValue = 0;
        }
        
        isHaveJP = hasJP;
        isHaveBouns = hasBouns;
        // A different callback means a new caller, so the data and the row layout are rebuilt. The
        // same callback keeps the settings from the last session. Either way SetAutoPlayData then
        // refreshes the panel and the default amounts for the current bet.
        if (StartBetEvent != callBack)
        {
            StartBetEvent = null;
            StartBetEvent = callBack;            
            m_autoplaydata = new AutoPlayData();
            initValue();
        }
        SetAutoPlayData(m_autoplaydata);
    }

    /// <summary>
    /// These four methods light an option's OK marker. The marker is hidden again when that toggle
    /// changes or its amount is edited.
    /// </summary>
    public void SetCoinOver_OK()
    {
        m_Complete_CoinOver.SetActive(true);
    }
    public void SeCoinLess_OK()
    {
        m_Complete_CoinLess.SetActive(true);
    }
    public void Set_SocreOver_OK()
    {
        m_Complete_SocreOver.SetActive(true);
    }
    public void SetJPWin_OK()
    {
        m_Complete_JPWin.SetActive(true);
    }
    public override void init()
    {
        //[Close UI]
        SetButton("Mask", out m_Mask, CloseClick, EffectSound.UI_Close);
        SetButton("CloseBtn", out m_CloseBtn, CloseClick, EffectSound.UI_Close);
   
        //[Set Auto]
        SetButton("AutoRound/Custom", out m_AutoRoundCustomBtn, AutoRoundCustomClick, EffectSound.UI_Pick);
        SetButton("StartBtn", out m_StartBtn, StartClick, EffectSound.UI_Confirm);
        m_AutoRoundSelectBtn = UIGameObject.transform.Find("AutoRound/SelectBtn").gameObject;
        EventTriggerListener.Get(m_AutoRoundSelectBtn).onClick += OpenAutoRoundPopUI;
        ButtonEffectSoundListener.SetButtonSound(m_AutoRoundSelectBtn, EffectSound.UI_Pick, EffectSound.None);
        m_AutoRoundInputField = GetUIComponent<InputField>("AutoRound/InputField");

        SetInputFiled("Options/Option1/Input", out m_Input_CoinOver, SetText_CoinOver);
        // Clicking an amount field empties it so a new number can be typed. The handler passed to
        // SetInputFiled then parses the entry.
        EventTriggerListener.Get(m_Input_CoinOver.gameObject).onClick += a => { m_Input_CoinOver.text = string.Empty; };
        SetInputFiled("Options/Option2/Input", out m_Input_CoinLess, SetText_CoinLess);
        EventTriggerListener.Get(m_Input_CoinLess.gameObject).onClick += a => { m_Input_CoinLess.text = string.Empty; };
        SetInputFiled("Options/Option3/Input", out m_Input_ScoreOver, SetText_ScoreOver);
        EventTriggerListener.Get(m_Input_ScoreOver.gameObject).onClick += a => { m_Input_ScoreOver.text = string.Empty; };
        // Looks up the round InputField again and attaches AutoRoundCustomSet, which runs when the
        // custom count is entered.
        SetInputFiled("AutoRound/InputField", out m_AutoRoundInputField, AutoRoundCustomSet);
        m_PopUI = UIGameObject.transform.Find("AutoPlayPopUI").GetComponent<AutoPlayPopUI>();
        // A choice in the popup goes through SetAutoRound, so it is clamped the same way as typed
        // counts.
        m_PopUI.onChange = SetAutoRound;

        InitOptions();
    }
    private void InitOptions()
    {
        m_AutoPlayStop_CoinOver = GetUIComponent<Toggle>("Options/Option1/Select");
        m_AutoPlayStop_CoinLess = GetUIComponent<Toggle>("Options/Option2/Select");
        m_AutoPlayStop_ScoreOver = GetUIComponent<Toggle>("Options/Option3/Select");
        m_AutoPlayStop_AutoAllStop = GetUIComponent<Toggle>("Options/Option4/Select");
        m_AutoPlayStop_JPWin = GetUIComponent<Toggle>("Options/Option5/Select");
        // Option7 holds the reminder toggle and Option6 the bonus/free-game toggle. initValue
        // moves these rows by their parents.
        m_AutoPlayStop_StopRemind = GetUIComponent<Toggle>("Options/Option7/Select");
        m_AutoPlayStop_BonusOrFreeGame = GetUIComponent<Toggle>("Options/Option6/Select");
        m_AutoPlayStop_PlayOffline = GetUIComponent<Toggle>("Options/Option8/Select");
        m_Complete_CoinOver = GetUIComponent<GameObject>("Options/Option1/OK");
        m_Complete_CoinLess = GetUIComponent<GameObject>("Options/Option2/OK");
        m_Complete_SocreOver = GetUIComponent<GameObject>("Options/Option3/OK");
        m_Complete_JPWin = GetUIComponent<GameObject>("Options/Option5/OK");
        // Clearing listeners before adding keeps repeated init calls from stacking duplicate
        // handlers on the three amount toggles.
        m_AutoPlayStop_CoinOver.onValueChanged.RemoveAllListeners();
        m_AutoPlayStop_CoinLess.onValueChanged.RemoveAllListeners();
        m_AutoPlayStop_ScoreOver.onValueChanged.RemoveAllListeners();
        // Ticking turns the amount green to show it is user-set. Unticking turns it white and lets
        // ValueUpdate put back the computed default. Both hide the OK marker.
        m_AutoPlayStop_CoinOver.onValueChanged.AddListener(b => { m_Input_CoinOver.textComponent.color = b ? colorGreen : Color.white; if (!b) { ValueUpdate(); } m_Complete_CoinOver.SetActive(false); });
        m_AutoPlayStop_CoinLess.onValueChanged.AddListener(b => { m_Input_CoinLess.textComponent.color = b ? colorGreen : Color.white; if (!b) { ValueUpdate(); } m_Complete_CoinLess.SetActive(false); });
        m_AutoPlayStop_ScoreOver.onValueChanged.AddListener(b => { m_Input_ScoreOver.textComponent.color = b ? colorGreen : Color.white; if (!b) { ValueUpdate(); } m_Complete_SocreOver.SetActive(false); });
        m_AutoPlayStop_JPWin.onValueChanged.AddListener(b => { m_Complete_JPWin.SetActive(false); });
    }
    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
    public void SetAutoPlayData(AutoPlayData value)
    {
        m_autoplaydata = value;
        // int.MaxValue is the unlimited sentinel, shown with a table string instead of a number.
        if (m_autoplaydata.playcount == int.MaxValue)
        {
            m_AutoRoundInputField.text = StringTable_AMFConfig.instance.GetString(42104);
        }
        else
        {
            m_AutoRoundInputField.text = m_autoplaydata.playcount.ToString();
        }
        // Setting isOn fires the toggle listeners above when the state changes, so the amount
        // colors and markers follow the loaded data.
        m_AutoPlayStop_CoinLess.isOn = m_autoplaydata.isCoinLess;
        m_AutoPlayStop_CoinOver.isOn = m_autoplaydata.isCoinOver;
        m_AutoPlayStop_ScoreOver.isOn = m_autoplaydata.isScoreover;
        m_AutoPlayStop_AutoAllStop.isOn = m_autoplaydata.isAutoAllStop;
        m_AutoPlayStop_JPWin.isOn = m_autoplaydata.isJPWinStop;
        m_AutoPlayStop_StopRemind.isOn = m_autoplaydata.isStopRemind;
        m_AutoPlayStop_BonusOrFreeGame.isOn = m_autoplaydata.isBonousOrFreestop;
        m_AutoPlayStop_PlayOffline.isOn = m_autoplaydata.isOfflineAutoPlay;
        Color color;
        color = m_AutoPlayStop_ScoreOver.isOn?colorGreen:Color.white;

        m_Input_ScoreOver.text = m_autoplaydata.valueScoreover.ToString("N0");
        m_Input_ScoreOver.textComponent.color = color;

        color = m_AutoPlayStop_CoinOver.isOn?colorGreen:Color.white;
        m_Input_CoinOver.text = m_autoplaydata.valueCoinOver.ToString("N0");
        m_Input_CoinOver.textComponent.color = color;

        color = m_AutoPlayStop_CoinLess.isOn?colorGreen:Color.white;
        m_Input_CoinLess.text = m_autoplaydata.valueCoinLess.ToString("N0");
        m_Input_CoinLess.textComponent.color = color;

        // The bet stored by AutoPlaySetting becomes the base for the defaults, and ValueUpdate is
        // run last so it uses it.
        betTotalQuota = BetValue;
        ValueUpdate();
    }
    /// <summary>
    /// Only unticked conditions get a default based on the bet: coins plus 200 bets, coins minus
    /// 200 bets (floored at 0), and 150 bets for a single win. For example, 10,000 coins and a bet
    /// of 20 give 14,000, 6,000 and 3,000. Ticked amounts keep what the user typed.
    /// </summary>
    private void ValueUpdate()
    {
        if (m_AutoPlayStop_CoinOver.isOn == false)
        {
            m_autoplaydata.valueCoinOver = (long)User.instance.userData.CurrentGainRateCoins + 200 * betTotalQuota;
            string setValue = m_autoplaydata.valueCoinOver.ToString("#,#", CultureInfo.InvariantCulture);
            m_Input_CoinOver.text = setValue;
        }
        if (m_AutoPlayStop_CoinLess.isOn == false)
        {
            m_autoplaydata.valueCoinLess = (long)User.instance.userData.CurrentGainRateCoins - 200 * betTotalQuota;
            // Keeps the lower limit from going negative when the balance is under 200 bets.
            m_autoplaydata.valueCoinLess = m_autoplaydata.valueCoinLess < 0 ? 0 : m_autoplaydata.valueCoinLess;
            m_Input_CoinLess.text = m_autoplaydata.valueCoinLess.ToString("N0");
        }
        if (m_AutoPlayStop_ScoreOver.isOn == false)
        {
            m_autoplaydata.valueScoreover = betTotalQuota * 150;
            m_Input_ScoreOver.text = m_autoplaydata.valueScoreover.ToString("N0");

        }
    }
    void CloseClick(GameObject go)
    {
        // Toggle states are copied into the data before hiding, so closing keeps the choices for
        // the next open.
        overrideData();
        hideUI();
        ClearHotKey();
    }
    public void esc()
    {
        CloseClick(null);
    }
    private void OpenAutoRoundPopUI(GameObject obj)
    {
        m_PopUI.OpenAutoPlayPopUI();
    }
    /// <summary>
    /// Swaps the round selector for the input field and focuses it. The flag stops the Enter that
    /// submits the count from also starting play.
    /// </summary>
    void AutoRoundCustomClick(GameObject go)
    {
        isValueUpdate = true;
        m_AutoRoundInputField.gameObject.SetActive(true);
        m_AutoRoundInputField.text = string.Empty;
        m_AutoRoundSelectBtn.SetActive(false);
        m_AutoRoundInputField.Select();
    }
    //傳回值
    void StartClick(GameObject go)
    {
        overrideData();
        // The JSON round trip hands the callback a separate deep copy, so later edits in this
        // panel do not change the running settings.
        StartBetEvent(JsonConvert.DeserializeObject<AutoPlayData>(JsonConvert.SerializeObject(m_autoplaydata)));
        hideUI();
        ClearHotKey();
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_BtnGetCredit, false, 0, 0.8f);
    }
    /// <summary>
    /// The table string 1901044 selects unlimited play. Any other text is parsed; a failed parse
    /// leaves 0, which CheckAndSetCount raises to 1.
    /// </summary>
    public void SetAutoRound(string value)
    {
        if (value == StringTable_AMFConfig.instance.GetString(1901044))
        {
            CheckAndSetCount(int.MaxValue);
        }
        else
        {
            int icount = 0;
            int.TryParse(value, out icount);
            CheckAndSetCount(icount);

        }
    }
    void AutoRoundCustomSet(string value)
    {
        SetAutoRound(value);
        m_AutoRoundInputField.gameObject.SetActive(false);
        m_AutoRoundSelectBtn.SetActive(true);
    }
    /// <summary>
    /// Clamps the count to 1..99999 unless it is the unlimited sentinel, then updates the selector
    /// label and playcount. For example, 0 becomes 1 and 123456 becomes 99999.
    /// </summary>
    private void CheckAndSetCount(int value)
    {
        if (value != int.MaxValue)
        {
            if (value < iMinAutoPlay)
            {
                value = iMinAutoPlay;
            }
            else if (value > iMaxAutoPlay)
            {
                value = iMaxAutoPlay;
            }
            GetUIComponent<Text>("AutoRound/SelectBtn/Text").text = value.ToString();
        }
        else
        {
            GetUIComponent<Text>("AutoRound/SelectBtn/Text").text = StringTable_AMFConfig.instance.GetString(42104);
        }
        m_autoplaydata.playcount = value;
    }
    //獲取輸入次數
    void SetText_ScoreOver(string value)
    {
        isValueUpdate = true;
        m_AutoPlayStop_ScoreOver.isOn = true;
        value = Regex.Replace(value, "[^0-9]", string.Empty);
        long.TryParse(value, out m_autoplaydata.valueScoreover);
        ValueUpdate();
    }
    void SetText_CoinOver(string value)
    {
        isValueUpdate = true;
        // Editing clears the OK marker, since the new target has not been reached yet.
        m_Complete_CoinOver.SetActive(false);
        m_AutoPlayStop_CoinOver.isOn = true;

        value = Regex.Replace(value, "[^0-9]", string.Empty);
        long.TryParse(value, out m_autoplaydata.valueCoinOver);
        ValueUpdate();
    }
    void SetText_CoinLess(string value)
    {
        isValueUpdate = true;
        m_Complete_CoinLess.SetActive(false);
        m_AutoPlayStop_CoinLess.isOn = true;

        value = Regex.Replace(value, "[^0-9]", string.Empty);
        long.TryParse(value, out m_autoplaydata.valueCoinLess);
        ValueUpdate();
    }

    public override void showUI()
    {

        base.showUI();

        // Esc closes through esc. Enter starts play unless a field edit has just set
        // isValueUpdate, and then it only clears the flag.
        HotKeyManager.Escmanger.Add(esc);
        HotKeyManager.NowUse = UseKey.KeyA;
        GameHotKey[HotKey.Enter] = () =>
        {
            //防止輸入時點擊Enter開玩
            if (isValueUpdate)
            {
                isValueUpdate = false;
                return;
            }
            StartClick(null);
        };
    }
    private void initValue()
    {
        m_Complete_CoinOver.SetActive(false);
        m_Complete_CoinLess.SetActive(false);
        m_Complete_SocreOver.SetActive(false);
        m_Complete_JPWin.SetActive(false);

        GameObject jp = m_AutoPlayStop_JPWin.transform.parent.gameObject;
        GameObject bonus = m_AutoPlayStop_BonusOrFreeGame.transform.parent.gameObject;
        // Without JP or without bonus, that row is hidden and the rows below are moved up to fill
        // its place. With both available, the full layout is used.
        if (!isHaveJP || !isHaveBouns)
        {
            if (!isHaveJP)
            {
                jp.SetActive(false);
                bonus.SetActive(true);

                m_AutoPlayStop_BonusOrFreeGame.transform.parent.localPosition = new Vector3(-409, -118, 0);
                m_AutoPlayStop_StopRemind.transform.parent.localPosition = new Vector3(50, -116, 0);
                m_AutoPlayStop_PlayOffline.transform.parent.localPosition = new Vector3(-408, -183, 0);

            }
            if (!isHaveBouns)
            {
                bonus.SetActive(false);
                jp.SetActive(true);

                m_AutoPlayStop_StopRemind.transform.parent.localPosition = new Vector3(50, -116, 0);
                m_AutoPlayStop_PlayOffline.transform.parent.localPosition = new Vector3(-408, -182, 0);
            }
        }
        else
        {
            jp.SetActive(true);
            bonus.SetActive(true);

            m_AutoPlayStop_BonusOrFreeGame.transform.parent.localPosition = new Vector3(50, -116, 0);
            m_AutoPlayStop_PlayOffline.transform.parent.localPosition = new Vector3(-408, -183, 0);
            m_AutoPlayStop_StopRemind.transform.parent.localPosition = new Vector3(51, -182, 0);
        }
        // Resets playcount to unlimited. The next line then puts table string 1901024 on the
        // selector label in place of the unlimited text.
        CheckAndSetCount(int.MaxValue);
        GetUIComponent<Text>("AutoRound/SelectBtn/Text").text = StringTable_AMFConfig.instance.GetString(1901024);
    }
    void overrideData()
    {
        m_autoplaydata.isCoinLess = m_AutoPlayStop_CoinLess.isOn;
        m_autoplaydata.isCoinOver = m_AutoPlayStop_CoinOver.isOn;
        m_autoplaydata.isScoreover = m_AutoPlayStop_ScoreOver.isOn;
        m_autoplaydata.isAutoAllStop = m_AutoPlayStop_AutoAllStop.isOn;
        m_autoplaydata.isJPWinStop = m_AutoPlayStop_JPWin.isOn;
        m_autoplaydata.isStopRemind = m_AutoPlayStop_StopRemind.isOn;
        m_autoplaydata.isBonousOrFreestop = m_AutoPlayStop_BonusOrFreeGame.isOn;
        m_autoplaydata.isOfflineAutoPlay = m_AutoPlayStop_PlayOffline.isOn;
        isStopSound = m_AutoPlayStop_StopRemind.isOn;
    }
    /// <summary>
    /// 自動遊玩停止條件確認
    /// </summary>
    /// <param name="nowCount">自動遊玩次數-1</param>
    /// <param name="nowMoneny">單次最大獲利</param>
    /// <returns></returns>
    public bool CheckAutoPlayStopCondition(int nowCount, int nowMoneny)
    {
        if (nowCount - 1 == 0 || CheckAutoPlayCoin(nowMoneny))
        {
            UIManager.instance.ShowUI<MessageLineUI>().AutopPlayMessage(false);
            return true;
        }
        return false;
    }
    public bool CheckAutoPlayCoin(int nowMoneny)
    {
        // Each test runs only if its toggle is ticked, and the comparisons are strict. For
        // example, 10,000 coins plus a win of 4,500 is 14,500, which is over 14,000 and stops
        // play; exactly 14,000 would not.
        if (m_autoplaydata.isCoinOver && User.instance.userData.CurrentGainRateCoins + nowMoneny > m_autoplaydata.valueCoinOver)
        {
            return true;
        }
        if (m_autoplaydata.isCoinLess && User.instance.userData.CurrentGainRateCoins + nowMoneny < m_autoplaydata.valueCoinLess)
        {
            return true;
        }
        if (m_autoplaydata.isScoreover && nowMoneny > m_autoplaydata.valueScoreover)
        {
            return true;
        }
        return false;
    }
    public bool isAutoAllstop
    {
        get
        {
            return m_autoplaydata.isAutoAllStop;
        }
    }
    void ClearHotKey()
    {
        // Undoes what showUI registered, so Enter and Esc stop acting on this panel once it is
        // hidden.
        GameHotKey[HotKey.Enter] = null;
        NowUse = UseKey.none;
        isValueUpdate = false;
        Escmanger.Clear();
    }

}
