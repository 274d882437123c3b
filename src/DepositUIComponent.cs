/*
 * Drives the deposit panel: while no item lists are stored yet, it requests VIP/cash data and then
 * the purchase item list from the server behind a waiting UI. Once each request finishes, it shows
 * the VIP summary and then the page set. VipInfo reads level and experience live from User and the
 * level config and renders them; VipIntroduction pages through per-level VIP details. Results land
 * in User's ExchangeDataDic and PurchaseDataDic and in DepositScrollRect's static end times, which
 * other pages read. Broadcast listeners and the Esc handler are added in OnEnable and removed in
 * OnDisable.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DepositUIComponent : MonoBehaviour
{
    /// <summary>
    /// Serialized bundle of the VIP summary widgets. Every property except Balance is recomputed
    /// from User and LevelInfo_AMFConfig on each read, so each render uses the current values.
    /// </summary>
    [Serializable]
    public class VipInfo
    {
        [SerializeField]
        private Text[]
            levelText;

        [SerializeField]
        private Text expNowText;

        [SerializeField]
        private Text expNextText;

        [SerializeField]

        private Text nextLevelText;

        [SerializeField]
        private Text expNeedText;

        [SerializeField]
        private Text balanceText;

        [SerializeField]
        private Image levelBar;

        [SerializeField]
        private GameObject expNextGameObject;

        public GameObject gameObject;

        private long balance;

        public bool IsLevelMax { get { return Level >= LevelInfo_AMFConfig.instance.GetMaxVipLevel(); } }

        public int Level { get { return User.instance.userData.VIP; } }

        /// <summary>
        /// At max level this stays at Level, so ExpNext and ExpNeed then refer to the current
        /// level's requirement.
        /// </summary>
        public int NextLevel { get { return IsLevelMax ? Level : Level + 1; } }

        public long ExpNow { get { return User.instance.userData.VIPExp; } }

        public long ExpNext { get { return LevelInfo_AMFConfig.instance.GetVIPInfo(NextLevel).getNeedExp(); } }

        /// <summary>
        /// Experience still missing, e.g. ExpNext 1000 and ExpNow 250 give 750.
        /// </summary>
        public long ExpNeed { get { return ExpNext - ExpNow; } }

        public long Balance { get { return balance; } set { balance = value; } }

        public long MaxLevel { get { return LevelInfo_AMFConfig.instance.GetMaxVipLevel(); } }

        public long ExpMax { get { return LevelInfo_AMFConfig.instance.GetVIPInfo((int)MaxLevel).getNeedExp(); } }

        /// <summary>
        /// Writes the level, balance and experience texts and the progress bar; with tween the bar
        /// animates over 0.5 seconds instead of jumping.
        /// </summary>
        public void Update(bool tween = false)
        {
            foreach (Text text in levelText) { text.text = Level.ToString(); }
            balanceText.text = String.Format(StringTable_AMFConfig.instance.GetString(1301056), Balance.ToString());

            if (Level > 0)
            {
                UIManager.instance.GetUI<MainStageUI>().CloseNoteDeposit();
            }

            if (Level < MaxLevel)
            {
                expNowText.text = ExpNow.ToString();
                expNextText.text = ExpNext.ToString();
                string nextLevelInfo = String.Format(StringTable_AMFConfig.instance.GetString(1301054), ExpNeed.ToString(), NextLevel.ToString());
                expNeedText.text = nextLevelInfo;

                if (tween)
                {
                    // Stopping running tweens first keeps an earlier fill animation from
                    // overriding the new target.
                    levelBar.DOKill();
                    // The float cast avoids integer division: 250 / 1000 is 0 with longs but 0.25
                    // with floats.
                    levelBar.DOFillAmount((float)ExpNow / ExpNext, 0.5f);
                }
                else
                {
                    levelBar.fillAmount = (float)ExpNow / ExpNext;
                }
            }
            else
            {
                // At or above max level, both texts show the max requirement, the bar is full and
                // the next-level block is hidden.
                expNowText.text = expNextText.text = ExpMax.ToString();
                levelBar.fillAmount = 1F;
            }

            expNextGameObject.SetActive(Level < MaxLevel);
        }
    }

    [Serializable]
    private class VipIntroduction
    {
        [SerializeField]
        private GameObject gameObject;

        [SerializeField]
        private Text level;

        [SerializeField]
        private Text pageText;

        [SerializeField]
        private StringApply[] stringLines;

        public int page { get; private set; }

        /// <summary>
        /// Non-positive pages become page 1, so a level-0 player opens page 1 and Back from page 1
        /// redraws page 1. A page above the max VIP level returns without changing anything, so
        /// Next on the last page does nothing.
        /// </summary>
        public void SetPage(int page)
        {
            page = page <= 0 ? 1 : page;
            if (page <= 0 || page > LevelInfo_AMFConfig.instance.GetMaxVipLevel()) { return; }

            this.page = page;
            VIPLevelUpInfo vipLevelUpInfo = LevelInfo_AMFConfig.instance.GetVIPInfo(page);
            level.text = String.Format(StringTable_AMFConfig.instance.GetString(1301068), page.ToString());
            pageText.text = String.Format("{0}  /  {1}", page, LevelInfo_AMFConfig.instance.GetMaxVipLevel());

            // The detail text is found by a fixed child path and filled with the level's required
            // experience and limits from VIPLevelUpInfo.
            Text text = gameObject.transform.Find("Frame/Screen/Context/Text").GetComponent<Text>();
            if (text != null) { text.text = String.Format(StringTable_AMFConfig.instance.GetString(1301040), vipLevelUpInfo.getNeedExp().ToString("N0"), page, vipLevelUpInfo.getKeepMachineCount(), vipLevelUpInfo.getKeepMachineTime(), vipLevelUpInfo.getKeepMachineTimeOffLine(), vipLevelUpInfo.getMaxCreateGroupCount(), vipLevelUpInfo.getMaxGroupMemberCount(), vipLevelUpInfo.getMaxPrivateCreateGroupCount(), vipLevelUpInfo.getMaxPrivateGroupMemberCount()); }

            gameObject.SetActive(true);
        }
    }

    public VipInfo vipInfo;

    [SerializeField]
    private VipIntroduction vipIntroduction;

    [SerializeField]
    private GameObject notify;

    [SerializeField]
    private ExchangePage exchangePage;

    [SerializeField]
    private GearsGameObject pageGears;
    public DepositPage depositPage;

    public UniWebViewFrame uniWebView;
    /// <summary>
    /// Timeout passed to the waiting UI shown while the initial requests run.
    /// </summary>
    public float IAPWaitingUITimeOut = 60;

    private IEnumerator OnEnableCoroutine()
    {
        UIManager.instance.SetWaitingUIshow(true, 1301053, false, IAPWaitingUITimeOut);
        yield return VipInfoUpdate();
        vipInfo.gameObject.SetActive(true);
        yield return PurchaseUpdate();
        pageGears.gameObject.SetActive(true);

        UIManager.instance.SetWaitingUIshow(false, 0, false, 0);
    }

    private void OnEnable()
    {
        // Server data is fetched only while both dictionaries are empty, so later openings reuse
        // the lists stored on User.
        if (User.instance.ExchangeDataDic.Count == 0 && User.instance.PurchaseDataDic.Count == 0)
        {
            StartCoroutine(OnEnableCoroutine());
        }

        // The listener only raises the flag; DepositScrollRect.showDailyRewardUI acts on it after
        // an exchange.
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_FIRST_STORE_NOTIFY, r =>
        {
            DepositScrollRect.IsShowDailyRewardUI = true;
        });

        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_UPDATE_RECHARGE_CASH_BONUS_RESPONSE, r=> 
        {
            // Messages of another type are ignored; a valid one updates the balance and redraws
            // the VIP panel with a tweened bar.
            SAccountCashBonusMessage msg = r as SAccountCashBonusMessage;
            if (msg == null) { return; }

            vipInfo.Balance = msg.cashValue;
            VipInfoUIUpdate(true);
        });
        HotKeyManager.Escmanger.Add(Close);
    }

    private void OnDisable()
    {
        // Listeners are removed by message type, matching the two added in OnEnable.
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_FIRST_STORE_NOTIFY);
        MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_UPDATE_RECHARGE_CASH_BONUS_RESPONSE);
        HotKeyManager.Escmanger.Remove(Close);
    }

    private IEnumerator VipInfoUpdate()
    {
        // Waits for the recharge page response. A null result, or an error code rejected by
        // CheckReturnSucess, ends the coroutine without touching the balance, end times or panel.
        MessageHandler.Send<SRechargePageResponse> rechargePageRec = new MessageHandler.Send<SRechargePageResponse>(MessageTypeID.C_ZONE_OPEN_RECHAREGE_PAGE_REQUEST, MessageTypeID.S_ZONE_OPEN_RECHAREGE_PAGE_RESPONSE, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE, 0F);
        yield return rechargePageRec;
        if (rechargePageRec.result == null) { yield break; }
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(rechargePageRec.result.errorCode.ToString(), MessageBoxPos.Msg)) { yield break; }

        vipInfo.Balance = rechargePageRec.result.cashPoint;

        // These static end times are read when DepositScrollRect builds MONTH and WEEK entries.
        DepositScrollRect.monthEndTime = rechargePageRec.result.monthlyFeeEndTime;
        DepositScrollRect.weekEndTime = rechargePageRec.result.weeklyFeeEndTime;
        VipInfoUIUpdate(false);
    }

    /// <summary>
    /// The notify object is shown only for a level-0 player with a positive balance.
    /// </summary>
    public void VipInfoUIUpdate(bool tween = false)
    {
        if (vipInfo.Level > 0)
        {
            UIManager.instance.GetUI<MainStageUI>().CloseNoteDeposit();
        }

        vipInfo.Update(tween);
        notify.SetActive(vipInfo.Balance > 0 && vipInfo.Level == 0);
    }

    /// <summary>
    /// True on the Windows player in every mode, true on Android only in OfficalWeb deposit mode,
    /// and false on every other platform.
    /// </summary>
    public static bool isOfficalWeb
    {
        get
        {
            if (ApplicationUtil.platform == RuntimePlatform.WindowsPlayer)
            {
                return true;
            }
            else if (ApplicationUtil.platform == RuntimePlatform.Android && UtilityConfig.GetGameSetting().e_DepositMode == DepositMode.OfficalWeb)
            {
                return true;
            }
            return false;
        }
    }

    private IEnumerator PurchaseUpdate()
    {
        // The iPhone player uses one request/response id pair; every other platform uses the
        // other.
        MessageTypeID send = (MessageTypeID)(ApplicationUtil.platform == RuntimePlatform.IPhonePlayer ? 126003 : 126001);
        MessageTypeID recv = (MessageTypeID)(ApplicationUtil.platform == RuntimePlatform.IPhonePlayer ? 226004 : 226002);

        MessageHandler.Send purchase = new MessageHandler.Send(send, recv, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_NONE, 0F);
        yield return purchase;
        IPurchaseItemInfo[] purchaseItemInfos = ((ISPurchaseDataListResult)purchase.result).getPurchaseDataList();

        // In official web mode, every non-DEPOSIT item goes to ExchangeDataDic and PurchaseDataDic
        // is left as it was. Otherwise EXCHANGE and FREE_EXCHANGE items go to ExchangeDataDic and
        // all others to PurchaseDataDic. ToDictionary throws on a repeated getId, so ids must be
        // unique.
        if (isOfficalWeb)
        {
            User.instance.ExchangeDataDic = (from x in purchaseItemInfos where x.getType() != (int)PurchaseType.DEPOSIT select x).ToDictionary(x => x.getId(), x => x);
        }
        else
        {
            User.instance.ExchangeDataDic = (from x in purchaseItemInfos where x.getType() == (int)PurchaseType.EXCHANGE || x.getType() == (int)PurchaseType.FREE_EXCHANGE select x).ToDictionary(x => x.getId(), x => x);
            User.instance.PurchaseDataDic = (from x in purchaseItemInfos where x.getType() != (int)PurchaseType.EXCHANGE && x.getType() != (int)PurchaseType.FREE_EXCHANGE select x).ToDictionary(x => x.getId(), x => x);
        }
    }

    public void Close()
    {
        UIManager.instance.HideUI<DepositUI>();
    }

    public void IntroductionOpen()
    {
        // Opens at the player's VIP level; SetPage maps level 0 to page 1.
        vipIntroduction.SetPage(vipInfo.Level);
    }

    public void IntroductionNext()
    {
        vipIntroduction.SetPage(vipIntroduction.page + 1);
    }

    public void IntroductionBack()
    {
        vipIntroduction.SetPage(vipIntroduction.page - 1);
    }
}
