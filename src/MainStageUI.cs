/*
 * Runs the lobby screen and the info bar that stays over games. init finds child objects by path,
 * wires click handlers, hot keys and server listeners, then loads the game list and the red-point
 * badges. Each Update drains one queued server event and watches Ctrl+F12 and Alt+Enter. Leaving a
 * game goes through BackLastStep or BackLobby to CheckKeepSeat, whose dialog calls ClickLeaveSeat;
 * that sends the leave request chosen by game name and ends in SetLobbyUIVisible. Badge counts
 * live in a local NotifyInfo SQLite table keyed by user id and type, merged with server updates in
 * HandleRedPoint and drawn by SetNotifyByType.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UI.DailyReward;

/// <summary>
/// Every GameObject and Text field below stays null until init fills it, so the other public
/// methods should only be called after init. State is also read from and written to shared
/// singletons such as User.instance, UIManager.instance and HotKeyManager.
/// </summary>
public class MainStageUI : UIBase
{
    private GameObject m_LobbyUI;
    private GameObject m_GameInfoUI;
    private GameObject m_GameListGrid;
    /// <summary>
    /// Besides showing the balance, m_Money's text is the stored previous balance: UpdatePlayerAttr
    /// strips the commas from this label and parses it back to decide whether the balance changed.
    /// </summary>
    private Text m_Name, m_Level, m_VIP, m_Money, m_LuckyMoney, m_RateText;
    private GameObject m_Head;
    private GameObject m_HeadHover;
    private GameObject m_Deposit;
    private AutoFlashController m_Deposit_FlashController;
    private GameObject m_SystemSetting;
    private GameObject m_ItemBox;
    private GameObject m_LobbyReturn;
    private GameObject m_LobbyDirectlyReturn;
    private GameObject m_FullScreen;
    private GameObject m_FullScreen_Icon_Original;
    private GameObject m_FullScreen_Icon_OriginalBG;
    private GameObject m_FullScreen_Icon_Full;
    private GameObject m_FullScreen_Icon_FullBG;
    private GameObject m_TrailAccountMoneyBG;
    private GameObject m_RegisterNow;
    private GameObject m_Certification;
    private GameObject m_Bank;
    private GameObject m_RankList;
    private GameObject m_SendGift;
    private GameObject m_Guide;
    private GameObject m_Announcement;
    private GameObject m_DailyReward;
    private GameObject m_InviteFriend;
    private GameObject m_ActiveAdsBtn;
    private GameObject m_NoteSendGift;
    private GameObject m_NoteMoney;
    private GameObject m_NoteDailyReward;
    private Text m_NoteDailyRewardtxt;
    private GameObject m_NoteDeposit;
    private GameObject m_NoteItem;
    private GameObject m_NoteAnnouncement;
    private GameObject m_NoteBank;
    /// <summary>
    /// The messages this object queues are drained at the start of every Update, before this
    /// class's own event queue is handled.
    /// </summary>
    private LeaveMGDH LeaveSeat = new LeaveMGDH();
    public GameObject m_DebugUIBtn;

    public GameObject m_RankActivity;
    private GameObject m_NoteRank;

    /// <summary>
    /// A field initializer runs when the object is constructed, before init, so the string table
    /// must already be loaded when MainStageUI is created.
    /// </summary>
    private string m_CertificationString = StringTable_AMFConfig.instance.GetString(1405001);
    private List<Text> m_JpNum = new List<Text>();

    /// <summary>
    /// Written by ResumGameDisappear just before it leaves the seat; other code reads it through
    /// this public field.
    /// </summary>
    public string ResumGametype = string.Empty;
    /// <summary>
    /// Lets ShowDailyReward request the daily reward data only on the first
    /// SetLobbyUIVisible(true); it is cleared as soon as that request is sent.
    /// </summary>
    private bool firstintolobby = true;
    public bool LeaveGameEsc = true;
    public GameObject Coinpool;
    private Button m_MoneyButton;
    /// <summary>
    /// BackLastStep resets this to false. BackLobby and SinglMaintain_BackLobby set it to true
    /// after opening the keep-seat dialog, so other code can tell a direct home-button return from
    /// a step-back.
    /// </summary>
    public bool m_DirectReturnLobby;
    private bool isFirstDeposit;
    /// <summary>
    /// Looked up lazily by SetGameinfoCounter, because MarqueeUI may not exist yet when init runs;
    /// it stays null until a lookup finds it.
    /// </summary>
    private GameObject m_MarqueeUI;

    /// <summary>
    /// Static, so every instance shares one queue. HandleEvent adds to it and MessageQueueHandle
    /// takes at most one event off it on each Update.
    /// </summary>
    private static ConcurrentQueue<GameEventArgs> m_MsgQ = new ConcurrentQueue<GameEventArgs>();

    /// <summary>
    /// A running game can register itself through GameInterface. BackLobby calls BackMainStage and
    /// then clears the registration. ClickLeaveSeat calls LastPage only when the current game name
    /// matches none of its branches. isPlaying is not called in this class.
    /// </summary>
    public interface MainStageInterface
    {
        //結束所有的遊戲畫面更新，準備進入mainstage畫面
        void LastPage();

        //將遊戲相關的UI關閉
        void BackMainStage();

        //是否進行中
        bool isPlaying();
    }
    /// <summary>
    /// Null whenever no game has registered. BackLobby and SinglMaintain_BackLobby set it back to
    /// null after calling BackMainStage.
    /// </summary>
    private static MainStageInterface mGameInterface = null;
    public static MainStageInterface GameInterface
    {
        set
        {
            mGameInterface = value;
        }
        get
        {
            return mGameInterface;
        }
    }

    /// <summary>
    /// The integer values double as the keys in server red-point data and as the Notifytype column
    /// of NotifyInfo rows. Announcement_Event and Announcement_System are counted separately and
    /// also added into Announcement (100), the combined lobby badge. All three are stored under the
    /// account id, while the other types are stored under the local guid.
    /// </summary>
    public enum Notifytype
    {
        DailyReward = 0,
        Item = 1,
        Announcement_Event = 2,
        Announcement_System = 3,
        Bank = 4,
        Announcement = 100,
    };

    public AlphaMaskUI m_AlphaMaskUI;

    public MainstageItemControl m_MainstageItemControl;
    public GameObject DailyRewardBtn
    {
        get
        {
            return m_DailyReward;
        }
    }
    /// <summary>
    /// Passes Layer.Fifth to UIBase. All real set-up is left to init.
    /// </summary>
    public MainStageUI() : base(Layer.Fifth)
    { }

    /// <summary>
    /// Order matters here: the object lookups must come first, because the money-button logic, the
    /// listener wiring, InitRedPoint and initUserData all use the fields they fill.
    /// </summary>
    public override void init()
    {
        // Transform.Find returns null for a missing path, and the .gameObject or GetComponent call
        // that follows would then throw. Every path below must exist in the prefab.
        m_LobbyUI = UIGameObject.transform.Find("LobbyUI").gameObject;
        m_GameInfoUI = UIGameObject.transform.Find("GameInfoUI").gameObject;
        Coinpool = UIGameObject.transform.Find("Coinpool").gameObject;
        m_DebugUIBtn = UIGameObject.transform.Find("DebugUI").gameObject;
        m_MainstageItemControl = m_GameInfoUI.GetComponent<MainstageItemControl>();

        m_VIP = m_GameInfoUI.transform.Find("VIP/Text").GetComponent<Text>();
        m_MoneyButton = m_GameInfoUI.transform.Find("Money").GetComponent<Button>();
        m_Money = m_GameInfoUI.transform.Find("Money/txt").GetComponent<Text>();
        m_Head = m_GameInfoUI.transform.Find("Head").gameObject;
        m_Deposit = m_GameInfoUI.transform.Find("Deposit").gameObject;
        m_Deposit_FlashController = m_Deposit.GetComponent<AutoFlashController>();
        m_SystemSetting = m_GameInfoUI.transform.Find("SystemSetting").gameObject;
        m_ItemBox = m_GameInfoUI.transform.Find("ItemBox").gameObject;
        m_LobbyReturn = m_GameInfoUI.transform.Find("LobbyReturn").gameObject;
        m_LobbyDirectlyReturn = m_GameInfoUI.transform.Find("LobbyDirectlyReturn").gameObject;

        m_DailyReward = m_GameInfoUI.transform.Find("DailyReward").gameObject;
        m_TrailAccountMoneyBG = m_GameInfoUI.transform.Find("Money/TrailAccountBG").gameObject;
        m_RegisterNow = m_GameInfoUI.transform.Find("RegisterNow").gameObject;
        m_Certification = m_GameInfoUI.transform.Find("Certification").gameObject;
        m_RankActivity = m_GameInfoUI.transform.Find("RankActivity").gameObject;
        m_RateText = m_GameInfoUI.transform.Find("Text_Rate").gameObject.GetComponent<Text>();

        m_GameListGrid = m_LobbyUI.transform.Find("GameListPanel/Grid").gameObject;
        m_Bank = m_LobbyUI.transform.Find("Function_Icon/Bank").gameObject;
        m_RankList = m_LobbyUI.transform.Find("Function_Icon/RankList").gameObject;
        m_SendGift = m_LobbyUI.transform.Find("Function_Icon/SendGift").gameObject;
        m_Guide = m_LobbyUI.transform.Find("Function_Icon/Guide").gameObject;
        m_Announcement = m_LobbyUI.transform.Find("Function_Icon/Announcement").gameObject;
        m_InviteFriend = m_LobbyUI.transform.Find("Function_Icon/InviteFriend").gameObject;
        m_ActiveAdsBtn = m_LobbyUI.transform.Find("ActiveAdsBtn").gameObject;

        // Each badge is a child named Notify under its button. SetNotifyByType and AddNotifyByType
        // later write counts into a Text inside it.
        m_NoteSendGift   = m_SendGift.transform.Find("Notify").gameObject;
        m_NoteAnnouncement = m_Announcement.transform.Find("Notify").gameObject;
        m_NoteBank = m_Bank.transform.Find("Notify").gameObject;

        m_NoteMoney = m_MoneyButton.transform.Find("Notify").gameObject;
        m_NoteDailyReward = m_DailyReward.transform.Find("Notify").gameObject;
        m_NoteDailyRewardtxt = m_NoteDailyReward.transform.Find("Text").GetComponent<Text>();
        m_NoteDeposit = m_Deposit.transform.Find("Notify").gameObject;
        m_NoteItem = m_ItemBox.transform.Find("Notify").gameObject;
        m_NoteRank = m_RankActivity.transform.Find("Notify").gameObject;

        // 試玩不可儲值
        if (User.instance.userData.IsFreePlayer())
        {
            // For a free player, the first click on the balance opens the guide on tab 0 instead
            // of the deposit page. The callback then swaps the listener, so every later click
            // opens DepositUI.
            m_MoneyButton.onClick.AddListener(() =>
            {
                // Disabling the button until the async load finishes stops a second click from
                // starting a second guide load.
                m_MoneyButton.interactable = false;
                UIManager.instance.AsyShowUI<GuideUI>(a =>
                {
                    StringTools.StringTableConver(UIManager.instance.GetUI<GuideUI>().UIGameObject);
                    UIManager.instance.GetUI<GuideUI>().ChangeTag(0);
                    m_NoteMoney.SetActive(false);

                    m_MoneyButton.interactable = true;
                    m_MoneyButton.onClick.RemoveAllListeners(); // 這邊砍 button，避免使用者頁面關閉時 button 還是佔用的狀態
                    m_MoneyButton.onClick.AddListener(() => UIManager.instance.AsyShowUI<DepositUI>());
                });
            });
            // 如果第一次設定玩家是free player就會顯示
            m_NoteMoney.SetActive(true);
            // The deposit button starts flashing, and ReqRechargeInfo asks the server whether the
            // deposit badge should also appear.
            m_Deposit_FlashController.StartFlash(true);
            ReqRechargeInfo();
        }

        else
        {
            // Clearing the listeners first leaves the balance button with just the single runtime
            // listener that opens DepositUI.
            m_MoneyButton.onClick.RemoveAllListeners();
            m_MoneyButton.onClick.AddListener(() => UIManager.instance.AsyShowUI<DepositUI>());

            CloseNoteDeposit();
        }

        // Each button gets its click handler plus a page sound and a choose sound. m_RegisterNow
        // and m_Certification share OpenRegisterUI_Check, which picks between the certification
        // page and the register page.
        EventTriggerListener.Get(m_DebugUIBtn).onClick += OpenDebugCommandUI;
        ButtonEffectSoundListener.SetButtonSound(m_DebugUIBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_LobbyDirectlyReturn).onClick += BackLobby;
        ButtonEffectSoundListener.SetButtonSound(m_LobbyDirectlyReturn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_Head).onClick += OpenPlayerInfoUI;
        ButtonEffectSoundListener.SetButtonSound(m_Head, EffectSound.UI_Page, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_RegisterNow).onClick += OpenRegisterUI_Check;
        ButtonEffectSoundListener.SetButtonSound(m_RegisterNow, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_Certification).onClick += OpenRegisterUI_Check;
        ButtonEffectSoundListener.SetButtonSound(m_Certification, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_Deposit).onClick += OpenDepositUI;
        ButtonEffectSoundListener.SetButtonSound(m_Deposit, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_SystemSetting).onClick += OpenSystemSettingUI;
        ButtonEffectSoundListener.SetButtonSound(m_SystemSetting, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_ItemBox).onClick += OpenItemBoxUI;
        ButtonEffectSoundListener.SetButtonSound(m_ItemBox, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_LobbyReturn).onClick += BackLastStep;
        ButtonEffectSoundListener.SetButtonSound(m_LobbyReturn, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_ActiveAdsBtn).onClick += OpenActiveAdsUI;
        ButtonEffectSoundListener.SetButtonSound(m_ActiveAdsBtn, EffectSound.UI_Page, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_Bank).onClick += OpenBankUI;
        ButtonEffectSoundListener.SetButtonSound(m_Bank, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_SendGift).onClick += OpenSendGiftUI;
        ButtonEffectSoundListener.SetButtonSound(m_SendGift, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_RankList).onClick += OpenRankListUI;
        ButtonEffectSoundListener.SetButtonSound(m_RankList, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_RankActivity).onClick += OpenActivityRankListUI;
        ButtonEffectSoundListener.SetButtonSound(m_RankActivity, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_Announcement).onClick += OpenAnnouncementUI;
        ButtonEffectSoundListener.SetButtonSound(m_Announcement, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_Guide).onClick += OpenGuideUI;
        ButtonEffectSoundListener.SetButtonSound(m_Guide, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_DailyReward).onClick += OpenDailyRewardUI;
        ButtonEffectSoundListener.SetButtonSound(m_DailyReward, EffectSound.UI_Page, EffectSound.UI_Choose);
        EventTriggerListener.Get(m_InviteFriend).onClick += OpenInviteFriendUI;
        ButtonEffectSoundListener.SetButtonSound(m_InviteFriend, EffectSound.UI_Page, EffectSound.UI_Choose);

        // The request goes out first, but its reply reaches HandleRedPoint later. So InitRedPoint
        // draws the stored counts at once, and the server's additions are applied on top when they
        // arrive.
        SendAnnouncementRequest();
        InitRedPoint();

        // Registers the queued sync events and the three direct broadcast handlers before the
        // first server traffic that this screen reacts to.
        AddEventListener();
        initUserData();
        GameListUIInit();
        set_FullScreen_Icon();
        checkActiveAdsList();

        // 暫時如果沒有 log 就把按鈕關掉與 keycodeListener 失效
        m_DebugUIBtn.SetActive(UtilityConfig.GetGameSetting().Debuglog);

        // 清空大廳ESC層與Hot key
        HotKeyManager.Escmanger.Clear();

        // KeyC toggles the player info page: it hides PlayerInfoUI when HotKeyManager.NowUse is
        // KeyC and otherwise opens it through OpenPlayerInfoUI.
        HotKeyManager.MainHotKey[HotKeyManager.HotKey.KeyC] = delegate
        {
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false, 0, 0.8f);
            if (HotKeyManager.NowUse == HotKeyManager.UseKey.KeyC)
                UIManager.instance.GetUI<PlayerInfoUI>().hideUI();
            else
            {
                OpenPlayerInfoUI(null);
                AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false, 0, 0.8f);
            }
        };

        // KeyL uses the same path as the home button. BackLobby returns at once if the lobby is
        // already showing.
        HotKeyManager.MainHotKey[HotKeyManager.HotKey.KeyL] = delegate
        {
            BackLobby(null);
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick, false, 0, 0.8f);
        };
    }

    public override void hideUI()
    {
        base.hideUI();
    }

    /// <summary>
    /// Each call first drains the queued messages, then checks the debug shortcut, then checks
    /// Alt+Enter.
    /// </summary>
    public override void Update(float dt)
    {
        LeaveSeat.MessageDequeue();
        MessageQueueHandle();

        CheckOpenDebugCommandUI();

        // Alt+Enter toggles full screen on the key-up frame. Escape, the back key, is handled by
        // GameMain.Update.
        if (Input.GetKey(KeyCode.LeftAlt) || (Input.GetKey(KeyCode.RightAlt)))
        {
            if (Input.GetKeyUp(KeyCode.Return))
            {
                User.instance.SystemEvent_FullScreen = !User.instance.SystemEvent_FullScreen;
                set_FullScreen_Icon();
            }
        }

    }
    /// <summary>
    /// Handlers don't act on the event here; it is only queued, and MessageQueueHandle processes it
    /// on a later Update.
    /// </summary>
    public override bool HandleEvent(GameEventArgs evt)
    {
        m_MsgQ.Enqueue(evt);
        return true;
    }

    /// <summary>
    /// Reads every stored row for both the local guid and the account id, and shows each row's
    /// count on its badge. An announcement sub-type row goes through SetNotifyByType into
    /// RedPointUpdateQuery, which writes the same count back and updates AnnouncementUI if that
    /// page exists.
    /// </summary>
    private void InitRedPoint()
    {
        string announcementID = User.instance.GetaccountID();
        // EscapeSqlValue doubles any single quote, so each id stays inside its quoted literal.
        List<NotifyInfo> notify = SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("SELECT * FROM NotifyInfo WHERE UserID ='{0}' OR UserID ='{1}'", EscapeSqlValue(User.instance.str_guid), EscapeSqlValue(announcementID)));
        foreach (NotifyInfo no in notify)
        {
            MainStageUI.Notifytype type = (MainStageUI.Notifytype)no.Notifytype;
            SetNotifyByType(type, no.pointnum);
        }
    }

    /// <summary>
    /// Sends the server time saved by the last announcement update, so the server can count only
    /// newer bulletins. The reply goes to HandleRedPoint, the same handler as the S_REDPOINT_UPDATE
    /// broadcast.
    /// </summary>
    private void SendAnnouncementRequest()
    {
        string accountID = User.instance.GetaccountID();
        // The key is the account id followed by notifyservertime. A missing key gives 0, which is
        // then sent as the request payload.
        long servertime = (long)PlayerPrefs.GetFloat(accountID + "notifyservertime", 0);

        MessageHandler.instance.send(MessageTypeID.C_BULLETIN_GET_NEW_COUNT_REQUEST, MessageTypeID.S_BULLETIN_GET_NEW_COUNT_RESPONSE, servertime, HandleRedPoint, null);

    }
    private void initUserData()
    {
        UpdatePlayerAttr();

        Image headSprite = m_Head.transform.Find("Mask/HeadSprite").GetComponent<Image>();
        headSprite.sprite = User.instance.Get_Sprite_Facephoto(User.instance.userData.FacePhoto);
    }

    /// <summary>
    /// Refreshes the VIP text, the trial background and the register or certification buttons, then
    /// animates or sets the balance only if it changed. Mission progress is checked on every call.
    /// </summary>
    public void UpdatePlayerAttr()
    {
        m_VIP.text = User.instance.userData.VIP.ToString();
        decimal coins = User.instance.userData.CurrentGainRateCoins;
        decimal oldCoins;
        // Both branches parse the previous balance the same way. They differ in the trial
        // background and in which of the register and certification buttons may show.
        if (!User.instance.userData.IsFreePlayer()) //不是試玩
        {
            string oldStrCoins = m_Money.text.Replace(",", "");
            // "1,234.5" becomes "1234.5" and parses to 1234.5. If parsing fails, oldCoins is 0, so
            // any nonzero balance counts as a change.
            Decimal.TryParse(oldStrCoins, out oldCoins);
            m_TrailAccountMoneyBG.SetActive(false);

            if (m_RegisterNow != null)
            {
                if (!User.instance.userData.Verified)//未認證
                {
                    m_Certification.SetActive(true);
                    m_RegisterNow.SetActive(false);
                }
                else
                {
                    m_Certification.SetActive(false);
                    m_RegisterNow.SetActive(false);
                    // Once the account is verified, both buttons are destroyed. After the frame
                    // ends, Unity's overloaded == makes m_RegisterNow compare equal to null, so
                    // later calls skip this whole block.
                    UnityEngine.Object.Destroy(m_RegisterNow);
                    UnityEngine.Object.Destroy(m_Certification);
                }
            }
        }
        else // 是試玩
        {
            string oldStrCoins = m_Money.text.Replace(",", "");
            Decimal.TryParse(oldStrCoins, out oldCoins);
            m_TrailAccountMoneyBG.SetActive(true);
            if (m_RegisterNow != null)
            {
                // A trial account shows the register button. A free player who is not a trial
                // account and is not verified gets the certification button instead.
                if (User.instance.userData.TrialAccount)//試玩
                {
                    m_Certification.SetActive(false);
                    m_RegisterNow.SetActive(true);
                }
                else if (!User.instance.userData.Verified)//未認證
                {
                    m_Certification.SetActive(true);
                    m_RegisterNow.SetActive(false);

                }
                else
                {
                    m_Certification.SetActive(false);
                    m_RegisterNow.SetActive(false);
                    UnityEngine.Object.Destroy(m_RegisterNow);
                    UnityEngine.Object.Destroy(m_Certification);
                }
            }
        }

        // If the label already shows the new balance, nothing is redrawn, and any running flash is
        // left as it is.
        if (coins != oldCoins)
        {
            switchFlashMoney(coins, oldCoins);
        }
        checkMissionProgress();
    }

    public void StopFlashMoney()
    {
        m_Money.GetComponent<FlashScore>().StopFlash();
    }

    public FlashScore MoneyFlashScore
    {
        get
        {
            return m_Money.GetComponent<FlashScore>();
        }
    }

    /// <summary>
    /// UpdatePlayerAttr passes the new balance first and the label's parsed value second. The
    /// branches that stop the flash write the first argument as text. The flash branches pass
    /// (label value, new balance) to StartFlashByUpdate. Branches are checked in order and only the
    /// first match runs.
    /// </summary>
    private void switchFlashMoney(decimal oldMoney, decimal nowMoney)
    {
       
        // While the deposit page or the item box is open outside a bet, the balance jumps straight
        // to its new value and no flash plays.
        if (UIManager.instance.IsUIExistAndActive<DepositUI>() && !GameManager.instance.IsPlayingInBetState())
        {
            m_Money.GetComponent<FlashScore>().StopFlash();
            m_Money.text = GetScoreStr(oldMoney);
        }
        else if(UIManager.instance.IsUIExistAndActive<ItemBoxUI>() && !GameManager.instance.IsPlayingInBetState())
        {
            m_Money.GetComponent<FlashScore>().StopFlash();
            m_Money.text = GetScoreStr(oldMoney);
        }
        else if (UIManager.instance.IsUIExistAndActive<HalloweenUI>() && HalloweenController.Instance.IsScoreUpdate)
        {
            // Each game page that reports IsScoreUpdate gets an animated count. The checks run in
            // the listed game order.
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (UIManager.instance.IsUIExistAndActive<SangoUI>() && SangoController.Instance.IsScoreUpdate)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (UIManager.instance.IsUIExistAndActive<FruitTrayUI>() && (UIManager.instance.GetUI<FruitTrayUI>()).IsScoreUpdate)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (UIManager.instance.IsUIExistAndActive<XiangUI>() && (UIManager.instance.GetUI<XiangUI>()).IsScoreUpdate)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (UIManager.instance.IsUIExistAndActive<LnsnUI>() && (UIManager.instance.GetUI<LnsnUI>()).IsScoreUpdate)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (UIManager.instance.IsUIExistAndActive<ZcjbUI>() && (UIManager.instance.GetUI<ZcjbUI>()).zcjbScene.IsScoreUpdate)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (UIManager.instance.IsUIExistAndActive<YzwzUI>() && (UIManager.instance.GetUI<YzwzUI>()).IsScoreUpdate)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (UIManager.instance.IsUIExistAndActive<MagicUI>() && (UIManager.instance.GetUI<MagicUI>()).IsScoreUpdate)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (UIManager.instance.IsUIExistAndActive<BallUI>() && (UIManager.instance.GetUI<BallUI>()).IsScoreUpdate)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
        }
        else if (MainStage.scoreController != null && MainStage.lockScore)
        {
            m_Money.GetComponent<FlashScore>().StartFlashByUpdate((double)nowMoney, (double)oldMoney, -1);
            // lockScore is cleared right after use, so only the next balance change animates this
            // way, and later ones fall through to the plain branch.
            MainStage.lockScore = false;
        }
        else 
        {
            // This is the default branch: any running flash stops and the new balance is written
            // at once.
            m_Money.GetComponent<FlashScore>().StopFlash();
            m_Money.text = GetScoreStr(oldMoney);
        }
    }

    /// <summary>
    /// The two addEventListener registrations arrive through HandleEvent and the queue. The three
    /// broadcast handlers are called with the message object directly.
    /// </summary>
    private void AddEventListener()
    {
        // RemoveEventListener undoes only these two registrations.
        addEventListener(MessageTypeID.S_PERIOD_SYNC_INFO, this);
        addEventListener(MessageTypeID.S_LOBBY_JACKPOT_NOTIFY, this);
        // Red-point broadcasts and the startup announcement reply share HandleRedPoint, so both
        // add server counts to the stored ones.
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_REDPOINT_UPDATE, HandleRedPoint);
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_ZONE_MODIFY_BANK_INFO_FLAG, ChangeGetRedMoney);
        // The same handler serves UpdateGameList's reply, so a pushed hall list rebuilds the lobby
        // grid just as a requested one does.
        MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_LOBBY_BROADCAST_HALLTYPELIST_RESPONSE, Receive_S_LOBBY_HALLTYPELIST_RESPONSE);
    }

    private void RemoveEventListener()
    {
        removeEventListener(MessageTypeID.S_PERIOD_SYNC_INFO, this);
        removeEventListener(MessageTypeID.S_LOBBY_JACKPOT_NOTIFY, this);
    }
    #region 儲值紅包
    /// <summary>
    /// Sent only for free players from init, with no payload. RecvRechargeInfo handles the reply.
    /// </summary>
    private void ReqRechargeInfo()
    {
        MessageHandler.instance.send(MessageTypeID.C_ZONE_OPEN_RECHAREGE_PAGE_REQUEST, MessageTypeID.S_ZONE_OPEN_RECHAREGE_PAGE_RESPONSE, null, RecvRechargeInfo, null);
    }
    private void RecvRechargeInfo(object obj)
    {
        SRechargePageResponse response = obj as SRechargePageResponse;
        if (response == null) return;

        // The deposit badge is turned on only when cashPoint is nonzero and VIP is 0. Nothing here
        // turns it off except CloseNoteDeposit.
        if (response.cashPoint != 0 && User.instance.userData.VIP == 0)
        {
            m_NoteDeposit.SetActive(true);
        }
    }
    public void CloseNoteDeposit()
    {
        m_NoteDeposit.SetActive(false);
        m_Deposit_FlashController.StopFlash();
    }
    /// <summary>
    /// The payload is ignored; only the flag is set, and nothing in this class sets it back.
    /// </summary>
    private void ChangeGetRedMoney(object obj)
    {
        User.instance.IsGetRedMoney = true;
    }
    #endregion

    /// <summary>
    /// Fires on the frame F12 goes down while either Ctrl key is held. OpenDebugCommandUI still
    /// returns early if Debuglog is off.
    /// </summary>
    private void CheckOpenDebugCommandUI()
    {
        if (Input.GetKeyDown(KeyCode.F12))
        {
            if (Input.GetKey(KeyCode.LeftControl) || (Input.GetKey(KeyCode.RightControl)))
            {
                OpenDebugCommandUI(null);
            }
        }
    }

    /// <summary>
    /// Runs at init and again after each successful hall-list reply. A null list leaves the current
    /// grid as it is and only logs an error.
    /// </summary>
    private void GameListUIInit()
    {
        List<SHallTypeData> gameList = User.instance.GameList;
        if (gameList != null)
        {
            m_GameListGrid.GetComponent<LobbyGameControl>().Init(gameList);
        }
        else
        {
            Debuger.LogError("遊戲列表沒有取得成功！！");
        }
    }

    #region Offline Spin

    /// <summary>
    /// Builds the argument array for OfflineSpinResultUI only when both the stored response and its
    /// result exist. The start and stop times are converted with the login time zone and formatted
    /// as yyyy/MM/dd HH:mm.
    /// </summary>
    private void TryShowOfflineSpinResult()
    {
        if (MainStage.OfflineSpinResultTemp != null
            && MainStage.OfflineSpinResultTemp.getResult() != null)
        {
            OfflineSpinResultUI.Show(new object[]{
                MainStage.OfflineSpinResultTemp.getResult().getGameType(),
                MainStage.OfflineSpinResultTemp.getResult().getMachineID().ToString(),
                TimerManager.instance.transDateTime(MainStage.OfflineSpinResultTemp.getResult().getStartTime(),LoginConfig.localTimeZone,10000000).ToString("yyyy/MM/dd HH:mm"),
                TimerManager.instance.transDateTime(MainStage.OfflineSpinResultTemp.getResult().getStopTime(),LoginConfig.localTimeZone,10000000).ToString("yyyy/MM/dd HH:mm"),
                MainStage.OfflineSpinResultTemp.getResult().getSpinCount().ToString(),
                MainStage.OfflineSpinResultTemp.getResult().getSingleBet().ToString(),
                MainStage.OfflineSpinResultTemp.getResult().getIsBonusFull(),
                MainStage.OfflineSpinResultTemp.getResult().getBonusCount().ToString(),
                MainStage.OfflineSpinResultTemp.getResult().getStopReason(),
                MainStage.OfflineSpinResultTemp.getResult().getStartMoney(),
                MainStage.OfflineSpinResultTemp.getResult().getMaxSingleSpinScore(),
                MainStage.OfflineSpinResultTemp.getResult().getGain(),
                MainStage.OfflineSpinResultTemp.getResult().getStopMoney() });
        }

        // Cleared whether or not anything was shown, so a stored result appears at most once, on
        // the next lobby show.
        MainStage.OfflineSpinResultTemp = null;
    }

    #endregion

    /// <summary>
    /// Toggles the debug page. While it is open, HotKeyManager.CloseHotKey is true; closing the
    /// page sets it back to false.
    /// </summary>
    private void OpenDebugCommandUI(GameObject obj)
    {
        if (!UtilityConfig.GetGameSetting().Debuglog)
            return;

        if (UIManager.instance.IsUIExistAndActive<DebugCommandUI>())
        {
            UIManager.instance.HideUI<DebugCommandUI>();
            HotKeyManager.CloseHotKey = false;
        }
        else
        {
            UIManager.instance.ShowUI<DebugCommandUI>();
            HotKeyManager.CloseHotKey = true;
        }
    }

    /// <summary>
    /// The button's interactable flag works as a lock: a click while PlayerInfoUI is still loading
    /// does nothing, and the load callback unlocks the button.
    /// </summary>
    private void OpenPlayerInfoUI(GameObject obj)
    {
        Button btn = m_Head.GetComponent<Button>();
        if (btn.interactable)
        {
            btn.interactable = false;
            UIManager.instance.AsyShowUI<PlayerInfoUI>(e => {
                btn.interactable = true;
            });
        }
    }

    /// <summary>
    /// Each hover tip reuses the HoverTipUI unit from InitUIUnit and passes it text and a position.
    /// HeadHoverExit and CloseHoverTipUI hide that same unit.
    /// </summary>
    private void PlayerInfo_HoverTip(GameObject obj)
    {
        HoverTipUI hoverTipUI = UIManager.instance.InitUIUnit<HoverTipUI>();
        hoverTipUI.showUI(StringTable_AMFConfig.instance.GetString(21112), -558, 260);

        if (m_HeadHover != null)
            m_HeadHover.SetActive(true);
    }

    private void Money_HoverTip(GameObject obj)
    {
        HoverTipUI hoverTipUI = UIManager.instance.InitUIUnit<HoverTipUI>();
        hoverTipUI.showUI(StringTable_AMFConfig.instance.GetString(20009), -461, 260);
    }

    private void LV_HoverTip(GameObject obj)
    {
        HoverTipUI hoverTipUI = UIManager.instance.InitUIUnit<HoverTipUI>();
        hoverTipUI.showUI(StringTable_AMFConfig.instance.GetString(1403002), -590, 260);
    }

    private void Exp_HoverTip(GameObject obj)
    {
        HoverTipUI hoverTipUI = UIManager.instance.InitUIUnit<HoverTipUI>();
        // Shows the experience as current/needed, for example 350/1000.
        string str = string.Format("{0}/{1}", User.instance.userData.CurrentExp, User.instance.userData.ToNextLevelExp);
        hoverTipUI.showUI(str, -560, 260);
    }

    private void HeadHoverExit(object obj)
    {
        CloseHoverTipUI(obj);
        if (m_HeadHover != null)
            m_HeadHover.SetActive(false);

    }

    private void CloseHoverTipUI(object obj)
    {
        HoverTipUI hoverTipUI = UIManager.instance.InitUIUnit<HoverTipUI>();
        hoverTipUI.hideUI();
    }

    private void OpenRegisterUI_Check(GameObject obj)
    {
        OpenRegisterUI(null);
    }
    /// <summary>
    /// An account that is neither trial nor verified goes to certification, which needs an OpenID
    /// and fetches one first if none is stored. Trial or verified accounts open RegisterUI. Each
    /// path shows the waiting overlay with its own string id before loading.
    /// </summary>
    private void OpenRegisterUI(GameObject obj)
    {
        if (!User.instance.userData.TrialAccount && !User.instance.userData.Verified)
        {
            UIManager.instance.SetWaitingUIshow(true, 9000164);
            string openID = User.instance.OpenID;
            if (string.IsNullOrEmpty(openID))
            {
                // The first callback handles the reply and the second handles a timeout. On
                // success the OpenID is saved on User.instance, so later calls skip this request.
                MessageHandler.instance.send(MessageTypeID.C_GET_OP_ID_REQUEST, MessageTypeID.S_GET_OP_ID_RESPONSE, null,
                    (object resObj) =>
                    {
                        SOPIDResponse response = resObj as SOPIDResponse;
                        if (response == null) return;
                        int errCode = response.getErrorCode();
                        if (MessageErrorCodeManager.instance.CheckReturnSucess(errCode.ToString(), MessageBoxPos.Msg))
                        {
                            User.instance.OpenID = response.getOpID();
                            UIManager.instance.AsyShowUI<CertificationUI>(a => {
                                UIManager.instance.SetWaitingUIshow(false);
                            });
                        }
                    },
                    (object timeObj) =>
                    {
                        // On a timeout the waiting overlay is removed before the error box is
                        // shown.
                        UIManager.instance.SetWaitingUIshow(false);
                        string str = StringTable_AMFConfig.instance.GetString(1901058);
                        MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
                        messageBoxUI.ShowSystemWindow(str, MessageBoxType.BOX_OK, null, null, null, null, false, null, true, 7.0f, 548);
                    });

            }
            else
            {
                UIManager.instance.AsyShowUI<CertificationUI>(a => {
                    UIManager.instance.SetWaitingUIshow(false);
                });
            }
        }
        else
        {
            // Reached by trial accounts and by verified accounts alike.
            UIManager.instance.SetWaitingUIshow(true, 9000165);
            UIManager.instance.AsyShowUI<RegisterUI>(a => {
                UIManager.instance.SetWaitingUIshow(false);
            });
        }
    }

    /// <summary>
    /// When the regional deposit check is enabled and the BILLING_STORE_MONEY limit is active, a
    /// message box is shown instead of the store. Otherwise DepositUI loads.
    /// </summary>
    public void OpenDepositUI(object obj)
    {
        if (MultiCountry_UIConfig.DepositTipOpen_Check())
        {
            if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.BILLING_STORE_MONEY))
            {
                string str = StringTable_AMFConfig.instance.GetString(60200516);
                UIManager.instance.GetUI<MessageBoxUI>().ShowSystemWindow(str, MessageBoxType.BOX_OK);
            }
            else
            {
                UIManager.instance.AsyShowUI<DepositUI>();
            }
        }
        else
        {
            UIManager.instance.AsyShowUI<DepositUI>();
        }
    }
    private void OpenSystemSettingUI(GameObject obj)
    {
        UIManager.instance.AsyShowUI<SystemSettingUI>();
    }

    private void ChangeScreen(GameObject obj)
    {
        User.instance.Setting_ScreenSize(true);
    }
    public void set_FullScreen_Icon()
    {
    }


    /// <summary>
    /// 按下螢幕左上角的返回鍵，回上一層返回大廳~
    /// </summary>
    public void BackLastStep(object obj)
    {
        //不能回大廳的情境
        if (UIManager.instance.IsUIExistAndActive<LoadingUI>() || UIManager.instance.IsUIExistAndActive<WaitingUI>() || HotKeyManager.Escmanger.Count != 0 || HotKeyManager.MsgEsc || HotKeyManager.CloseSystemHotKey)
        {
            return;
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only an Escape press on this frame plays the page sound. A click on m_LobbyReturn
            // reaches this point with no key down.
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Page, false, 0, 0.8f);
        }

        //條件收集
        m_DirectReturnLobby = false;
        // The checks below run in priority order, and each one returns. An open GameLvUI goes back
        // to the lobby. An open seat list or hall closes. In the lobby the player is asked whether
        // to log out. Anything else counts as being in a game, and the seat question follows.
        bool Lobbystate = m_LobbyUI.activeSelf;
        bool GameLv = false;
        bool TableChoice = false;

        //判斷目前玩家以那種UI形式停留在mainstageUI上
        GameLv = UIManager.instance.IsUIExistAndActive<GameLvUI>();
        // True if any of the three table-choice pages is open and active.
        TableChoice = UIManager.instance.IsUIExistAndActive<SeatListUI>() || UIManager.instance.IsUIExistAndActive<HallChoiceUI>() || UIManager.instance.IsUIExistAndActive<QuanotraHallUI>();


        if (GameLv)
        {
            UIManager.instance.HideUI<GameLvUI>();
            SetLobbyUIVisible(true);
            return;
        }

        if (TableChoice)
        {
            // MGDH hides only its seat list and re-enters through its LobbyToGame handler. Every
            // other game hides all three choice pages, unloads its audio and shows the lobby.
            switch (User.instance.GameName) {
                case "MGDH":
                    UIManager.instance.HideUI<SeatListUI>();
                    InstanceMaker<LobbyToGameManager>.Instance.Get(User.instance.GameName).In();
                    break;
                default:
                    UIManager.instance.HideUI<SeatListUI>();
                    UIManager.instance.HideUI<HallChoiceUI>();
                    UIManager.instance.HideUI<QuanotraHallUI>();
                    AudioDataControler.Instance.UnLoadAudio();
                    SetLobbyUIVisible(true);
                    break;
            }
            return;
        }

        if(UIManager.instance.IsUIExistAndActive<SeatListUI>())
        {
            if (UIManager.instance.GetUI<SeatListUI>().seatList.seatHistory.isActiveAndEnabled)
            {
                UIManager.instance.GetUI<SeatListUI>().seatList.seatHistory.gameObject.SetActive(false);
                return;
            }
            else
            {
                switch (User.instance.GameName) {
                    case "MGDH":
                        break;
                    default:
                        UIManager.instance.HideUI<SeatListUI>();
                        UIManager.instance.HideUI<HallChoiceUI>();
                        UIManager.instance.HideUI<QuanotraHallUI>();
                        AudioDataControler.Instance.UnLoadAudio();
                        SetLobbyUIVisible(true);
                        break;
                }
            }
            return;
        }

        if (Lobbystate)
        {
            string str = StringTable_AMFConfig.instance.GetString(21603);
            MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            // When Yes is confirmed, the Facebook session is logged out, the socket is closed with
            // the class name as the reason tag, and both the Esc stack and the game hot keys are
            // cleared.
            messageBoxUI.ShowLobbyWindow(str, MessageBoxType.BOX_YES_NO, null, (object a) =>
            {
                Debuger.Log("Only PC platform will clean login data.");
                FacebookController.Instance.CallFBLogout();

                MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(this.GetType().Name + ":" + 995);

                HotKeyManager.Escmanger.Clear();
                HotKeyManager.ClearGameHotKey();//按esc一起離開loby
            }, null, null, false);
            return;
        }

        if (!Lobbystate && !GameLv && !TableChoice)
        {//遊戲中...弄個確定離開遊戲嗎 離開後中獎也沒關係的
            // With MGDH auto-play on, the first back press only switches auto-play off and
            // returns. Leaving needs a second press.
            if (UIManager.instance.IsUIExist<MGDH_UI>())
            {
                MGDH_BetMenu mgdh_BetMenu = UIManager.instance.GetUI<MGDH_UI>().BetMenu;
                if (mgdh_BetMenu.IsAutoPlay)
                {
                    mgdh_BetMenu.StartCoroutine(mgdh_BetMenu.SendSetAutoPlay());
                    return;
                }

            }

            // During a bet the player can't leave, and a message box says so. Otherwise
            // CheckKeepSeat(false) makes the leave step go back a page, not to the lobby.
            if (GameManager.instance.IsPlayingInBetState())
            {
                MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
                messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1901054), MessageBoxType.BOX_OK, null, null, null, null, false, null, true, 7f, 548);
                return;
            }
            else
            {
                CheckKeepSeat(false);
                return;
            }
        }

        Debuger.LogError("BackLastStep():Unexpect state!!");
    }

    /// <summary>
    /// The goLobby value stored here is what the ClickLeaveSeat callbacks read later.
    /// </summary>
    private void CheckKeepSeat(bool goLobby)
    {
        this.goLobby = goLobby;
        // Trial users, VIP 0 players still at level 0, and players with NeedKeepSeat off get a
        // leave-or-stay box. Everyone else chooses between keeping and releasing the seat.
        if (User.instance.trialAccount || ((User.instance.userData.VIP == 0 && User.instance.userData.Level == 0) || !User.instance.NeedKeepSeat))
        {
            string str1 = StringTable_AMFConfig.instance.GetString(50013);
            MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            string str3 = StringTable_AMFConfig.instance.GetString(50015);
            string str2 = StringTable_AMFConfig.instance.GetString(1901055);
            messageBoxUI.ShowCustomWindow(str1, MessageBoxType.BOX_Custom_2btn, str3, str2, null, ClickNotKeepSeat, ClickNoToStayInGame);
        }
        else
        {
            string str1 = StringTable_AMFConfig.instance.GetString(50014);
            MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            string str3 = StringTable_AMFConfig.instance.GetString(1901056);
            string str2 = StringTable_AMFConfig.instance.GetString(1901057);
            messageBoxUI.ShowCustomWindow(str1, MessageBoxType.BOX_Custom_2btn, str3, str2, null, ClickKeepSeat, ClickNotKeepSeat, null, false, true, null, true);
        }
    }

    //Esc/小房子, 兩者的返回大廳是獨立的
    private void BackLobby(GameObject obj)
    {
        // Unlike BackLastStep, this does not check the Esc stack or the loading overlay. It
        // returns only if the lobby is already showing.
        if (m_LobbyUI.activeSelf)
        {
            return;
        }
        bool GameLv = false;
        bool TableChoice = false;


        // GameLvUI is checked for existence before GetUI reads its object.
        if (UIManager.instance.IsUIExist<GameLvUI>())
        {
            GameLv = UIManager.instance.GetUI<GameLvUI>().UIGameObject.activeSelf;
        }

        if (UIManager.instance.IsUIExist<SeatListUI>() || UIManager.instance.IsUIExist<HallChoiceUI>() || UIManager.instance.IsUIExist<QuanotraHallUI>())
        {
            if ((UIManager.instance.IsUIExistAndActive<SeatListUI>() || UIManager.instance.IsUIExistAndActive<HallChoiceUI>() || UIManager.instance.IsUIExistAndActive<QuanotraHallUI>()))
            {
                TableChoice = true;
            }
        }

        //小房子直接返回大廳要檢查有無做牌遊戲機製
        if (!m_LobbyUI.activeSelf && !GameLv && !TableChoice)
        {
            // The same bet-state guard as BackLastStep, but CheckKeepSeat(true) is used, so
            // leaving goes straight to the lobby.
            if (GameManager.instance.IsPlayingInBetState())
            {
                MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
                messageBoxUI.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(1901054), MessageBoxType.BOX_OK, null, null, null, null, false, null, true, 7f, 548);
                return;
            }
            else
            {
                // After the dialog callback, goLobby is true: the leave step calls Out with
                // GoLobby and shows the lobby UI.
                CheckKeepSeat(true);
                //Quanotra 用，小房子 quanotra 優先判斷
                m_DirectReturnLobby = true;
                return;
            }
        }

        //因為有gameinterface回呼所以要到這裡
        if (mGameInterface != null)
        {
            // Reached only from a level or table-choice page. The registered game tidies its own
            // UI first, and the shared return then hides the rest.
            mGameInterface.BackMainStage();
            mGameInterface = null;
        }
        ReturnLobbyProcess();
    }

    //若有維護做中斷該局遊戲的處理, 但是這邊直接快轉結果
    public void SinglMaintain_BackLobby(object obj)
    {
        // Follows BackLobby's path but has no bet-state guard, so it can run in the middle of a
        // round.
        if (m_LobbyUI.activeSelf)
            return;

        bool GameLv = false;
        bool TableChoice = false;

        if (UIManager.instance.IsUIExist<GameLvUI>())
        {
            GameLv = UIManager.instance.GetUI<GameLvUI>().UIGameObject.activeSelf;
        }

        if (UIManager.instance.IsUIExist<SeatListUI>() || UIManager.instance.IsUIExist<HallChoiceUI>() || UIManager.instance.IsUIExist<QuanotraHallUI>())
        {
            if ((UIManager.instance.IsUIExistAndActive<SeatListUI>() || UIManager.instance.IsUIExistAndActive<HallChoiceUI>() || UIManager.instance.IsUIExistAndActive<QuanotraHallUI>()))
                TableChoice = true;
        }

        //小房子直接返回大廳要檢查有無做牌遊戲機製
        if (!m_LobbyUI.activeSelf && !GameLv && !TableChoice)
        {
            // UIBase is not a MonoBehaviour, so the coroutine runs on the deposit button's flash
            // controller. It stops if that object is disabled or destroyed.
            m_Deposit_FlashController.StartCoroutine(SinglMaintain_CheckKeepSeat(true));
            m_DirectReturnLobby = true;
            return;
        }

        if (mGameInterface != null)
        {
            mGameInterface.BackMainStage();
            mGameInterface = null;
        }

        ReturnLobbyProcess();
    }   // SinglMaintain_BackLobby

    /// <summary>
    /// Waits 0.1 seconds before asking. Neither dialog has a stay-in-game choice: the one-button
    /// box leaves without keeping the seat, and the two-button box chooses between keeping and
    /// releasing it.
    /// </summary>
    private IEnumerator SinglMaintain_CheckKeepSeat(bool goLobby)
    {
        yield return new WaitForSeconds(0.1f);
        this.goLobby = goLobby;
        if (User.instance.trialAccount || ((User.instance.userData.VIP == 0 && User.instance.userData.Level == 0) || !User.instance.NeedKeepSeat))
        {
            string str1 = StringTable_AMFConfig.instance.GetString(6001052);
            MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            string str3 = StringTable_AMFConfig.instance.GetString(50015);
            messageBoxUI.ShowCustomWindow(str1, MessageBoxType.BOX_Custom_1btn, str3, string.Empty, ClickNotKeepSeat, null, null, null, false, false, null, false, false, false);
        }
            
        else
        {
            //因為忙碌轉形的過程中，不能讓人離開座位
            string str1 = StringTable_AMFConfig.instance.GetString(50014);
            MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
            string str3 = StringTable_AMFConfig.instance.GetString(1901056);
            string str2 = StringTable_AMFConfig.instance.GetString(1901057);
            messageBoxUI.ShowCustomWindow(str1, MessageBoxType.BOX_Custom_2btn, str3, str2, null, ClickKeepSeat, ClickNotKeepSeat, null, false, true, null, true, false, false);
        }
    }

    /// <summary>
    /// 返回大廳共用部分~~
    /// </summary>
    public void ReturnLobbyProcess()
    {
        // These are the pages shared by every return path. Hiding MGDH_UI here also covers the
        // MGDH game page.
        UIManager.instance.HideUI<GameLvUI>();
        UIManager.instance.HideUI<SeatListUI>();
        UIManager.instance.HideUI<QuanotraHallUI>();
        UIManager.instance.HideUI<MGDH_UI>();
        
        AudioDataControler.Instance.UnLoadAudio();
        SetLobbyUIVisible(true);
    }
    public bool LobbyReturnIsEnable
    {
        get
        {
            return m_LobbyReturn.activeSelf;
        }
    }
    public void SetBackBtnEnbale(bool bEnable)
    {
        m_LobbyReturn.SetActive(bEnable);
    }

    /// <summary>
    /// Shows the lobby (game list and function icons), or hides it while a hall, a seat list or a
    /// game is open. Back in the lobby the chosen lobby music plays again, the first visit asks for
    /// the daily reward and a result of spins played offline is shown.
    /// </summary>
    public void SetLobbyUIVisible(bool visible)
    {
        m_LobbyUI.SetActive(visible);
        // The daily tasks panel follows the lobby, shown when it shows and hidden when it hides.
        showDailyTasksUI(visible);
        if (visible)
        {
            UIManager.instance.GetUI<SystemSettingUI>().SetMusic(SystemSettingUI.CurrentBackgroundMusic);
            ShowDailyReward();
            TryShowOfflineSpinResult();
        }
    }

    /// <summary>
    /// The balance as the lobby shows it: thousands separated, a whole number bare and any other
    /// with up to two decimals, e.g. 1234 gives "1,234" and 1234.5 gives "1,234.5".
    /// </summary>
    private string GetScoreStr(decimal score)
    {
        return score.ToString("#,0.##");
    }
    /// <summary>
    /// The flag is cleared right after the request is sent, not in its callback. The request is
    /// therefore sent at most once per instance, even if no reply arrives.
    /// </summary>
    private void ShowDailyReward()
    {
        if (firstintolobby)
        {
            DailyRewardUIController.instance.SendRequest((object a) =>
            {
                ContinuiusRewardInfo rewardInfo = DailyRewardUIController.instance.process.rewardInfo;
                int purchasenum = rewardInfo.purchaseReward;
                int purchase = rewardInfo.purchaseRewardIsReceive;
                // A positive purchaseReward is stored as the DailyReward count, which sets the
                // badge, and the reward page opens at once.
                if (purchasenum > 0)
                {
                    RedPointUpdateQuery(purchasenum, (int)MainStageUI.Notifytype.DailyReward);
                    UIManager.instance.ShowUI<DailyRewardUI>();
                    DailyRewardUIController.instance.UpdateView();
                }
                // With purchasenum 0 and purchase 0 or at least 5, the button is hidden for a
                // first-reward player, and otherwise shows a "!" badge. For example, purchasenum 0
                // and purchase 3 only show the button.
                if (purchasenum == 0 && (purchase == 0 || purchase >= 5))
                {
                    if (LoginConfig.IshasFirstRewardPlayer)
                    {
                        m_DailyReward.SetActive(false);
                    }
                    else
                    {
                        m_DailyReward.SetActive(true);
                        m_NoteDailyReward.SetActive(true);
                        m_NoteDailyRewardtxt.text = "!";
                    }
                }
                else
                {
                    m_DailyReward.SetActive(true);
                }
                m_MainstageItemControl.ReFreshBigItem();
            });
        }
        firstintolobby = false;
    }

    private void OpenItemBoxUI(GameObject obj)
    {
        UIManager.instance.AsyShowUI<ItemBoxUI>();
    }
    private void OpenBankUI(GameObject obj)
    {
        UIManager.instance.AsyShowUI<BankUI>();
    }
    private void OpenRankListUI(GameObject obj)
    {
        UIManager.instance.AsyShowUI<RankListUI>(null, false, 0);
    }

    private void OpenActivityRankListUI(GameObject obj)
    {
        // RankListUI opens on tab 1 here and on tab 0 from OpenRankListUI. Only this path hides
        // the rank badge, once the page is shown.
        UIManager.instance.AsyShowUI<RankListUI>((UIBase o) => {
            m_NoteRank.SetActive(false);
        }, false, 1);
    }

    private void OpenSendGiftUI(GameObject obj)
    {
        UIManager.instance.AsyShowUI<SendGiftUI>();
    }

    private void OpenGuideUI(GameObject obj)
    {
        UIManager.instance.AsyShowUI<GuideUI>( a =>
        {
            StringTools.StringTableConver(UIManager.instance.GetUI<GuideUI>().UIGameObject);
        });
    }

    private void OpenAnnouncementUI(GameObject obj)
    {
        // 加GM功能 封鎖
        if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.BASIC_GAME_NOTIFY))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.BASIC_GAME_NOTIFY);
        }
        else
        {
            UIManager.instance.AsyShowUI<AnnouncementUI>();
        }
    }
    public void OpenDailyRewardUI(object obj)
    {
        // Once the page is shown, the data is requested again and the badge is set to the returned
        // purchaseReward. The DailyReward row under the local guid is zeroed straight after the
        // request is sent, so the reply's RedPointUpdateQuery writes the final count over that
        // zero.
        UIManager.instance.AsyShowUI<DailyRewardUI>(a=> {
            DailyRewardUIController.instance.SendRequest((object b) =>
            {
                DailyRewardUIController.instance.UpdateView();
                RedPointUpdateQuery(DailyRewardUIController.instance.process.rewardInfo.purchaseReward, (int)MainStageUI.Notifytype.DailyReward);
            });

            //消除紅點記錄~
            SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("UPDATE NotifyInfo SET pointnum = {0} WHERE Notifytype = {1} AND UserID = '{2}'",
                0, 0, EscapeSqlValue(User.instance.str_guid)));
        });
    }

    private void OpenInviteFriendUI(GameObject obj)
    {
        // 加GM功能 封鎖
        if (InstanceMaker<GameLimitInfo>.Instance.IsLimit(GameLimitInfo_AMFConfig.Instance.dataMap.PUSH_INVIT_FRIEND))
        {
            InstanceMaker<GameLimitInfo>.Instance.ShowLimitMsg(GameLimitInfo_AMFConfig.Instance.dataMap.PUSH_INVIT_FRIEND);
        }
        else
        {
            UIManager.instance.AsyShowUI<InviteFriendUI>();
        }
    }

    private void OpenJPNotifyUI(GameObject obj)
    {
    }

    #region Send Gift
    public void ClickSGGet(object obj)
    {
        if (GameManager.instance.IsInGame())
        {
            return;
        }
        // SendGiftUI.showUI gets a new object with only its name set, BtnGet here and BtnRecord in
        // ClickSGRecord. Both calls do nothing while in a game.
        GameObject aaa = new GameObject();
        aaa.name = "BtnGet";
        SendGiftUI sendGiftUI = UIManager.instance.GetUI<SendGiftUI>();
        sendGiftUI.showUI(aaa);
    }
    public void ClickSGRecord(object obj)
    {
        if (GameManager.instance.IsInGame())
        {
            return;
        }
        GameObject aaa = new GameObject();
        aaa.name = "BtnRecord";
        SendGiftUI sendGiftUI = UIManager.instance.GetUI<SendGiftUI>();
        sendGiftUI.showUI(aaa);
    }
    #endregion

    /// <summary>
    /// Written by CheckKeepSeat and SinglMaintain_CheckKeepSeat and read inside the leave callbacks
    /// when the server replies. True gives Out with GoLobby and shows the lobby; false gives Out
    /// with BackPage.
    /// </summary>
    private bool goLobby;

    private void ClickNoToStayInGame(object obj)
    {
        UIManager.instance.HideUI<MessageBoxUI>();
    }

    private void ClickKeepSeat(object obj)
    {
        ClickLeaveSeat(true);
    }
    private void ClickNotKeepSeat(object obj)
    {
        ClickLeaveSeat(false);
    }

    /// <summary>
    /// FNBO內聚點按鈕
    /// </summary>
    /// <param name="keepSeat"></param>
    public void Quanotra_LeaveSeat(bool keepSeat)
    {
        ClickLeaveSeat(keepSeat);
    }

    /// <summary>
    /// 確定離開座位，避免有人在倒數中途卻要離開座位結算，這邊用老虎機的UI Stack方式去播放上一層的場景。
    /// </summary>
    private void ClickLeaveSeat(bool keepSeat)
    {
        // An active ADVANCED_BET_KEY buff has its effect hidden before the seat is released.
        if(ItemBoxController.Instance.now_BuffType == BuffCardType.ADVANCED_BET_KEY)
        {
            ItemBoxController.Instance.HideHighKeyEffect();
        }

        //確認是否要離開座位離開時如果中獎就得下一局遊戲（應對方沒有中斷遊戲機制的遊戲
        string seatid = User.instance.seatData.CurrentSeatData.getSeatId();
        #region 若為Fruit場景
        if (User.instance.GameName == "MGDH")
        {
            // Each branch sends the leave request pair for its game and runs the callback after
            // the reply. MGDH also hides its own page before the LobbyToGame Out call.
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<MGDH_UI, CMGDHGameLeaveSeatRequest>(keepSeat, seatid,
            () =>
                {
                    UIManager.instance.HideUI<MGDH_UI>();
                    InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby?LobbyToGame.OutType.GoLobby:LobbyToGame.OutType.BackPage);
                if (goLobby)
                    {
                        SetLobbyUIVisible(true);
                    }
                }
            , MessageTypeID.C_MGDH_GAME_LEAVESEAT, MessageTypeID.S_MGDH_GAME_LEAVESEAT);
          

        }
        #endregion

        #region 跳動型態
        else if (User.instance.GameName == "SGJS")
        {
            // Most branches use the generic LeaveSeat with the game's page type. The callback is
            // the same everywhere: Out with GoLobby or BackPage, then the lobby is shown if
            // goLobby is set.
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<newSangoUI, CSgjsGameLeaveSeatRequest>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SGJS_GAME_LEAVESEAT_REQUEST, MessageTypeID.S_SGJS_GAME_LEAVESEAT_RESULT);
        }
        #endregion

        #region slot
        else if (User.instance.GameName == "HALLOWEEN")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<newHalloweenUI, CSlot3X3HalloweenLeaveSeatRequest>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_HALLOWEEN_GAME_LEAVESEAT, MessageTypeID.S_HALLOWEEN_GAME_LEAVESEAT);
        }
        #endregion

        #region fruit
        else if (User.instance.GameName == "FRUIT")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<FruitTrayUI, CFruitLeaveRequest>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_FRUIT_LEAVE, MessageTypeID.S_FRUIT_LEAVE);
        }
        #endregion

        #region xigua
        else if (User.instance.GameName == "KOWC")
        {
            // From KOWC on, the games share the C_SLOT_GAMELEAVE and S_SLOT_GAMELEAVEBACK message
            // pair and differ only in their page type.
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<XiangUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region shake
        else if (User.instance.GameName == "LNSN")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<LnsnUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region treasure
        else if (User.instance.GameName == "ZCJB")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<ZcjbUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region boxing
        else if (User.instance.GameName == "YZWZ")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<YzwzUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region magic
        else if (User.instance.GameName == "MAGIC")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<MagicUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region ball
        else if (User.instance.GameName == "BALL")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<BallUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region farm
        else if (User.instance.GameName == "FARM")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<FarmUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region quanotra
        else if (User.instance.GameName == "QUANOTRA")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<QuanotraUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region boxing
        else if (User.instance.GameName == "BOXING")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<BoxingUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region warship
        else if (User.instance.GameName == "WARSHIP")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<WarshipUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion 

        #region Hunter
        else if (User.instance.GameName == "HUNTER")
        {
            // HUNTER and DOGGY go through StartLeaveSeat, and ELF through LeaveSeat. All three
            // hand the finish to DoSeatManager.NormalSeatLeaveCallBack with the same goLobby
            // value.
            InstanceMaker<DoSeatManager>.Instance.StartLeaveSeat(keepSeat, seatid,
                  () =>
                  {
                      DoSeatManager.NormalSeatLeaveCallBack<HunterUI>(goLobby);
                  }
            , null, MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region Holmes
        else if (User.instance.GameName == "HOLMES")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<HolmesUI>(keepSeat, seatid,
            () =>
            {
                InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
                if (goLobby)
                {
                    SetLobbyUIVisible(true);
                }
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region 02_Hunter
        else if (User.instance.GameName == "DOGGY")
        {
            InstanceMaker<DoSeatManager>.Instance.StartLeaveSeat(keepSeat, seatid,
                  () =>
                  {
                      DoSeatManager.NormalSeatLeaveCallBack<DoggyUI>(goLobby);
                  }
            , null, MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
        }
        #endregion

        #region 古墓之森 ELF
        else if (User.instance.GameName == "ELF")
        {
            InstanceMaker<DoSeatManager>.Instance.LeaveSeat<ElfUI>(keepSeat, seatid,
            () =>
            {
                DoSeatManager.NormalSeatLeaveCallBack<ElfUI>(goLobby);
            }
            , MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK);
                
        }
        #endregion

        else if (mGameInterface != null)
        {
            // Reached only when the game name matches no branch. If no game interface is
            // registered either, no leave request is sent at all.
            mGameInterface.LastPage();
        }
    }


    /// <summary>
    /// Takes at most one event off the queue per call, so a burst of messages is spread over
    /// several Updates.
    /// </summary>
    private void MessageQueueHandle()
    {
        if (m_MsgQ.Count > 0)
        {
            GameEventArgs evt = null;
            m_MsgQ.TryDequeue(out evt);
            switch ((MessageTypeID)evt.messageId)
            {
                case MessageTypeID.S_PERIOD_SYNC_INFO:
                    // The sync interval arrives in milliseconds and is stored in seconds, for
                    // example 30000 becomes 30.0. Jackpot notices are dequeued and ignored.
                    User.instance.HeartBeatTime = Convert.ToInt32(evt.data) / 1000.0f;

                    break;
                case MessageTypeID.S_LOBBY_JACKPOT_NOTIFY:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Doubles each single quote so the value stays one SQL string literal, for example ab'c
    /// becomes ab''c. null stays null, and string.Format writes null as an empty string.
    /// </summary>
    private static string EscapeSqlValue(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Adds the server's per-type counts to the stored ones. Each row is then updated or inserted,
    /// and the badges are redrawn. Announcement sub-types also add into the combined Announcement
    /// row and record the server time for the next bulletin request.
    /// </summary>
    private void HandleRedPoint(object obj)
    {
        string announcementID = User.instance.GetaccountID();
        //Notify Data
        List<NotifyInfo> notify = SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("SELECT * FROM NotifyInfo WHERE UserID ='{0}' OR UserID ='{1}'", EscapeSqlValue(User.instance.str_guid), EscapeSqlValue(announcementID)));
        // Maps each stored type to its count, taking rows for both the local guid and the account
        // id.
        Dictionary<int, int> notifydic = new Dictionary<int, int>();
        if (notify.Count > 0)
        {
            for (int i = 0; i < notify.Count; i++)
            {
                notifydic.Add(notify[i].Notifytype, notify[i].pointnum);
            }
        }

        SRedPointUpdateMessage response = obj as SRedPointUpdateMessage;
        Dictionary<string, string> redPointDictionary = response.GetRedPointData();
        foreach (KeyValuePair<string, string> data in redPointDictionary)
        {
            int type = 0;
            // A key or value that is not an integer parses as 0, so such an entry adds nothing to
            // its type.
            int.TryParse(data.Key.ToString(), out type);
            int point = 0;
            int.TryParse(data.Value.ToString(), out point);
            if (notifydic.ContainsKey(type))
            {
                // Existing counts accumulate. For example, a stored Bank count of 2 plus a server
                // value of 3 is saved and shown as 5.
                notifydic[type] += point;
                string idstring;
                //切換localuserid與server id後的資料儲存~
                if (type == (int)MainStageUI.Notifytype.Announcement_Event || type == (int)MainStageUI.Notifytype.Announcement_System)
                {
                    idstring = announcementID;
                }
                else
                {
                    idstring = User.instance.str_guid;
                }
                SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("UPDATE NotifyInfo SET pointnum = {0} WHERE Notifytype = {1} AND UserID = '{2}'",
                   notifydic[type], type, EscapeSqlValue(idstring)));
            }
            else
            {
                // A type with no stored row gets a new row holding just the server value.
                notifydic.Add(type, point);

                string idstring;
                if (type == (int)MainStageUI.Notifytype.Announcement_Event || type == (int)MainStageUI.Notifytype.Announcement_System)
                {
                    idstring = announcementID;
                }
                else
                {
                    idstring = User.instance.str_guid;
                }
                NotifyInfo info = new NotifyInfo(idstring, type, point);
                SQLiteDynamic<NotifyInfo>.Insert(info);
            }
            // An announcement update also raises the combined badge. For example, stored
            // Announcement_Event 1 and Announcement 4 plus a server value of 2 become 3 and 6.
            if (type == (int)MainStageUI.Notifytype.Announcement_Event || type == (int)MainStageUI.Notifytype.Announcement_System)
            {
                if (notifydic.ContainsKey((int)MainStageUI.Notifytype.Announcement))
                {
                    notifydic[(int)MainStageUI.Notifytype.Announcement] += point;
                    SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("UPDATE NotifyInfo SET pointnum = {0} WHERE Notifytype = {1} AND UserID = '{2}'",
                   notifydic[(int)MainStageUI.Notifytype.Announcement], (int)MainStageUI.Notifytype.Announcement, EscapeSqlValue(announcementID)));
                }
                else
                {
                    notifydic.Add((int)MainStageUI.Notifytype.Announcement, point);
                    NotifyInfo info = new NotifyInfo(announcementID, (int)MainStageUI.Notifytype.Announcement, point);
                    SQLiteDynamic<NotifyInfo>.Insert(info);
                }
                // Saved under the same key that SendAnnouncementRequest reads, so the next request
                // sends the time of this update.
                PlayerPrefs.SetFloat(announcementID + "notifyservertime", (float)User.instance.GameTime);
                MainStageUI.Notifytype poptype = MainStageUI.Notifytype.Announcement;
                SetNotifyByType(poptype, notifydic[(int)MainStageUI.Notifytype.Announcement]);
                if (UIManager.instance.IsUIExist<AnnouncementUI>())
                {
                    MainStageUI.Notifytype anntype = (MainStageUI.Notifytype)type;
                    UIManager.instance.GetUI<AnnouncementUI>().SetNotifyByType(anntype, point);
                }

            }
            else
            {
                // Other types set their lobby badge to the new stored total, not to the server
                // increment.
                MainStageUI.Notifytype thetype = (MainStageUI.Notifytype)type;
                SetNotifyByType(thetype, notifydic[type]);
            }
        }
    }

    /// <summary>
    /// Sets a type's stored count to num, replacing the old value. Announcement sub-types live
    /// under the account id and all other types under the local guid.
    /// </summary>
    public void RedPointUpdateQuery(int num, int type)
    {
        bool state = false;
        string announcementID = User.instance.GetaccountID();
        List<NotifyInfo> notify = SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("SELECT * FROM NotifyInfo WHERE UserID ='{0}' OR UserID ='{1}'", EscapeSqlValue(User.instance.str_guid), EscapeSqlValue(announcementID)));
        string idstring;
        if (type == (int)MainStageUI.Notifytype.Announcement_Event || type == (int)MainStageUI.Notifytype.Announcement_System)
        {
            idstring = announcementID;
        }
        else
        {
            idstring = User.instance.str_guid;
        }
        // The row search matches on type only, over the rows of both ids, and the UPDATE then
        // targets the id chosen above.
        foreach (NotifyInfo no in notify)
        {
            if (no.Notifytype == type)
            {
                state = true;
            }
        }
        if (state)
        {
            SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("UPDATE NotifyInfo SET pointnum = {0} WHERE Notifytype = {1} AND UserID = '{2}'",
            num, type, EscapeSqlValue(idstring)));
        }
        else
        {
            NotifyInfo info = new NotifyInfo(idstring, type, num);
            SQLiteDynamic<NotifyInfo>.Insert(info);
        }
        MainStageUI.Notifytype restype = (MainStageUI.Notifytype)type;
        // Announcement sub-types update only AnnouncementUI's tabs. They do not call
        // SetNotifyByType, which for these types calls back into this method, so the two never
        // loop.
        if (restype == MainStageUI.Notifytype.Announcement_Event || restype == MainStageUI.Notifytype.Announcement_System)
        {
            if (UIManager.instance.IsUIExist<AnnouncementUI>())
            {
                UIManager.instance.GetUI<AnnouncementUI>().SetNotifyByType(restype, num);
            }
        }
        else
        {
            SetNotifyByType(restype, num);
        }


    }

    //公告需要單獨處理
    public void RefreshAnnouncementPoint()
    {

        // Recomputes the combined badge as Announcement_Event plus Announcement_System from the
        // account's rows. For example, 2 and 3 store and show 5. GetUI<AnnouncementUI> is used
        // without an existence check.
        bool state = false;
        string announcementID = User.instance.GetaccountID();
        List<NotifyInfo> notify = SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("SELECT * FROM NotifyInfo WHERE UserID ='{0}'", EscapeSqlValue(announcementID)));
        int pmnum = 0;
        int zvnum = 0;
        foreach (NotifyInfo no in notify)
        {
            if (no.Notifytype == (int)MainStageUI.Notifytype.Announcement_Event)
            {
                pmnum = no.pointnum;
            }
            if (no.Notifytype == (int)MainStageUI.Notifytype.Announcement_System)
            {
                zvnum = no.pointnum;
            }
            if (no.Notifytype == (int)MainStageUI.Notifytype.Announcement)
            {
                state = true;

            }
        }

        if (state)
        {
            // The literal 100 in this query equals Notifytype.Announcement.
            SQLiteDynamic<NotifyInfo>.TExecuteQuery(string.Format("UPDATE NotifyInfo SET pointnum = {0} WHERE Notifytype = 100 AND UserID = '{1}'",
               pmnum + zvnum, EscapeSqlValue(announcementID)));
        }
        else
        {
            NotifyInfo info = new NotifyInfo(announcementID, (int)MainStageUI.Notifytype.Announcement, pmnum + zvnum);
            SQLiteDynamic<NotifyInfo>.Insert(info);
        }
        MainStageUI.Notifytype poptype = MainStageUI.Notifytype.Announcement;
        SetNotifyByType(poptype, pmnum + zvnum);
        UIManager.instance.GetUI<AnnouncementUI>().SetNotifyByType(MainStageUI.Notifytype.Announcement_Event, pmnum);
        UIManager.instance.GetUI<AnnouncementUI>().SetNotifyByType(MainStageUI.Notifytype.Announcement_System, zvnum);

    }

    /// <summary>
    /// Storing 0 hides the badge, because SetNotifyByType shows a badge only for counts above zero.
    /// </summary>
    public void ClearRedPointQuery(int type)
    {
        RedPointUpdateQuery(0, type);
    }

    public void ResumGameDisappear(string gametype)
    {
        ResumGametype = gametype;
        SetBackBtnEnbale(true);
        // Leaves the seat without keeping it. The callback uses whatever goLobby value was last
        // stored.
        ClickNotKeepSeat(null);
    }
    #region 紅點

    /// <summary>
    /// The badge's child Text, when there is one, shows User.instance.sendGiftData.NeedAnswer.
    /// </summary>
    public void EnableNotifySendGift(bool bEnable)
    {
        m_NoteSendGift.SetActive(bEnable);
        if (m_NoteSendGift.GetComponentInChildren<Text>() != null)
        {
            m_NoteSendGift.GetComponentInChildren<Text>().text = User.instance.sendGiftData.NeedAnswer.ToString();
        }
    }
    /// <summary>
    /// Passing true forces the badge on. Otherwise it shows only while either account item
    /// collection is non-empty.
    /// </summary>
    public void EnableNotifyItem(bool active = false)
    {
        if (active)
        {
            m_NoteItem.SetActive(true);
        }
        else
        {
            if (User.instance.userData.SortItemDic_Account.Count > 0 ||
                User.instance.userData.ShowItemList_Account.Count > 0)
            {
                m_NoteItem.SetActive(true);
            }
            else
            {
                m_NoteItem.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only shows or hides a badge and leaves its number alone. Announcement sub-types are ignored.
    /// </summary>
    public void EnableNotifyByType(MainStageUI.Notifytype type, bool bEnable)
    {
        switch (type)
        {
            case Notifytype.Announcement:
                m_NoteAnnouncement.SetActive(bEnable);
                break;
            case Notifytype.Bank:
                m_NoteBank.SetActive(bEnable);
                break;
            case Notifytype.DailyReward:
                m_NoteDailyReward.SetActive(bEnable);
                break;
            case Notifytype.Item:
                m_NoteItem.SetActive(bEnable);
                break;
        }
    }

    /// <summary>
    /// Adds to the number already on a badge instead of reading storage. Nothing is written to the
    /// database.
    /// </summary>
    public void AddNotifyByType(MainStageUI.Notifytype type, int addnum)
    {
        int currentNum = 0;
        GameObject needReplacenum = null;
        switch (type)
        {
            case Notifytype.Announcement:
                needReplacenum = m_NoteAnnouncement;
                break;
            case Notifytype.Bank:
                needReplacenum = m_NoteBank;
                break;
            case Notifytype.DailyReward:
                needReplacenum = m_NoteDailyReward;
                break;
            case Notifytype.Item:
                needReplacenum = m_NoteItem;
                break;
            case Notifytype.Announcement_Event:
                break;
            case Notifytype.Announcement_System:
                break;
        }
        // Text that does not parse, such as "N" or "!", counts as 0.
        int.TryParse(needReplacenum.GetComponentInChildren<Text>().text, out currentNum);
        currentNum = currentNum + addnum;
        bool state = currentNum > 0 ? true : false;
        // Above 99 the badge shows "N", and a total of 0 or less hides it. For example, 98 plus 5
        // shows "N", and 5 plus 3 shows "8".
        needReplacenum.GetComponentInChildren<Text>().text = currentNum > 99 ? "N" : currentNum.ToString();
        needReplacenum.SetActive(state);
    }

    /// <summary>
    /// Draws a stored count on a badge, for example 7 shows "7", 150 shows "N" and 0 hides it with
    /// its text untouched. Announcement sub-types are stored through RedPointUpdateQuery instead of
    /// being drawn. Unknown types are logged and ignored.
    /// </summary>
    public void SetNotifyByType(MainStageUI.Notifytype type, int num)
    {
        bool state = num > 0 ? true : false;
        GameObject needReplacenum = null;
        switch (type)
        {
            case Notifytype.Announcement:
                needReplacenum = m_NoteAnnouncement;
                break;
            case Notifytype.Bank:
                needReplacenum = m_NoteBank;
                break;
            case Notifytype.DailyReward:
                needReplacenum = m_NoteDailyReward;
                break;
            case Notifytype.Item:
                needReplacenum = m_NoteItem;
                break;
            case Notifytype.Announcement_Event:
                RedPointUpdateQuery(num, (int)Notifytype.Announcement_Event);
                break;
            case Notifytype.Announcement_System:
                RedPointUpdateQuery(num, (int)Notifytype.Announcement_System);
                break;
            default:
                Debuger.Log("Wrong Type");
                return;
        }
        // Sub-types have no lobby badge, so the method ends here for them.
        if (type == Notifytype.Announcement_Event || type == Notifytype.Announcement_System)
        {
            return;
        }
        else
        {
            // The badge is made active before its Text is looked up.
            // GetComponentInChildren<Text>() without arguments only finds components on active
            // objects.
            needReplacenum.SetActive(state);
        }

        if (state)
        {
            // The daily reward badge uses the Text cached at init, not a child lookup.
            if (needReplacenum != null && needReplacenum == m_NoteDailyReward)
            {
                m_NoteDailyRewardtxt.text = num > 99 ? "N" : num.ToString();
            }
            else
            {
                needReplacenum.GetComponentInChildren<Text>().text = num > 99 ? "N" : num.ToString();
            }

        }
    }
    #endregion


    #region GameInfoUI動畫移動上下

    /// <summary>
    /// Logs if the info bar is missing. It retries the marquee lookup on each call until MarqueeUI
    /// exists.
    /// </summary>
    private void SetGameinfoCounter()
    {
        if (m_GameInfoUI == null)
        {
            Debuger.LogError("something wrong but not here, do not use m_mainstageui == null bulabula");
        }
        if (m_MarqueeUI == null)
        {
            if (UIManager.instance.IsUIExist<MarqueeUI>())
            {
                m_MarqueeUI = UIManager.instance.GetUI<MarqueeUI>().getUnitByName("MarqueeBar");
            }
        }
    }

    /// <summary>
    /// 往下移動退出大廳場景！
    /// </summary>
    public void GameInfoLeave(UIManager.VoidDelegate func, float durtime = 0.5f)
    {
        // The info bar moves to Y 520 and the marquee to local Y 460 over durtime. GameInfoEnter
        // uses 320 and 260, so both move by 200 and keep 60 apart.
        SetGameinfoCounter();
        m_GameInfoUI.transform.DoMoveY(520f, durtime, func);
        if (m_MarqueeUI != null)
            m_MarqueeUI.transform.DOLocalMoveY(460f, durtime);
    }

    /// <summary>
    /// 往上進入大廳場景動畫！
    /// </summary>
    public void GameInfoEnter(UIManager.VoidDelegate func, float durtime)
    {
        SetGameinfoCounter();
        // func is passed to the info bar's DoMoveY. The marquee tween has no callback.
        m_GameInfoUI.transform.DoMoveY(320f, durtime, func);
        if (m_MarqueeUI != null)
            m_MarqueeUI.transform.DOLocalMoveY(260f, durtime);
    }
    /// <summary>
    /// 讓Lobby中的GameInfoUI設置是否要顯示！
    /// </summary>
    public void SetGameinfoVisible(bool visible)
    {
        // The marquee follows the info bar's visibility, but only once SetGameinfoCounter has
        // found it.
        m_GameInfoUI.SetActive(visible);
        if (m_MarqueeUI != null)
            m_MarqueeUI.SetActive(visible);
    }
    #endregion

    #region 
    /// <summary>
    /// 呼吸燈閃爍！
    /// </summary>
    public void HeadFlash()
    {
        // Any running tween on the head light is killed and its alpha reset to 0. It then fades to
        // 0.4 in 0.2 seconds with 6 yoyo loops: three pulses in 1.2 seconds, ending back at 0.
        Image headflash = GetUIComponent<Image>("GameInfoUI/Head/Mask/light");
        headflash.DOKill();
        headflash.color = new Color(1, 1, 1, 0);
        headflash.DOFade(0.4f, 0.2f).SetLoops(6, LoopType.Yoyo);
    }
    #endregion

    #region 廣告相關
    //檢查廣告
    private void checkActiveAdsList()
    {
        // The controller answers through a callback, and the button is shown or hidden when it
        // replies.
        ActiveAdsController.checkActiveList((bool enable) =>
        {
            showActiveAdsBtn(enable);
        });
    }
    //顯示廣告Btn
    private void showActiveAdsBtn(bool enable)
    {
        // The button's shown X is 575 and its hidden X is 770. Y keeps whatever value it had when
        // this method was called.
        var AdsBtn = m_ActiveAdsBtn.GetComponent<Button>();
        var AdsBtnImage = m_ActiveAdsBtn.GetComponent<Image>();
        var AdsRec = m_ActiveAdsBtn.GetComponent<RectTransform>();
        
        var position_Y = AdsRec.anchoredPosition.y;
        var position_X = AdsRec.anchoredPosition.x;

        // Shows the button with the controller's sprite, then slides it to X 575 over 1 second
        // after a 0.05 second delay. It turns white when the slide starts and becomes clickable
        // when the slide ends.
        Action BtnShow = () =>
        {
            //先將廣告按鈕呈現出來
            m_ActiveAdsBtn.SetActive(true);
            //設置Image類型
            AdsBtnImage.sprite = ActiveAdsController.verticalSprite;
            AdsBtnImage.type = Image.Type.Simple;
            //改變大廳的廣告顯示位置
            var goPos = new Vector2(575, position_Y);
            //進入動畫。等待之後移動位置讓使用者看不到顯示大小。動畫完之後啟用可用性。
            AdsRec.DOKill();
            // DOKill stops any earlier slide first, so two tweens never pull the button in
            // different directions. With snapping on, DOTween rounds the position to whole units.
            AdsRec.DOAnchorPos(goPos, 1f, true).SetDelay(0.05f).OnStart(() =>
                {
                    AdsBtnImage.color = Color.white;
                }).OnComplete(()=> 
                {
                    AdsBtn.interactable = true;
                });
        };
        // Ends a hide step by either sliding the button back in or deactivating it.
        Action<bool> checkShow = (needShow) =>
        {
            if(needShow)
            {
                BtnShow();
            }
            else
            {
                 m_ActiveAdsBtn.SetActive(false);
            }
        };
        Action<bool> hideActiveAdsBtn = (needShow) =>
        {
            var deltaX = position_X - 575;
            // deltaX is 0.1 or less when the button sits at or left of 575, which counts as shown.
            // It then snaps to 770 at once and is made unclickable. For example, X 575 gives 0 and
            // snaps away, while X 770 gives 195 and skips the snap.
            if (0.1 >= deltaX)
            {
                var hidePos = new Vector2(770f, position_Y);

                AdsRec.DOKill();
                AdsRec.DOAnchorPos(hidePos, 0f, true).OnStart(()=> 
                {
                    AdsBtn.interactable = false;
                }).OnComplete(() =>
                {
                    checkShow(needShow);
                });
            }
            else
            {
                //如果當前位置不是575那麼就應該沒有隱藏
                checkShow(needShow);
            }
            
        };
        // When the button is already active, it first snaps out and then slides back in, so the
        // entry animation plays again. A disabled button goes through the hide path and is then
        // deactivated.
        if (enable)
        {
            if (m_ActiveAdsBtn.activeSelf)
            {
                hideActiveAdsBtn(true);
            }
            else
            {
                BtnShow();
            }
        }
        else
        {
         
            hideActiveAdsBtn(false);
            
        }
    }
    #endregion
    /// <summary>
    /// The waiting overlay is shown before ActiveAdsUI starts its async load.
    /// </summary>
    private void OpenActiveAdsUI(GameObject obj)
    {
        UIManager.instance.SetWaitingUIshow(true, 9000166, false, 20);
        UIManager.instance.AsyShowUI<ActiveAdsUI>();
    }
    #region 每日任務

    /// <summary>
    /// Passes on only the non-null sprites of the game grid whose names contain LobbyGameBtn_,
    /// together with the caller's callback.
    /// </summary>
    public void initDailyTasksUI(Action initCallBack)
    {
        List<Sprite> gameBtnSprites = new List<Sprite>();
        Sprite[] spriteBox = m_GameListGrid.GetComponent<LobbyGameControl>().spriteBox;
        // The grid's spriteBox can hold null entries and other sprites, and the filter drops both.
        gameBtnSprites = spriteBox.Where<Sprite>(item => item != null && item.name.Contains("LobbyGameBtn_")).ToList();
        DailyTasksController.Instance.InitDailyTasksUI(gameBtnSprites, initCallBack);
    }

    private void showDailyTasksUI(bool enable)
    {
        DailyTasksController.Instance.ShowDailyTasksUI(enable);
    }

    private void checkMissionProgress()
    {
        DailyTasksController.Instance.CheckMissionProgress(true);
    }
    #endregion

    #region  更新遊戲列表（ex: 台幣多台幣 等等）
    private void UpdateGameList()
    {
        MessageHandler.instance.send(MessageTypeID.C_LOBBY_HALLTYPELIST_REQUEST, MessageTypeID.S_LOBBY_HALLTYPELIST_RESPONSE, null, Receive_S_LOBBY_HALLTYPELIST_RESPONSE, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOGIN);
    }

    /// <summary>
    /// A null reply or a failing error code only logs, and the current list stays. On success, the
    /// game list and activity settings on User.instance are replaced and the grid is rebuilt.
    /// </summary>
    private void Receive_S_LOBBY_HALLTYPELIST_RESPONSE(object obj)
    {
        SLobbyHallListResponse response = obj as SLobbyHallListResponse;
        if (response == null || !MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            Debuger.LogError("DataInit [0] faild Receive_S_LOBBY_HALLTYPELIST_RESPONSE");
            return;
        }

        User.instance.GameList = response.getDataList();
        User.instance.GameActivitySettings = response.getGameActivitySettings();
        Debuger.Log("DataInit [0] success Receive_S_LOBBY_HALLTYPELIST_RESPONSE");
        //刷新大廳遊戲列表
        GameListUIInit();
    }
    #endregion

    #region Register Check
    public void IfNoMoney_Call_RegisterUI(MessageBoxUI.VoidDelegate del = null)
    {
        MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();

        // Trial accounts are offered registration, and everyone else is offered a deposit. In both
        // cases del runs for the second button.
        if (User.instance.userData.TrialAccount)   //試玩
        {
            string str = StringTable_AMFConfig.instance.GetString(60200193);
            string str1 = StringTable_AMFConfig.instance.GetString(1300007);
            string str2 = StringTable_AMFConfig.instance.GetString(60200192);
            messageBoxUI.ShowCustomWindow(str, MessageBoxType.BOX_Custom_2btn, str1, str2, null, (_e) =>
            {
                OpenRegisterUI(null);
            }, del, null, false, false);
        }
        else //非試玩，要求儲值
        {
            string str = StringTable_AMFConfig.instance.GetString(60200190);
            string str1 = StringTable_AMFConfig.instance.GetString(60200191);
            string str2 = StringTable_AMFConfig.instance.GetString(60200192);
            messageBoxUI.ShowCustomWindow(str, MessageBoxType.BOX_Custom_2btn, str1, str2, null, (_e) =>
            {
                OpenDepositUI(null);
            }, del, null, false, false);
        }

    }

    /// <summary>
    /// The callback, when given, runs once on each path. It runs at once when the ad is skipped,
    /// and after ActiveDepositAdsUI has loaded when the ad is shown.
    /// </summary>
    public void OpenActiveDepositAdsUI(System.Action initCallBack = null)
    {
        // Both the don't-ask setting and the first-reward player flag skip the ad.
        if (LoginConfig.IsActiveDepositAdsDontAsk)
        {
            if (initCallBack != null)
            {
                initCallBack();
            }
            return;
        }

        if(LoginConfig.IshasFirstRewardPlayer)
        {
            if (initCallBack != null)
            {
                initCallBack();
            }
            return;
        }
        //看玩家目前的有多少錢如果大於五千就不會開啟
        if (User.instance.userData.IsFreePlayer() || User.instance.userData.CurrentCoins < LeastMoneyToShowDepositAds)
        {
            // Reached by free players and by anyone with fewer than 5000 coins. For example, 4999
            // shows the ad and 5000 skips it.
            UIManager.instance.AsyShowUI<ActiveDepositAdsUI>((UIBase a) =>
            {
                if (initCallBack != null)
                {
                    initCallBack();
                }
            }, initCallBack != null);
        }
        else
        {
            if (initCallBack != null)
            {
                initCallBack();
            }
        }
    }
    #endregion
    //判斷儲值廣告的最小額度
    private const int LeastMoneyToShowDepositAds = 5000;
}
