/*
 * Runs a bank window. On show it asks the server for bank info, and a successful reply shows the
 * balance and then loads the rebate reward grid. That grid comes from a static cached list until
 * the server's next check time, or else from a fresh request. Deposit and withdraw check the typed
 * amount and stage it in m_Reqvalue and m_Type, then open a password window whose confirm button
 * sends the request. Claiming one reward or all rewards works out the gain as the new balance
 * minus the shown one, then removes the claimed grid items. The record page merges server log
 * pages with rows cached in a local SQLite table, grouped by an integer LogFlag, and feeds them to
 * a looping scroll view through GetBankLogData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the third UI layer and also takes left, right and Enter hotkey callbacks through
/// RLBtnInterface and EnterInterface. Those callbacks only act while the password window is shown
/// and its input field has no focus.
/// </summary>
public class BankUI : UIBase, RLBtnInterface, EnterInterface
{
    private GameObject m_BlockPage;
    private GameObject m_CloseBtn;
    private GameObject m_BankPwdBtn;
    private GameObject m_BankRecordBtn;
    private Text       m_Balance;
    private InputField m_GoldInput;
    private GameObject m_WithdrawBtn;
    private GameObject m_DepositBtn;
    private GameObject m_PwdWindow;
    private GameObject m_PwdWindow_BlockPage;
    private GameObject m_PwdWindow_ConfirmBtn;
    private GameObject m_PwdWindow_CancelBtn;
    private GameObject m_PwdWindow_CloseBtn;
    private InputField m_PwdWindow_Input;
    /// <summary>
    /// Staged request kind and amount. They are set when the password window opens and reset to
    /// None and 0 by closePwdWindow, and ConfirmBtn sends whatever is stored here at click time.
    /// </summary>
    private BankRequestType m_Type;
    private long m_Reqvalue;
    private ScrollRect m_RewardList;
    private GameObject m_RewardAllBtn;
    private GameObject m_RewardContent;
    private GameObject m_RewardGridGroup;
    private GameObject m_RewardGridItem;
    /// <summary>
    /// Height added per row of two reward items when ResizeRewardListGridGoup grows the content
    /// past its fixed size. RuleTextHeight is added once on top.
    /// </summary>
    private const int RewardGridHeight = 145;
    /// <summary>
    /// Keys are the index i used in each grid object's name Reward_i. Single claims remove one key
    /// without renumbering, so keys can have gaps until UpdateRewardList rebuilds the grid.
    /// </summary>
    private Dictionary<int, RewardGridItem> m_RewardObjDic = new Dictionary<int, RewardGridItem>();
    private const int RowCountPage = 2;
    private const int RuleTextHeight = 80;
    /// <summary>
    /// Static, so it outlives this window instance. ClickRewardItemBtn stores the clicked name here
    /// and ClearRewardItem parses it back when the claim reply arrives.
    /// </summary>
    private static String m_UseItemName;
    /// <summary>
    /// Static list of rebates, filled by RecvRewardList and reused by initRewardList until
    /// NextCheckRewardTime passes. Claim replies remove entries from it in place.
    /// </summary>
    private static List<SRebateData> m_RewardInfoList;
    private GameObject m_BankRecordPage;
    private GameObject m_BankRecord_CloseBtn;
    private GameObject m_BankRecord_BlockPage;
    private GameObject m_BankRecordItem;
    private LoopVerticalScrollRect m_BankRecordScroll;
    private const int DefaultPageItemCount = 15;
    /// <summary>
    /// Row count handed to the record scroll. It is replaced by m_BankRecordList.Count whenever a
    /// reply leaves at least one record.
    /// </summary>
    private int TotalOfNodeItemCount = 20;
    /// <summary>
    /// Raw balance string from the last reply. The reward claim handlers strip commas from it and
    /// parse it as the balance before the claim.
    /// </summary>
    private String m_NowBalanceValue = String.Empty;
    /// <summary>
    /// Server flag from the last record reply; it decides whether the locally cached rows are
    /// appended to the list.
    /// </summary>
    private Boolean IsHasDetailLeft;
    /// <summary>
    /// Set by the first update reply. After that, initBankRecordScroll only changes totalCount and
    /// no longer clears and refills cells.
    /// </summary>
    private Boolean IsUpdateStart;
    /// <summary>
    /// Set when an update pass finds nothing left and no lower batch below flag 0. UpdateCheck then
    /// returns at once until ClickBankRecordBtn clears it.
    /// </summary>
    private Boolean IsLogUpdateFinish;
    private int m_LastItemIndex;
    /// <summary>
    /// Rows read from SQLite by StartCheck or UpdateCheck. They join the list only when the server
    /// reports nothing left, and each reply clears this list at its end.
    /// </summary>
    private List<BankRecordLog> m_LocalDataList = new List<BankRecordLog>();
    /// <summary>
    /// Highest LogFlag found in the local table, or 0 for an empty table. First-page rows get one
    /// more than this, while update rows reuse it.
    /// </summary>
    private int m_NowLogFlag;
    /// <summary>
    /// Request window in milliseconds of server time. Start is the newer bound and end the older
    /// one, as StartCheck sets start to now and end to 30 days back.
    /// </summary>
    private long m_LogStartTime;
    private long m_LogEndTime;
    /// <summary>
    /// Source list for the record scroll, in the order rows were added. ClickBankRecordBtn empties
    /// it on each open of the page.
    /// </summary>
    private List<SSimpleBankLog> m_BankRecordList = new List<SSimpleBankLog>();
    public BankUI() : base(Layer.Third) { }

    public override void init()
    {
        // Lookups must run before setUnitEvent, which attaches listeners to the objects found
        // here.
        findUnitObject();
        setUnitEvent();
    }

    public override void showUI()
    {
        base.showUI();
        // Bank info is requested on every show. The balance and the reward grid fill in only when
        // RecvBankInfo succeeds.
        initBankUI();
        UIManager.instance.GetUI<MainStageUI>().ClearRedPointQuery((int)RedPointSystemType.BANK);

        // Registers hideUI with the Escape list and marks text input as active. hideUI later
        // clears the whole Escape list and takes this out of the hotkey objects again.
        HotKeyManager.Escmanger.Add(hideUI);
        HotKeyManager.TextInput = true;
        // Being in HotkeyObjList is what lets the hotkey manager reach Left, Right and Enter
        // below.
        HotKeyManager.HotkeyObjList.Add(this);
    }

    public override void hideUI()
    {
        base.hideUI();

        // Clears every registered Escape handler, not only hideUI. PwdEvent and Esc entries added
        // while the window was open go with it.
        HotKeyManager.Escmanger.Clear();
        HotKeyManager.HotkeyObjList.Remove(this);
        // The close sound plays here only when Escape was pressed in the same frame. Button clicks
        // get their sound from ButtonEffectSoundListener instead.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Close);
        }
        HotKeyManager.TextInput = false;
    }

    /// <summary>
    /// Escape handler pushed by ClickBankRecordBtn. It hides the record page if shown and hides the
    /// password window without clearing its fields, then unregisters itself.
    /// </summary>
    void Esc()
    {
        if (m_BankRecordPage.activeSelf)
        {
            m_BankRecordPage.SetActive(false);
        }
        m_PwdWindow.SetActive(false);
        HotKeyManager.Escmanger.Remove(Esc);

        AudioManager.instance.EffectSound_Play(EffectSound.UI_Close);
    }


    /// <summary>
    /// Reports every game event as handled without acting on any of them.
    /// </summary>
    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    private void findUnitObject()
    {
      // Paths are relative to UIGameObject. If a child is renamed, Find returns null and the
      // following .gameObject or GetComponent access throws.
      m_BlockPage            = UIGameObject.transform.Find("BG/BlockPage").gameObject;
      m_CloseBtn             = UIGameObject.transform.Find("CloseBtn").gameObject;
      m_BankPwdBtn           = UIGameObject.transform.Find("BankPasswordBtn").gameObject;
      m_BankRecordBtn        = UIGameObject.transform.Find("BankRecordBtn").gameObject;
      m_Balance              = UIGameObject.transform.Find("Balance/Text").GetComponent<Text>();
      m_GoldInput            = UIGameObject.transform.Find("GoldTool/GoldInput").GetComponent<InputField>();
      m_WithdrawBtn          = UIGameObject.transform.Find("GoldTool/WithdrawBtn").gameObject;
      m_DepositBtn           = UIGameObject.transform.Find("GoldTool/DepositBtn").gameObject;
      m_RewardList           = UIGameObject.transform.Find("RewardGrid/RewardList").GetComponent<ScrollRect>();
      m_RewardAllBtn         = UIGameObject.transform.Find("RewardGrid/RewardList/Viewport/Content/Title/RewardAllBtn").gameObject;
      m_RewardContent        = UIGameObject.transform.Find("RewardGrid/RewardList/Viewport/Content").gameObject;
      m_RewardGridGroup      = UIGameObject.transform.Find("RewardGrid/RewardList/Viewport/Content/GridGroup").gameObject;
      // Template for the reward cells; CreateGrid instantiates one copy per rebate.
      m_RewardGridItem       = ResourceCenter.instance.getResource("RewardGridItem", ".prefab", "Prefabs/UI/") as GameObject;
      m_PwdWindow            = UIGameObject.transform.Find("PasswordWindow").gameObject;
      m_PwdWindow_BlockPage  = UIGameObject.transform.Find("PasswordWindow/BG/BlockPage").gameObject;
      m_PwdWindow_ConfirmBtn = UIGameObject.transform.Find("PasswordWindow/ConfirmBtn").gameObject;
      m_PwdWindow_CancelBtn  = UIGameObject.transform.Find("PasswordWindow/CancelBtn").gameObject;
      m_PwdWindow_CloseBtn   = UIGameObject.transform.Find("PasswordWindow/CloseBtn").gameObject;
      m_PwdWindow_Input      = UIGameObject.transform.Find("PasswordWindow/PasswordInput").GetComponent<InputField>();
      m_BankRecordPage       = UIGameObject.transform.Find("BankRecordPage").gameObject;
      m_BankRecord_CloseBtn  = UIGameObject.transform.Find("BankRecordPage/CloseBtn").gameObject;
      m_BankRecord_BlockPage = UIGameObject.transform.Find("BankRecordPage/BG/BlockPage").gameObject;
      // Only this prefab's name is used, as prefabName for the looping record scroll.
      m_BankRecordItem       = ResourceCenter.instance.getResource("BankRecordItem", ".prefab", "Prefabs/UI/") as GameObject;
      m_BankRecordScroll     = UIGameObject.transform.Find("BankRecordPage/RecordGrid2").GetComponent<LoopVerticalScrollRect>();
    }

    private void setUnitEvent()
    {
        // Every close button and block page goes to ClickCloseUnit, which tells panels apart by
        // parent names. The two gold buttons share ClickGoldToolBtn, and the password controls
        // share ClickPwdWindowBtn; both switch on the clicked object's name.
        EventTriggerListener.Get(m_BlockPage).onClick += ClickCloseUnit;
        ButtonEffectSoundListener.SetButtonSound(m_BlockPage, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_CloseBtn).onClick += ClickCloseUnit;
        ButtonEffectSoundListener.SetButtonSound(m_CloseBtn, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_BankPwdBtn).onClick += ClickBankPwdBtn;
        ButtonEffectSoundListener.SetButtonSound(m_BankPwdBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_BankRecordBtn).onClick += ClickBankRecordBtn;
        ButtonEffectSoundListener.SetButtonSound(m_BankRecordBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_WithdrawBtn).onClick += ClickGoldToolBtn;
        ButtonEffectSoundListener.SetButtonSound(m_WithdrawBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_DepositBtn).onClick += ClickGoldToolBtn;
        ButtonEffectSoundListener.SetButtonSound(m_DepositBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_PwdWindow_ConfirmBtn).onClick += ClickPwdWindowBtn;
        ButtonEffectSoundListener.SetButtonSound(m_PwdWindow_ConfirmBtn, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_PwdWindow_CancelBtn).onClick += ClickPwdWindowBtn;
        ButtonEffectSoundListener.SetButtonSound(m_PwdWindow_CancelBtn, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_PwdWindow_BlockPage).onClick += ClickPwdWindowBtn;
        ButtonEffectSoundListener.SetButtonSound(m_PwdWindow_BlockPage, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_RewardAllBtn).onClick += ClickRewardAllBtn;
        ButtonEffectSoundListener.SetButtonSound(m_RewardAllBtn, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_BankRecord_CloseBtn).onClick += ClickCloseUnit;
        ButtonEffectSoundListener.SetButtonSound(m_BankRecord_CloseBtn, EffectSound.UI_Close, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_BankRecord_BlockPage).onClick += ClickCloseUnit;
        ButtonEffectSoundListener.SetButtonSound(m_BankRecord_BlockPage, EffectSound.UI_Close, EffectSound.UI_Choose);
        // The claim-all button stays hidden until UpdateRewardList finds at least one reward.
        m_RewardAllBtn.SetActive(false);
        // Every edit of the password field is rewritten in upper case before it can be sent.
        m_PwdWindow_Input.onValueChanged.AddListener(setPasswordUpper);
    }

    private void initBankUI()
    {
        // Sent before the password check, so the info request goes out whether or not a password
        // exists.
        ReqBankInfo();
        // With no bank password set, a system box offers OpenBankPasswordUI on yes. Skip or close
        // runs tCloseEvent, which calls base.hideUI directly instead of the override and resets
        // TextInput and the waiting overlay itself.
        if (!LoginConfig.IsSetPassword)
        {
            String MsgText = StringTable_AMFConfig.instance.GetString(1204008);
            MessageBoxUI tMsgUI = UIManager.instance.GetUI<MessageBoxUI>();
            MessageBoxUI.VoidDelegate tCloseEvent = delegate(System.Object a) { base.hideUI(); HotKeyManager.TextInput = false; UIManager.instance.SetWaitingUIshow(false); };
            tMsgUI.ShowSystemWindow(MsgText, MessageBoxType.BOX_YES_SKIP, null, OpenBankPasswordUI, tCloseEvent, null, false, tCloseEvent);
        }
    }

    /// <summary>
    /// Uses the cached reward list until the server's next check time; after that it asks the
    /// server again. The waiting overlay opened here is closed by ResizeRewardListGridGoup or a
    /// null or error reply.
    /// </summary>
    private void initRewardList()
    {
        UIManager.instance.SetWaitingUIshow(true, 8000130);

        long tNowTimer = User.instance.GameTime;
        // Both values are game time. NextCheckRewardTime is written by RecvRewardList from the
        // server's nextCheckTime.
        if (tNowTimer < User.instance.userData.NextCheckRewardTime)
        {
            // Rebuilds the grid from the static list kept by an earlier reply instead of asking
            // the server.
            UpdateRewardList();
            Debuger.Log("Next Check Time : " + TimerManager.instance.transDateTime(User.instance.userData.NextCheckRewardTime, LoginConfig.serverTimeZone));
            return;
        }
        ReqRewardList();
    }

    /// <summary>
    /// Opens the change-password window when a password exists and the create window otherwise. It
    /// first drops the waiting overlay because it also serves as a message box yes callback.
    /// </summary>
    private void OpenBankPasswordUI(object obj)
    {
        UIManager.instance.SetWaitingUIshow(false);
        if (LoginConfig.IsSetPassword)
        {
            UIManager.instance.ShowUI<ChangeBankPasswordUI>();
        }
        else
        {
            UIManager.instance.ShowUI<CreateBankPasswordUI>();
        }
    }

    /// <summary>
    /// Only checks and stages the deposit. The request itself goes out from sendBankReqest when
    /// ConfirmBtn is used in the password window.
    /// </summary>
    private void DepositGold()
    {
        long reqValue;

        // 檢查輸入文字
        if (!checkGoldInput(m_GoldInput.text, out reqValue))
        {
            String ErrorText = StringTable_AMFConfig.instance.GetString(21925);
            MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
            MsgBoxCtr.ShowSystemWindow(ErrorText, MessageBoxType.BOX_OK);
            return;
        }

        m_Reqvalue = reqValue;
        m_Type = BankRequestType.Deposit;
        m_PwdWindow.SetActive(true);

        // PwdEvent on the Escape list lets Escape close the window through closePwdWindow, which
        // removes this entry again.
        HotKeyManager.Escmanger.Add(PwdEvent);
        ((RLBtnInterface)this).SetBtn(m_PwdWindow_ConfirmBtn, m_PwdWindow_CancelBtn);
    }

    /// <summary>
    /// Same staging as DepositGold but with Withdraw as the kind. The shared confirm path picks the
    /// message to send from m_Type.
    /// </summary>
    private void WithdrawGold()
    {
        long reqValue;

        // 檢查輸入文字
        if (!checkGoldInput(m_GoldInput.text, out reqValue))
        {
            String ErrorText = StringTable_AMFConfig.instance.GetString(21925);
            MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
            MsgBoxCtr.ShowSystemWindow(ErrorText, MessageBoxType.BOX_OK);
            return;
        }
        m_Reqvalue = reqValue;
        m_Type = BankRequestType.Withdraw;
        m_PwdWindow.SetActive(true);

        HotKeyManager.Escmanger.Add(PwdEvent);
        ((RLBtnInterface)this).SetBtn(m_PwdWindow_ConfirmBtn, m_PwdWindow_CancelBtn);
    }

    void RLBtnInterface.showClisk()
    {
        // Highlights the button at Bt_num once SetBtn has filled Bts; it does not reset the other
        // button.
        if(Bts.Count !=0)
        Bts[Bt_num].GetComponent<ButtonEx>().toHightLigt();
    }
    /// <summary>
    /// Confirm and cancel buttons of the password window, in that order. Each DepositGold or
    /// WithdrawGold call sets this list anew.
    /// </summary>
    List<GameObject> Bts= new List<GameObject>();
    void RLBtnInterface.SetBtn(GameObject bt1, GameObject bt2)
    {
        Bts = new List<GameObject> { bt1, bt2 };
    }

    /// <summary>
    /// Index 0 or 1 into Bts. It is not reset when the window reopens, so the last highlighted side
    /// carries over.
    /// </summary>
    int Bt_num = 0;
    void RLBtnInterface.Left()
    {

        // Skipped while the field has focus, so arrow keys typed into the password stay with the
        // input. The highlight moves one step left and wraps, e.g. 0 goes to -1 and becomes 1.
        if (!m_PwdWindow_Input.isFocused && m_PwdWindow.activeSelf)
        {
           Bts[Bt_num].GetComponent<ButtonEx>().toNormal();
            Bt_num--;
            if (Bt_num < 0)
                Bt_num = 1;
            Bts[Bt_num].GetComponent<ButtonEx>().toHightLigt();
        }
    }

    void RLBtnInterface.Right()
    {

        // Mirror of Left: 1 goes to 2 and wraps to 0.
        if (!m_PwdWindow_Input.isFocused && m_PwdWindow.activeSelf)
        {
            Bts[Bt_num].GetComponent<ButtonEx>().toNormal();
            Bt_num++;
            if (Bt_num > 1)
                Bt_num = 0;
            Bts[Bt_num].GetComponent<ButtonEx>().toHightLigt();

        }
    }

    void EnterInterface.Enter()
    {
        // Invokes the highlighted button's click delegate directly. Enter on index 0 confirms and
        // on index 1 cancels, both through ClickPwdWindowBtn.
        if (!m_PwdWindow_Input.isFocused && m_PwdWindow.activeSelf)
        {
            Bts[Bt_num].GetComponent<EventTriggerListener>().onClick(Bts[Bt_num]);
        }
    }

    // 『轉提』送封包
    private void sendBankReqest(BankRequestType type, long value)
    {
        // The upper-cased password text goes into the BankRequest as typed. An empty field shows
        // an error box and leaves the window open.
        String pwdStr = m_PwdWindow_Input.text;

        if (String.IsNullOrEmpty(pwdStr))
        {
            String ErrorText = StringTable_AMFConfig.instance.GetString(21923);
            MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
            MsgBoxCtr.ShowSystemWindow(ErrorText, MessageBoxType.BOX_OK);
            return;
        }

        // After closePwdWindow m_Type is None, which matches no case, so a confirm then sends
        // nothing.
        switch (type)
        {
            // 存款
            case BankRequestType.Deposit:
                // Both kinds build the same BankRequest shape; only the message id and the reply
                // handler differ.
                BankRequest reqDeposit = new BankRequest(value, 0, String.Empty, pwdStr, String.Empty);
                ReqDepositGold(reqDeposit);
                break;

            //提款
            case BankRequestType.Withdraw:
                BankRequest reqWithdraw = new BankRequest(value, 0, String.Empty, pwdStr, String.Empty);
                ReqWithdrawGold(reqWithdraw);
                break;
        }
    }

    /// <summary>
    /// Resets the staged request, both input fields and the window, then unregisters PwdEvent. Only
    /// successful replies call it, so after a failed request the window and typed password stay for
    /// another try.
    /// </summary>
    private void closePwdWindow()
    {
        m_Reqvalue = 0;
        m_Type = BankRequestType.None;
        m_PwdWindow_Input.text = String.Empty;
        m_GoldInput.text = String.Empty;
        m_PwdWindow.SetActive(false);

        HotKeyManager.Escmanger.Remove(PwdEvent);
    }

    private void PwdEvent()
    {
        closePwdWindow();
    }

    private void setBalanceNum(String value)
    {
        // The raw string is kept unformatted for the later before-and-after gain subtraction.
        m_NowBalanceValue = value;

        // Reformats through CoinConversion and splits on the dot, giving one part when there is no
        // dot. For a formatted 1,234.50 the parts are 1,234 and 50.
        String[] numarray = CoinConversion.NumbToStr(CoinConversion.Parse(m_NowBalanceValue)).Split('.');
        // The integer part and the dot-fraction get separate rich-text colors, and the fraction is
        // drawn at size 20. A missing fraction still leaves the dot inside the second tag.
        String NumStr = String.Format(@"<color=#{4}>{0}</color><color=#{2}><size={3}>.{1}</size></color>", numarray[0], numarray.Length > 1 ? numarray[1] : String.Empty, "FFFFFFFF", 20, "00DEFFFF");
        m_Balance.text = String.Format(StringTable_AMFConfig.instance.GetString(21927), NumStr);
        // Every balance update also empties the amount field, including the one after a deposit or
        // withdraw.
        m_GoldInput.text = String.Empty;
    }

    private void ReqBankInfo()
    {
        // Sends IsGetRedMoney as the payload and clears it right after, so a true flag travels
        // with only this one request.
        MessageHandler.instance.send(MessageTypeID.C_BANK_INFO_REQUEST, MessageTypeID.S_BANK_INFO_RESPONSE, User.instance.IsGetRedMoney, RecvBankInfo, RecvTimeOut);
        User.instance.IsGetRedMoney = false;
    }

    /// <summary>
    /// A null reply returns quietly, and an error code goes to GetResponseError. On success it
    /// closes the password window, shows the balance, then starts the reward list load, so the grid
    /// is built after the balance is current.
    /// </summary>
    private void RecvBankInfo(System.Object obj)
    {
        // 取得 response 物件
        SBankPageResponse rspInfo = obj as SBankPageResponse;

        if (rspInfo == null)
        {
            return;
        }

        // 檢查 errorCode
        if (!GetResponseError(rspInfo.errorCode))
        {
            return;
        }
        else
        {
            closePwdWindow();
            // 顯示 Balance
            setBalanceNum(rspInfo.bankGold);
            initRewardList();
        }
    }

    private void ReqDepositGold(BankRequest reqDeposit)
    {
        MessageHandler.instance.send(MessageTypeID.C_BANK_DEPOSIT_REQUEST, MessageTypeID.S_BANK_DEPOSIT_RESPONSE, reqDeposit, RecvDepositGold, RecvTimeOut);
    }

    /// <summary>
    /// The reply goes to GetResponseError as well, so the lockout case can read its disableTime.
    /// Success closes the window, updates the balance and shows a confirmation.
    /// </summary>
    private void RecvDepositGold(System.Object obj)
    {
        // 取得 response 物件
        BankResponse rspInfo = obj as BankResponse;

        if (rspInfo == null)
        {
            return;
        }

        // 檢查 errorCode
        //錯誤判斷
        if (!GetResponseError(rspInfo.errorCode, rspInfo))
        {
            return;
        }
        else
        {
            closePwdWindow();
            setBalanceNum(rspInfo.bankGold);
            String ConfirmText = StringTable_AMFConfig.instance.GetString(21918);
            MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
            MsgBoxCtr.ShowSystemWindow(ConfirmText, MessageBoxType.BOX_OK);
        }
    }

    private void ReqWithdrawGold(BankRequest reqWithdraw)
    {
        MessageHandler.instance.send(MessageTypeID.C_BANK_GET_CASH_REQUEST, MessageTypeID.S_BANK_GET_CASH_RESPONSE, reqWithdraw, RecvWithdrawGold, RecvTimeOut);
    }

    /// <summary>
    /// Same flow as RecvDepositGold with its own confirmation text, plus a coin sound.
    /// </summary>
    private void RecvWithdrawGold(System.Object obj)
    {
        // 取得 response 物件
        BankResponse rspInfo = obj as BankResponse;

        if (rspInfo == null)
        {
            return;
        }

        // 檢查 errorCode
        //錯誤判斷
        if (!GetResponseError(rspInfo.errorCode, rspInfo))
        {
            return;
        }
        else
        {
            closePwdWindow();
            setBalanceNum(rspInfo.bankGold);
            String ConfirmText = StringTable_AMFConfig.instance.GetString(21919);
            MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
            MsgBoxCtr.ShowSystemWindow(ConfirmText, MessageBoxType.BOX_OK);
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin);
        }
    }

    private void ReqRewardList()
    {
        MessageHandler.instance.send(MessageTypeID.C_CHECK_HAS_REBATE_REQUEST, MessageTypeID.S_CHECK_HAS_REBATE_RESPONSE, null, RecvRewardList, RecvTimeOut, false);
    }

    /// <summary>
    /// On a null or failing reply the waiting overlay from initRewardList is closed here, since
    /// UpdateRewardList is never reached.
    /// </summary>
    private void RecvRewardList(System.Object obj)
    {
        SRebateCoinDataMessage rspInfo = obj as SRebateCoinDataMessage;

        if (rspInfo == null)
        {
            UIManager.instance.SetWaitingUIshow(false);
            return;
        }

        //檢查錯誤碼
        if (!GetResponseError(rspInfo.errorCode))
        {
            UIManager.instance.SetWaitingUIshow(false);
            return;
        }

        // The static list is created once and then refilled in place on each reply.
        if (m_RewardInfoList == null)
        {
            m_RewardInfoList = new List<SRebateData>();
        }
        m_RewardInfoList.Clear();

        // Stored so initRewardList can reuse the cached list until this time.
        User.instance.userData.NextCheckRewardTime = rspInfo.nextCheckTime;

        // Collected in the order monthly, weekly, commission list, then upline invite list.
        // UpdateRewardList re-sorts by belongsDate, so this is not the shown order.
        if (rspInfo.monthlyFeeDailyAwardRebate != null) { m_RewardInfoList.Add(rspInfo.monthlyFeeDailyAwardRebate); }
        if (rspInfo.weeklyFeeDailyAwardRebate != null) { m_RewardInfoList.Add(rspInfo.weeklyFeeDailyAwardRebate); }
        if (rspInfo.commisonRebates != null)
        {
            foreach (var temp in rspInfo.commisonRebates)
            {
                m_RewardInfoList.Add(temp);
            }
        }
        if (rspInfo.uplineInviteRewardRebate != null)
        {
            foreach (var temp in rspInfo.uplineInviteRewardRebate)
            {
                m_RewardInfoList.Add(temp);
            }
        }
        Debuger.Log("Reward List Count : " + m_RewardInfoList.Count);
        UpdateRewardList();
    }

    private void ReqRewardMonth()
    {
        MessageHandler.instance.send(MessageTypeID.C_GET_MONTHLY_DAILY_AWARD_REBATE_REQUEST, MessageTypeID.S_GET_MONTHLY_DAILY_AWARD_REBATE_RESPONSE, null, RecvRewardMonth, RecvTimeOut);
    }

    /// <summary>
    /// Shared claim pattern: the gain is the new balance minus the shown one, both parsed with
    /// invariant culture after commas are stripped from the old one. Old 1,000.5 and new 1250.5
    /// give 250, and ClearRewardItem then removes the last clicked item.
    /// </summary>
    private void RecvRewardMonth(System.Object obj)
    {

        SGetRebateCoinResponse rspInfo = obj as SGetRebateCoinResponse;

        if (rspInfo == null)
        {
            return;
        }

        //檢查錯誤碼
        if (!GetResponseError(rspInfo.errorCode))
            return;
        double AftertVal = Convert.ToDouble(rspInfo.bankGold, CultureInfo.InvariantCulture);
        double BeforeVal = Convert.ToDouble(m_NowBalanceValue.Replace(",", String.Empty), CultureInfo.InvariantCulture);
        double GetVal = AftertVal - BeforeVal;
        setBalanceNum(rspInfo.bankGold);

        ClearRewardItem();

        String msgformat = StringTable_AMFConfig.instance.GetString(1905016);
        // This handler formats the gain through CoinConversion.NumbToStr; the other claim replies
        // use N2.
        String result = String.Format(msgformat, CoinConversion.NumbToStr(GetVal));
        MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
        MsgBoxCtr.ShowSystemWindow(result, MessageBoxType.BOX_OK);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin);
    }

    private void ReqRewardWeek()
    {
        MessageHandler.instance.send(MessageTypeID.C_GET_WEEKLY_DAILY_AWARD_REBATE_REQUEST, MessageTypeID.S_GET_WEEKLY_DAILY_AWARD_REBATE_RESPONSE, null, RecvRewardWeek, RecvTimeOut);
    }

    private void RecvRewardWeek(System.Object obj)
    {
        SGetRebateCoinResponse rspInfo = obj as SGetRebateCoinResponse;

        if (rspInfo == null)
        {
            return;
        }
        //檢查錯誤碼
        if (!GetResponseError(rspInfo.errorCode))
            return;
        double AftertVal = Convert.ToDouble(rspInfo.bankGold, CultureInfo.InvariantCulture);
        double BeforeVal = Convert.ToDouble(m_NowBalanceValue.Replace(",", String.Empty), CultureInfo.InvariantCulture);
        double GetVal = AftertVal - BeforeVal;
        setBalanceNum(rspInfo.bankGold);

        ClearRewardItem();

        String msgformat = StringTable_AMFConfig.instance.GetString(1905016);
        // N2 uses the current culture, e.g. 1234.5 shows as 1,234.50 under en-US.
        String result = String.Format(msgformat, GetVal.ToString("N2"));
        MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
        MsgBoxCtr.ShowSystemWindow(result, MessageBoxType.BOX_OK);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin);
    }

    private void ReqRewardCommison(long endTime)
    {
        // Payload is the clicked rebate's belongsDate, passed in by ClickRewardItemBtn.
        MessageHandler.instance.send(MessageTypeID.C_GET_COMMISON_REBATE_REQUEST, MessageTypeID.S_GET_COMMISON_REBATE_RESPONSE, endTime, RecvRewardCommison, RecvTimeOut);
    }

    private void RecvRewardCommison(System.Object obj)
    {
        SGetRebateCoinResponse rspInfo = obj as SGetRebateCoinResponse;

        if (rspInfo == null)
        {
            return;
        }

        //檢查錯誤碼
        if (!GetResponseError(rspInfo.errorCode))
            return;
        double AftertVal = Convert.ToDouble(rspInfo.bankGold, CultureInfo.InvariantCulture);
        double BeforeVal = Convert.ToDouble(m_NowBalanceValue.Replace(",", String.Empty), CultureInfo.InvariantCulture);
        double GetVal = AftertVal - BeforeVal;
        setBalanceNum(rspInfo.bankGold);

        ClearRewardItem();
        String msgformat = StringTable_AMFConfig.instance.GetString(1905005);
        String result = String.Format(msgformat, GetVal.ToString("N2"));
        MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
        MsgBoxCtr.ShowSystemWindow(result, MessageBoxType.BOX_OK);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin);
    }

    private void ReqRewardUpLineInvite(String inviteID)
    {
        // Payload is the clicked rebate's downloadId string.
        MessageHandler.instance.send(MessageTypeID.C_GET_UPLINE_INVITE_REWARD_REQUEST, MessageTypeID.S_GET_UPLINE_INVITE_REWARD_RESPONSE, inviteID, RecvRewardUpLineInvite, RecvTimeOut);
    }

    private void RecvRewardUpLineInvite(System.Object obj)
    {
        SGetRebateCoinResponse rspInfo = obj as SGetRebateCoinResponse;

        if (rspInfo == null)
        {
            return;
        }

        //檢查錯誤碼
        if (!GetResponseError(rspInfo.errorCode))
            return;

        double AftertVal = Convert.ToDouble(rspInfo.bankGold, CultureInfo.InvariantCulture);
        double BeforeVal = Convert.ToDouble(m_NowBalanceValue.Replace(",", String.Empty), CultureInfo.InvariantCulture);
        double GetVal = AftertVal - BeforeVal;
        setBalanceNum(rspInfo.bankGold);

        ClearRewardItem();
        String msgformat = StringTable_AMFConfig.instance.GetString(1905005);
        String result = String.Format(msgformat, GetVal.ToString("N2"));
        MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
        MsgBoxCtr.ShowSystemWindow(result, MessageBoxType.BOX_OK);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin);
    }

    private void ReqRewardAllFeedback()
    {
        MessageHandler.instance.send(MessageTypeID.C_GET_ALL_REBATE_REQUEST, MessageTypeID.S_GET_ALL_REBATE_RESPONS, null, RecvRewardAllFeedback, RecvTimeOut);
    }

    /// <summary>
    /// Clears the whole static list and grid instead of one item, so m_UseItemName is not read.
    /// </summary>
    private void RecvRewardAllFeedback(System.Object obj)
    {
        SGetRebateCoinResponse rspInfo = obj as SGetRebateCoinResponse;

        if (rspInfo == null)
        {
            return;
        }

        //檢查錯誤碼
        if (!GetResponseError(rspInfo.errorCode))
            return;
        double AftertVal = Convert.ToDouble(rspInfo.bankGold, CultureInfo.InvariantCulture);
        double BeforeVal = Convert.ToDouble(m_NowBalanceValue.Replace(",", String.Empty), CultureInfo.InvariantCulture);
        double GetVal = AftertVal - BeforeVal;
        setBalanceNum(rspInfo.bankGold);

        m_RewardInfoList.Clear();
        // Destroys every grid child and hides the claim-all button after the list is emptied.
        ClearRewardObjDic();

        String msgformat = StringTable_AMFConfig.instance.GetString(1905006);
        String result = String.Format(msgformat, GetVal.ToString("N2"));
        MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
        MsgBoxCtr.ShowSystemWindow(result, MessageBoxType.BOX_OK);

        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin);
    }

    /// <summary>
    /// startTime is the newer bound and endTime the older one. isStart picks the handler: the
    /// first-page handler opens a new LogFlag batch, while the update handler reuses m_NowLogFlag.
    /// </summary>
    private void ReqBankRecordData(long startTime, long endTime, Boolean isStart)
    {
        CBankBookDetailsRequest tData = new CBankBookDetailsRequest();
        tData.setStartTime(startTime);
        tData.setEndTime(endTime);
        if (isStart)
        {
            MessageHandler.instance.send(MessageTypeID.C_BANK_GET_BANKBOOK_DETAILS_REQUEST, MessageTypeID.S_BANK_GET_BANKBOOK_DETAILS_RESPONSE, tData, RecvBankRecordData_Start, RecvTimeOut, false);
        }
        else
        {
            MessageHandler.instance.send(MessageTypeID.C_BANK_GET_BANKBOOK_DETAILS_REQUEST, MessageTypeID.S_BANK_GET_BANKBOOK_DETAILS_RESPONSE, tData, RecvBankRecordData_Update, RecvTimeOut, false);
        }
    }

    private void RecvBankRecordData_Start(System.Object obj)
    {
        SBankBookDetailsResponse rspInfo = obj as SBankBookDetailsResponse;

        if (rspInfo == null)
        {
            return;
        }

        //檢查錯誤碼
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(rspInfo.errorCode.ToString(), MessageBoxPos.Msg))
        {
            // Run only for its password and lockout message boxes; its result is not used.
            GetResponseError(rspInfo.errorCode, rspInfo);
            return;
        }
        IsHasDetailLeft = rspInfo.hasDetailLeft;
        List<SSimpleBankLog> tDetail = rspInfo.bankBookDetails;

        if (tDetail != null)
        {
            // Sorted newest first, so rows reach the list and the table in descending eventDate.
            tDetail.Sort((x, y) => -x.eventDate.CompareTo(y.eventDate));// 資料排序-由近到遠
            // First-page rows open a new batch one above the highest stored flag, e.g. a table
            // topped by flag 2 gets rows with flag 3.
            int tFlag = m_NowLogFlag+1;
            for (int i = 0; i < tDetail.Count; i++)
            {
                BankRecordLog tLog = new BankRecordLog();// 伺服器來的資料先存起來
                tLog.UserID = User.instance.str_guid;
                tLog.LogFlag = tFlag;
                tLog.LogTime = tDetail[i].eventDate;
                tLog.setLogData(tDetail[i]);
                m_BankRecordList.Add(tLog.getLogData());// 列表來源資料
                // Each row is written to the local table as it is added to the list.
                SQLiteDynamic<BankRecordLog>.Insert(tLog);
                // 新寫入的log要有標示
            }
        }
        else
        {
            // Local rows are shown only when the server sent no rows and reports nothing left.
            // When the server does send rows, the rows StartCheck read are dropped by the Clear
            // below.
            if (!IsHasDetailLeft)
                for (int i = 0; i < m_LocalDataList.Count; i++)
                {
                    m_BankRecordList.Add(m_LocalDataList[i].getLogData());// 列表來源資料
                }
        }

        m_LocalDataList.Clear();

        // The scroll is built only when there is at least one record. Otherwise the waiting
        // overlay is closed here, since initBankRecordScroll, which normally closes it, is
        // skipped.
        if (m_BankRecordList.Count > 0)
        {
            TotalOfNodeItemCount = m_BankRecordList.Count;
            initBankRecordScroll();
        }
        else
        {
            UIManager.instance.SetWaitingUIshow(false);
        }
    }

    private void RecvBankRecordData_Update(System.Object obj)
    {
        // Set before any checks, so even a null or failing reply stops later initBankRecordScroll
        // calls from clearing and refilling cells.
        IsUpdateStart = true;
        SBankBookDetailsResponse rspInfo = obj as SBankBookDetailsResponse;

        if (rspInfo == null)
        {
            return;
        }

        //檢查錯誤碼
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(rspInfo.errorCode.ToString(), MessageBoxPos.Msg))
        {
            GetResponseError(rspInfo.errorCode, rspInfo);
            return;
        }
        IsHasDetailLeft = rspInfo.hasDetailLeft;
        List<SSimpleBankLog> tDetail = rspInfo.bankBookDetails;

        if (tDetail != null)
        {
            tDetail.Sort((x, y) => -x.eventDate.CompareTo(y.eventDate));// 資料排序-由近到遠
            // Update rows join the current top batch instead of opening a new one.
            int tFlag = m_NowLogFlag;
            for (int i = 0; i < tDetail.Count; i++)
            {
                BankRecordLog tLog = new BankRecordLog();// 伺服器來的資料先存起來
                tLog.UserID = User.instance.str_guid;
                tLog.LogFlag = tFlag;
                tLog.LogTime = tDetail[i].eventDate;
                tLog.setLogData(tDetail[i]);
                m_BankRecordList.Add(tLog.getLogData());// 列表來源資料
                SQLiteDynamic<BankRecordLog>.Insert(tLog);
                // 新寫入的log要有標示
            }

            // With nothing left in this window, the flag m_NowLogFlag-1 rows read by UpdateCheck
            // are appended. The stored m_NowLogFlag rows are then relabelled to that lower flag,
            // merging the two batches, e.g. batches 3 and 2 both become 2.
            if (!IsHasDetailLeft)
            {
                for (int i = 0; i < m_LocalDataList.Count; i++)
                {
                    m_BankRecordList.Add(m_LocalDataList[i].getLogData());// 列表來源資料
                }

                int tTempFlag = m_NowLogFlag - 1;
                // 等標示log到此為止的flag
                String CMD = String.Format("UPDATE BankRecordLog SET LogFlag = '{0}' WHERE UserID = '{1}' AND LogFlag = '{2}';", tTempFlag, EscapeSqlValue(User.instance.str_guid), m_NowLogFlag);
                SQLiteDynamic<BankRecordLog>.TExecuteQuery(CMD);

            }

        }
        else
        {
            // With no rows and nothing left, the same merge runs. At flag 0 there is no lower
            // batch, so IsLogUpdateFinish is set instead and UpdateCheck stops further passes.
            if (!IsHasDetailLeft)
            {
                for (int i = 0; i < m_LocalDataList.Count; i++)
                {
                    m_BankRecordList.Add(m_LocalDataList[i].getLogData());// 列表來源資料
                }
                int tTempFlag = m_NowLogFlag - 1;
                if (tTempFlag >= 0)
                {
                    // 等標示log到此為止的flag
                    String CMD = String.Format("UPDATE BankRecordLog SET LogFlag = '{0}' WHERE UserID = '{1}' AND LogFlag = '{2}';", tTempFlag, EscapeSqlValue(User.instance.str_guid), m_NowLogFlag);
                    SQLiteDynamic<BankRecordLog>.TExecuteQuery(CMD);

                }
                else
                {
                    IsLogUpdateFinish = true;
                }
            }

        }

        m_LocalDataList.Clear();

        if (m_BankRecordList.Count > 0)
        {
            TotalOfNodeItemCount = m_BankRecordList.Count;
            initBankRecordScroll();
        }
        else
        {
            UIManager.instance.SetWaitingUIshow(false);
        }
    }

    // 共用函式
    private void RecvTimeOut(System.Object obj)
    {
        // Shared timeout callback for every request in this window, showing one fixed English
        // text.
        String MsgText = "Get Reward Response Error : Response time out. ";
        MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
        MsgBoxCtr.ShowSystemWindow(MsgText, MessageBoxType.BOX_OK);
    }
    private Boolean GetResponseError(int errorCode, System.Object tempObj = null)
    {
        // Returns true only through the default branch, when the error manager accepts the code.
        // Both password cases show their own box and return false, so callers stop.
        Boolean bResult = false;
        switch ((MessageErrorCode)errorCode)
        {
            // 尚未建立密碼
            case MessageErrorCode.PASSWORD_CREATE_NOT_YET:
                // A password already recorded locally makes this case return false without any
                // box.
                if (LoginConfig.IsSetPassword)
                {
                    return bResult;
                }
                String MsgText = StringTable_AMFConfig.instance.GetString(1900029);
                MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
                MsgBoxCtr.ShowLobbyWindow(MsgText, MessageBoxType.BOX_OK, OpenBankPasswordUI);
                break;

            // 密碼輸入錯誤五次以上
            case MessageErrorCode.PASSWORD_ERROR_DISABLE_TIME:
                // Reads disableTime from the BankResponse passed as tempObj. A positive value
                // appends its duration text to the message.
                BankResponse response = tempObj as BankResponse;
                String MsgText1 = StringTable_AMFConfig.instance.GetString(11217);
                if (response.disableTime > 0)
                {
                    MsgText1 += TimerManager.instance.TransStringTimeTotal(response.disableTime);
                }
                MessageBoxUI MsgBoxCtr1 = UIManager.instance.GetUI<MessageBoxUI>();
                MsgBoxCtr1.ShowLobbyWindow(MsgText1, MessageBoxType.BOX_OK);
                break;

            default:
                bResult = MessageErrorCodeManager.instance.CheckReturnSucess(errorCode.ToString(), MessageBoxPos.Msg);
                break;
        }
        return bResult;
    }

    /// <summary>
    /// Accepts whole positive numbers with optional commas, e.g. 1,000 gives 1000 and true. Empty
    /// text, non-numbers, decimals, zero, negatives and values beyond long range give false.
    /// </summary>
    private Boolean checkGoldInput(String text, out long value)
    {
        if (String.IsNullOrEmpty(text))
        {
            value = 0;
            return false;
        }

        if (!long.TryParse(text.Replace(",", String.Empty), out value))
        {
            return false;
        }

        if (value <= 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQLite string literal; null is
    /// returned as null.
    /// </summary>
    private static String EscapeSqlValue(String value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Rewrites the field in upper case on each edit, so the text read by sendBankReqest is upper
    /// case.
    /// </summary>
    private void setPasswordUpper(String value)
    {
        m_PwdWindow_Input.text = value.ToUpper();
    }

    private void setScrollBarChange()
    {

    }

    // UI
    private void ClickCloseUnit(GameObject obj)
    {
        // Finds the panel from the hierarchy: a CloseBtn's parent, or a BlockPage's grandparent
        // because it sits under BG. Any other object name leaves name empty.
        String name = String.Empty;
        if (obj.name == "CloseBtn")
        {
            name = obj.transform.parent.name;
        }
        else if (obj.name == "BlockPage")
        {
            name = obj.transform.parent.transform.parent.name;
        }

        // Only BankRecordPage closes on its own. Every other panel, including the main window,
        // hides the whole UI.
        switch (name)
        {
            case "BankRecordPage":
                m_BankRecordPage.SetActive(false);
                HotKeyManager.Escmanger.Remove(Esc);
                break;
            default:
                hideUI();
                break;
        }
    }

    private void ClickBankPwdBtn(GameObject obj)
    {
        OpenBankPasswordUI(obj);
    }

    /// <summary>
    /// Resets the record state and empties the list on each open, so checkSelectData takes the
    /// StartCheck path from here.
    /// </summary>
    private void ClickBankRecordBtn(GameObject obj)
    {
        IsUpdateStart = false;
        IsLogUpdateFinish = false;
        m_BankRecordList.Clear();
        m_BankRecordPage.SetActive(true);
        checkSelectData();

        HotKeyManager.Escmanger.Add(Esc);
    }

    private void ClickGoldToolBtn(GameObject obj)
    {
        // A game limit on the bank ATM blocks both buttons with its own message, checked before
        // the name switch.
        if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.BANK_ATM))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.BANK_ATM);
            return;
        }
        switch (obj.name.ToString())
        {
            case "DepositBtn":
                DepositGold();
                break;
            case "WithdrawBtn":
                WithdrawGold();
                break;
        }
    }

    private void ClickPwdWindowBtn(GameObject obj)
    {
        // Only ConfirmBtn sends the staged request; the other names discard it through
        // closePwdWindow.
        switch (obj.name)
        {
            case "ConfirmBtn":
                sendBankReqest(m_Type, m_Reqvalue);
                break;
            case "CancelBtn":
            case "CloseBtn":
            case "BlockPage":
                closePwdWindow();
                break;
        }
    }

    private void ClickRewardItemBtn(GameObject obj)
    {
        // Kept for ClearRewardItem, which runs when the claim reply arrives.
        m_UseItemName = obj.name;
        // Takes the text after the first underscore as the m_RewardObjDic key, e.g. Reward_3 gives
        // 3. A name with no underscore gets IndexOf -1 and parses the whole name.
        String ObjDicIndex = obj.name.Substring(obj.name.IndexOf("_") + 1);
        SRebateData tRebateData = m_RewardObjDic[Convert.ToInt32(ObjDicIndex)].RebateData;
        switch ((RebateType)tRebateData.type)
        {
            case RebateType.COMMISSION:
                ReqRewardCommison(tRebateData.belongsDate);
                break;

            case RebateType.MONTHLY_FEE_DAILY_PAY:
                ReqRewardMonth();
                break;

            case RebateType.WEEKLY_FEE_DAILY_PAY:
                ReqRewardWeek();
                break;

            case RebateType.UPLINE_INVITE_AWARD:
                ReqRewardUpLineInvite(tRebateData.downloadId);
                break;

            default:
                Debuger.LogWarning("UnKnow RebateType : " + tRebateData.type);
                break;
        }
    }

    private void ClickRewardAllBtn(GameObject obj)
    {
        // Asks for confirmation first; only the yes callback sends the claim-all request.
        String MsgText = StringTable_AMFConfig.instance.GetString(1905007);
        MessageBoxUI MsgBoxCtr = UIManager.instance.GetUI<MessageBoxUI>();
        MsgBoxCtr.ShowSystemWindow(MsgText, MessageBoxType.BOX_YES_NO, null, delegate(System.Object a) { ReqRewardAllFeedback(); return; });
    }

    /// <summary>
    /// 刷新禮金列表
    /// </summary>
    private void UpdateRewardList()
    {

        // Rebuilds from scratch: old children are destroyed first, so keys restart at 0 in sorted
        // order.
        ClearRewardObjDic();
        m_RewardAllBtn.SetActive(m_RewardInfoList.Count > 0);

        // 獎金由早到晚
        m_RewardInfoList.Sort((x, y) => x.belongsDate.CompareTo(y.belongsDate));

        for (int i = 0; i < m_RewardInfoList.Count; i++)
        {
            RewardGridItem tRewardItem = CreateGrid(i);
            tRewardItem.RebateData = m_RewardInfoList[i];

            RebateType tRebateType = (RebateType)tRewardItem.RebateData.type;

            int stringIndex = 0;
            // Uses the enum's string value as a string table id when it parses as an int, and
            // shows it as is otherwise.
            tRewardItem.TitleText.text = int.TryParse(CommonFunc.GetStringValue(tRebateType), out stringIndex) ? StringTable_AMFConfig.instance.GetString(stringIndex) : CommonFunc.GetStringValue(tRebateType);
            // Whole numbers by default, with commission overriding to two decimals below.
            tRewardItem.ValueText.text = Convert.ToDouble(tRewardItem.RebateData.rebateCoins, CultureInfo.InvariantCulture).ToString("n0");

            // Types without a case here, such as UPLINE_INVITE_AWARD, keep the prefab's own icon.
            switch (tRebateType)
            {
                case RebateType.COMMISSION:

                    tRewardItem.ValueText.text = Convert.ToDouble(tRewardItem.RebateData.rebateCoins, CultureInfo.InvariantCulture).ToString("n2");
                    tRewardItem.RewardImg.sprite = tRewardItem.IconList[0];
                    break;

                case RebateType.MONTHLY_FEE_DAILY_PAY:
                    tRewardItem.RewardImg.sprite = tRewardItem.IconList[1];
                    break;

                case RebateType.WEEKLY_FEE_DAILY_PAY:
                    tRewardItem.RewardImg.sprite = tRewardItem.IconList[2];
                    break;
            }

            long tGameTime = User.instance.GameTime;
            // Only rewards whose belongsDate is still ahead of game time show a countdown. It
            // counts whole days to that date plus one, so 1 day 5 hours ahead shows 2.
            if (tRewardItem.RebateData.belongsDate > tGameTime)
            {
                DateTime tRewardEndDateTime = TimerManager.instance.transDateTime(tRewardItem.RebateData.belongsDate, LoginConfig.localTimeZone);
                int tDaySpace = tRewardEndDateTime.Subtract(User.instance.Game2LocalTime).Days + 1;
                tRewardItem.EndTimeText.text = String.Format(StringTable_AMFConfig.instance.GetString(1308014), tDaySpace);
            }
            else
            {
                tRewardItem.EndTimeText.text = String.Empty;
            }
            // The key is the loop index, matching the Reward_i name given by CreateGrid.
            m_RewardObjDic[i] = tRewardItem;
        }
        // Also closes the waiting overlay opened by initRewardList.
        ResizeRewardListGridGoup();
    }

    /// <summary>
    /// 根據數量，將GridGrop縮短
    /// </summary>
    private void ResizeRewardListGridGoup()
    {
        // Up to four items keep the base content height of 370. Beyond that, rows of two are
        // counted rounding up, e.g. 5 items give 3 rows and 145 * 3 + 80 = 515.
        int m_ItemCount = m_RewardInfoList.Count;
        float tListHeight = 370;

        RectTransform tContentRt = m_RewardContent.GetComponent<RectTransform>();
        if (m_ItemCount > 4)
        {
            int tRowCount = m_ItemCount / 2 + m_ItemCount % 2;
            tListHeight = RewardGridHeight * tRowCount + RuleTextHeight;
        }
        tContentRt.sizeDelta = new Vector2(tContentRt.sizeDelta.x, tListHeight);
        // Scrolls the content back to the top after each rebuild.
        tContentRt.anchoredPosition = new Vector2(tContentRt.anchoredPosition.x, 0);
        UIManager.instance.SetWaitingUIshow(false);
    }

    private RewardGridItem CreateGrid(int index)
    {
        GameObject GridPrefab = GameObject.Instantiate(m_RewardGridItem);
        // The name carries the dictionary key that click and claim handlers parse back.
        GridPrefab.name = "Reward_" + index.ToString();
        // Passing false keeps the prefab's local layout rather than its world position under the
        // grid.
        GridPrefab.transform.SetParent(m_RewardGridGroup.transform, false);
        GridPrefab.transform.localScale = Vector3.one;

        RewardGridItem item = GridPrefab.GetComponent<RewardGridItem>();
        item.SelfObj = GridPrefab;

        EventTriggerListener.Get(item.RewardBtn).onClick += ClickRewardItemBtn;
        ButtonEffectSoundListener.SetButtonSound(item.RewardBtn, EffectSound.UI_Confirm, EffectSound.None);
        item.ScrollDragChild.DragChildSet(m_RewardList);

        return item;
    }

    private void ClearRewardObjDic()
    {
        // Destroy is deferred to the end of the frame, so childCount and indexes stay stable
        // during this loop.
        m_RewardObjDic.Clear();
        for (int i = 0; i < m_RewardGridGroup.transform.childCount; i++)
        {
            GameObject tChildObj = m_RewardGridGroup.transform.GetChild(i).gameObject;
            GameObject.Destroy(tChildObj);
        }
        m_RewardAllBtn.SetActive(false);
    }

    private void ClearRewardItem()
    {
        // Removes only the claimed item: its key comes from m_UseItemName, its object is
        // destroyed, the equal rebate leaves the static list and the key is dropped. Other keys
        // stay, e.g. claiming 1 leaves 0 and 2.
        int objIndex = Convert.ToInt32(m_UseItemName.Substring(m_UseItemName.IndexOf("_") + 1));

        if (!m_RewardObjDic.ContainsKey(objIndex))
        {
            Debuger.LogError(String.Format("UseItem index : {0} was not found.", objIndex));
            return;
        }

        // 嘗試從 RewardInfoList 中找到對應的物件並移除
        int findIndex = m_RewardInfoList.FindIndex(item => item.Equals(m_RewardObjDic[objIndex].RebateData) ? true : false);

        //removeObj
        GameObject.Destroy(m_RewardObjDic[objIndex].SelfObj);
        //removeFromRewardInfoList
        if (findIndex != -1)
        {
            m_RewardInfoList.RemoveAt(findIndex);
        }
        //removeFromObjDict
        m_RewardObjDic.Remove(objIndex);
        // Hides claim-all once no rewards remain.
        m_RewardAllBtn.SetActive(m_RewardInfoList.Count > 0);
    }

    private void initBankRecordScroll()
    {
        // Cells are cleared and refilled only until IsUpdateStart is set; after an update reply
        // only totalCount changes.
        m_BankRecordScroll.prefabName = m_BankRecordItem.name;
        m_BankRecordScroll.m_args = new object[] { m_BankRecordList };
        if (!IsUpdateStart)
            m_BankRecordScroll.ClearCells();
        m_BankRecordScroll.totalCount = TotalOfNodeItemCount;
        if (!IsUpdateStart)
            m_BankRecordScroll.RefillCells();
        UIManager.instance.SetWaitingUIshow(false);
    }

    /// <summary>
    /// check 本地log
    /// </summary>
    private void checkSelectData()
    {
        // An empty list means a fresh page visit and takes StartCheck. A filled list, reached
        // through BankRecordListDataUpdate, takes UpdateCheck.
        if (m_BankRecordList != null && m_BankRecordList.Count > 0)
        {
            UpdateCheck();// 更新

        }
        else
        {
            StartCheck();
        }
    }

    /// <summary>
    /// 銀行紀錄-首次列表
    /// </summary>
    private void StartCheck()
    {
        IsLogUpdateFinish = false;
        String CheckText = StringTable_AMFConfig.instance.GetString(8000131);
        UIManager.instance.SetWaitingUIshow(true, 8000131);
        // 如果無資料，就抓服務器上的日誌
        String CMD = String.Empty;
        // Start is now and end is 30 days earlier, both in milliseconds of server time. Rows older
        // than that end bound are deleted first.
        DateTime dt = User.instance.Game2ServerTime;
        m_LogStartTime = TimerManager.instance.transLongTime(dt, LoginConfig.serverTimeZone);// 查詢log時間傳入方式為毫秒
        m_LogEndTime = TimerManager.instance.transLongTime(dt.AddDays(-30), LoginConfig.serverTimeZone);// 查詢log時間傳入方式為毫秒
        m_NowLogFlag = 0;
        // 刪除過時log
        CMD = String.Format("DELETE FROM BankRecordLog WHERE LogTime < '{0}' ;", m_LogEndTime);
        // 查詢前，先掃瞄有無資料
        CMD += String.Format("SELECT * FROM BankRecordLog WHERE UserID = '{0}';", EscapeSqlValue(User.instance.str_guid));

        //需要ALL資料以取最新

        m_LocalDataList = SQLiteDynamic<BankRecordLog>.TExecuteQuery(CMD);
        // Sorting by LogFlag descending puts the highest batch first, and its flag becomes
        // m_NowLogFlag. An empty table leaves the flag at 0.
        if (m_LocalDataList != null && m_LocalDataList.Count > 0) // 有資料則進行排序並取出第一/最新筆log
        {
            m_LocalDataList.Sort((x, y) => -x.LogFlag.CompareTo(y.LogFlag));// 資料排序-由上而下
            m_NowLogFlag = m_LocalDataList[0].LogFlag;
        }

        // Rows of that top batch are read again, and their newest eventDate becomes the older
        // bound. The server is then asked only for records newer than the local cache.
        CMD = String.Format("SELECT * FROM BankRecordLog WHERE UserID = '{0}' AND LogFlag = '{1}' ;", EscapeSqlValue(User.instance.str_guid), m_NowLogFlag);

        m_LocalDataList = SQLiteDynamic<BankRecordLog>.TExecuteQuery(CMD);
        if (m_LocalDataList != null && m_LocalDataList.Count > 0) // 有資料則進行排序並取出第一/最新筆log
        {
            m_LocalDataList.Sort((x, y) => -x.eventDate.CompareTo(y.eventDate));// 資料排序-由上而下
            m_LogEndTime = m_LocalDataList[0].eventDate;// 將本地最新log當作指定時間
        }

        ReqBankRecordData(m_LogStartTime, m_LogEndTime, true);
    }

    /// <summary>
    /// 銀行紀錄-更新列表
    /// </summary>
    private void UpdateCheck()
    {
        // After a pass reached flag 0 with nothing left, further updates do nothing until the page
        // is reopened.
        if (IsLogUpdateFinish)
        {
            return;
        }
        String CheckText = StringTable_AMFConfig.instance.GetString(8000132);
        UIManager.instance.SetWaitingUIshow(true, 8000132);
        String CMD = String.Empty;
        DateTime dt = User.instance.Game2ServerTime;
        m_LogStartTime = TimerManager.instance.transLongTime(dt, LoginConfig.serverTimeZone);// 查詢log時間傳入方式為毫秒
        m_LogEndTime = TimerManager.instance.transLongTime(dt.AddDays(-30), LoginConfig.serverTimeZone);// 查詢log時間傳入方式為毫秒
        m_NowLogFlag = 0;
        // 刪除過時log
        CMD = String.Format("DELETE FROM BankRecordLog WHERE LogTime < '{0}' ;", m_LogEndTime);
        // 查詢前，先掃瞄有無資料
        CMD += String.Format("SELECT * FROM BankRecordLog WHERE UserID = '{0}';", EscapeSqlValue(User.instance.str_guid));

        //需要ALL資料以取最新

        m_LocalDataList = SQLiteDynamic<BankRecordLog>.TExecuteQuery(CMD);
        if (m_LocalDataList != null && m_LocalDataList.Count > 0) // 有資料則進行排序並取出第一/最新筆log
        {
            m_LocalDataList.Sort((x, y) => -x.LogFlag.CompareTo(y.LogFlag));// 資料排序-由上而下
            m_NowLogFlag = m_LocalDataList[0].LogFlag;
            
        }

        CMD = String.Format("SELECT * FROM BankRecordLog WHERE UserID = '{0}' AND LogFlag = '{1}' ;", EscapeSqlValue(User.instance.str_guid), m_NowLogFlag);
        m_LocalDataList = SQLiteDynamic<BankRecordLog>.TExecuteQuery(CMD);
        if (m_LocalDataList != null && m_LocalDataList.Count > 0)
        {
            m_LocalDataList.Sort((x, y) => -x.eventDate.CompareTo(y.eventDate));// 資料排序-由上而下
            // The oldest row of the top batch becomes the newer bound. The newest row of the batch
            // below becomes the older bound, so the request covers the gap between the two stored
            // batches.
            m_LogStartTime = m_LocalDataList[m_LocalDataList.Count - 1].eventDate;
        }
        CMD = String.Format("SELECT * FROM BankRecordLog WHERE UserID = '{0}' AND LogFlag = '{1}' ;", EscapeSqlValue(User.instance.str_guid), m_NowLogFlag-1);
        m_LocalDataList = SQLiteDynamic<BankRecordLog>.TExecuteQuery(CMD);
        if (m_LocalDataList != null && m_LocalDataList.Count > 0) // 有資料則進行排序並取出第一/最新筆log
        {
            m_LocalDataList.Sort((x, y) => -x.eventDate.CompareTo(y.eventDate));// 資料排序-由上而下
            // For example, batch 3 spanning 900 to 1000 and batch 2 with its newest row at 500 ask
            // for 900 down to 500.
            m_LogEndTime = m_LocalDataList[0].eventDate;
        }

        ReqBankRecordData(m_LogStartTime, m_LogEndTime, false);
    }

    private void saveLogFlagData()
    {
       m_LastItemIndex = 0;
    }

    /// <summary>
    /// Read by the record scroll cells. An index at or past the end returns false with a null log.
    /// </summary>
    public Boolean GetBankLogData(int index, out SSimpleBankLog bankLog)
    {
        bankLog = null;

        if (index >= m_BankRecordList.Count)
        {
            return false;
        }

        bankLog = m_BankRecordList[index];
        return true;
    }

    /// <summary>
    /// Public entry that reruns checkSelectData; once records are listed it runs UpdateCheck.
    /// </summary>
    public void BankRecordListDataUpdate()
    {
        checkSelectData();
    }

    /// <summary>
    /// Row type of the local BankRecordLog table. It holds the server log fields plus UserID, the
    /// LogFlag batch number, and LogTime, which the 30-day delete compares against.
    /// </summary>
    private class BankRecordLog : SSimpleBankLog
    {
        public String UserID;
        public int LogFlag;
        public long LogTime;
        public BankRecordLog() { }

        /// <summary>
        /// Copies the six server log fields into this row.
        /// </summary>
        public void setLogData(SSimpleBankLog m_Log)
        {
            this.eventDate = m_Log.eventDate;
            this.changeWay = m_Log.changeWay;
            this.belongsDate = m_Log.belongsDate;
            this.downlineName = m_Log.downlineName;
            this.bankGoldAfterChange = m_Log.bankGoldAfterChange;
            this.bankGoldChangeValue = m_Log.bankGoldChangeValue;
        }

        /// <summary>
        /// Returns a new plain SSimpleBankLog with the same six fields, so the record list holds no
        /// table row objects.
        /// </summary>
        public SSimpleBankLog getLogData()
        {
            return new SSimpleBankLog()
            {
                eventDate = this.eventDate,
                changeWay = this.changeWay,
                belongsDate = this.belongsDate,
                downlineName = this.downlineName,
                bankGoldAfterChange = this.bankGoldAfterChange,
                bankGoldChangeValue = this.bankGoldChangeValue,
            };
        }
    }

    enum BankRequestType
    {
        /// <summary>
        /// Marks no staged request; closePwdWindow resets m_Type to it.
        /// </summary>
        None = 0,
        Deposit = 1,
        Withdraw = 2,
    }
}
