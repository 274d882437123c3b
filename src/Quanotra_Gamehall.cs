/*
 * Builds the hall selection screen from a list of QuanotraHallOption: setInfo matches each
 * option's hall type to one of seven serialized button groups, locks halls the player's level has
 * not reached, and wires each button to DoSeat, which sends the seat request. For the activity
 * hall, setActivityTime reads the regular and extra time slots, unlocks the button while a slot is
 * running, and starts a once-a-second CountDown toward that slot's end or toward the next start.
 * When the count reaches zero, CountDown restores the base text and runs setActivityTime again.
 * OnEnable and OnDisable send the seat-update page as 1 or 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class Quanotra_Gamehall : MonoBehaviour
{
    #region GamehallButton

    /// <summary>
    /// 大廳按鈕架構
    /// </summary>
    [Serializable]
    public struct Quanotra_GamegHallBtn
    {
        /// <summary>
        /// 大廳名稱
        /// 每個按鈕可不一樣
        /// </summary>
        public string HallType;
        /// <summary>
        /// 大廳名稱
        /// 每個按鈕可不一樣
        /// </summary>
        public Text HallName;
        /// <summary>
        /// 按鈕按扭
        /// </summary>
        public ButtonEx mbtn;
        /// <summary>
        /// 指定按鈕的額外文字介紹
        /// </summary>
        public Text Info;

        /// <summary>
        /// 該按鈕是否有鎖頭
        /// </summary>
        public Image mImage;

        /// <summary>
        /// 鎖頭下方的文案
        /// </summary>
        public Text mImage_Text;

        /// <summary>
        /// 該按鈕Button事件設定
        /// </summary>
        public ButtonEx m_Farm;

        /// <summary>
        /// 等級
        /// </summary>
        public int NeddLV;
    }

    #endregion

    /// <summary>
    /// setInfo picks one of these groups by the option's hall type string, which must equal the
    /// case label of the same name, for example "HALL_500".
    /// </summary>
    [SerializeField]
    private Quanotra_GamegHallBtn HALL_GM;
    [SerializeField]
    private Quanotra_GamegHallBtn HALL_ACTIVITY;
    [SerializeField]
    private Quanotra_GamegHallBtn HALL_100;
    [SerializeField]
    private Quanotra_GamegHallBtn HALL_500;
    [SerializeField]
    private Quanotra_GamegHallBtn HALL_1000;
    [SerializeField]
    private Quanotra_GamegHallBtn HALL_2000;
    [SerializeField]
    private Quanotra_GamegHallBtn HALL_5000;

    /// <summary>
    /// mTimer shows either the activity countdown or the closed text; mTimer_Image is shown only
    /// while an activity slot is running.
    /// </summary>
    public Text mTimer;
    public Image mTimer_Image;

    List<Quanotra_GamegHallBtn> HallBtnList;

    private List<QuanotraHallOption> m_hallOptions;

    /// <summary>
    /// 一般活動時間
    /// </summary>
    private List<GameActivityTimeContainer> m_ActivityTimes;

    /// <summary>
    /// 額外活動時間
    /// </summary>
    private List<GameActivityTimeContainer> m_ExtraActivityTimes;

    /// <summary>
    /// 是否是倒數下次開啟
    /// </summary>
    bool CountDownToOpen;

    /// <summary>
    /// 倒數秒數
    /// </summary>
    double mSec;

    /// <summary>
    /// 活動大廳的基本介紹文字
    /// </summary>
    private string m_ActivityInfoText = string.Empty;

    void Awake()
    {
        // Quanotra_GamegHallBtn is a struct, so the list holds copies taken here; later writes in
        // setInfo to fields such as HallType or NeddLV change the fields, not these copies.
        HallBtnList = new List<Quanotra_GamegHallBtn>()
        {
            HALL_GM,                 //0
            HALL_ACTIVITY,           //1
            HALL_100,                //2
            HALL_500,                //3
            HALL_1000,               //4
            HALL_2000,               //5
            HALL_5000,               //6
        };

        // The GM button starts hidden; only a HALL_GM option passed to setInfo shows it.
        HALL_GM.mbtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 要求Server設定基本資訊
    /// 大廳按鈕初始設定
    /// （1：設定文字/金額/稀有度）
    /// （2：設定按鈕按下去要做什麼-DoSeat(大廳):一般進大廳/GM也進大廳）
    /// </summary>
    /// <param name="hallOptions"></param>
    public void setInfo(List<QuanotraHallOption> hallOptions)
    {
        // A countdown left from an earlier call is stopped first, so any CountDown started below
        // is the only one running.
        if (IsInvoking())
        {
            this.CancelInvoke();
        }

        // Hidden again on every call, so the GM button stays visible only when this list has a
        // HALL_GM option.
        HALL_GM.mbtn.gameObject.SetActive(false);

        int mGoldprize = 0;
        ItemData mItem;

        string mstarname = String.Empty;
        // Options are handled in list order; if a hall type appears twice, its button is set up
        // twice and the later option's values remain.
        for (int i = 0; i < hallOptions.Count; i++)
        {
            switch (hallOptions[i].getHalltype())
            {
                #region GM大廳
                case "HALL_GM":
                    {
                        HALL_GM.mbtn.gameObject.SetActive(true);
                        // Listeners are cleared before one is added, so calling setInfo again does
                        // not make one click send several seat requests.
                        HALL_GM.mbtn.onClick.RemoveAllListeners();
                        HALL_GM.HallType = hallOptions[i].getHalltype();
                        // The lambda reads HALL_GM.HallType when clicked, not when added.
                        HALL_GM.mbtn.onClick.AddListener(() =>
                        {
                            DoSeat(HALL_GM.HallType);
                            AudioManager.instance.EffectSound_Play(AudioString.SE_CommonClick1, 0.8f);
                        });
                    }
                    break;
                #endregion

                #region 活動大廳
                case "HALL_ACTIVITY":
                    {
                        // The activity button starts locked, with its pulse tween stopped and the
                        // closed text shown; setActivityTime unlocks it only if a slot is running
                        // now.
                        mTimer_Image.gameObject.SetActive(false);
                        mTimer.text = StringTable_AMFConfig.instance.GetString(6010015);
                        HALL_ACTIVITY.mbtn.interactable = false;
                        HALL_ACTIVITY.mImage.gameObject.transform.DOKill(false);
                        HALL_ACTIVITY.mImage.GetComponent<ButtonEx>().interactable = false;

                        // The biggest prize is shown with thousands separators (50000 as 50,000 in
                        // an en-US culture). The base text is also kept in m_ActivityInfoText, so
                        // CountDown can restore it before the time lines are appended again.
                        HALL_ACTIVITY.Info.text = m_ActivityInfoText = string.Format(StringTable_AMFConfig.instance.GetString(6010010),  hallOptions[i].getBiggestPrizeGoldCoin().ToString("N0"));

                        HALL_ACTIVITY.mbtn.onClick.RemoveAllListeners();
                        HALL_ACTIVITY.HallType = hallOptions[i].getHalltype();
                        HALL_ACTIVITY.mbtn.onClick.AddListener(() =>
                        {
                            DoSeat(HALL_ACTIVITY.HallType);
                            AudioManager.instance.EffectSound_Play(AudioString.SE_CommonClick1, 0.8f);
                        });

                        // When the option has no settings, the lists from an earlier call stay in
                        // m_ActivityTimes and m_ExtraActivityTimes and are used again below.
                        if (hallOptions[i].getGameActivitySettings() != null)
                        {
                            m_ActivityTimes = hallOptions[i].getGameActivitySettings().getActivityTimes();
                            m_ExtraActivityTimes = hallOptions[i].getGameActivitySettings().getExtraActivityTimes();
                        }

                        // Regular slots are handled first. The extra pass can start a count toward
                        // an opening only if the regular pass started no countdown, but a running
                        // extra slot still replaces one.
                        setActivityTime(m_ActivityTimes);
                        setActivityTime(m_ExtraActivityTimes, true);
                    }
                    break;
                #endregion

                #region 100大廳
                case "HALL_100":
                    {
                        // NeddLV is stored so that CheckIsOpen compares the player's level with
                        // this hall's entry level.
                        HALL_100.NeddLV = hallOptions[i].getEnterHallLevel();
                        CheckIsOpen(HALL_100.mbtn, HALL_100.mImage, HALL_100.mImage_Text, HALL_100.NeddLV, HALL_100.m_Farm);
                        HALL_100.mbtn.onClick.RemoveAllListeners();
                        HALL_100.HallType = hallOptions[i].getHalltype();
                        HALL_100.mbtn.onClick.AddListener(() =>
                        {
                            DoSeat(HALL_100.HallType);
                            AudioManager.instance.EffectSound_Play(AudioString.SE_CommonClick1, 0.8f);
                        });
                        mGoldprize = 100;
                        // GetItem must return an item for this id, since its name is read on the
                        // next line.
                        mItem = ItemBoxController.Instance.GetItem("QUANOTRA_VOUCHER_100");
                        mstarname = mItem.name;
                        // Every level hall fills string 6010014 with its own biggest prize.
                        HALL_100.Info.text = string.Format(StringTable_AMFConfig.instance.GetString(6010014), hallOptions[i].getBiggestPrizeGoldCoin().ToString("N0"));
                    }
                    break;
                #endregion

                #region 500大廳
                case "HALL_500":
                    {
                        HALL_500.NeddLV = hallOptions[i].getEnterHallLevel();
                        CheckIsOpen(HALL_500.mbtn, HALL_500.mImage, HALL_500.mImage_Text, HALL_500.NeddLV, HALL_500.m_Farm);
                        HALL_500.mbtn.onClick.RemoveAllListeners();
                        HALL_500.HallType = hallOptions[i].getHalltype();
                        HALL_500.mbtn.onClick.AddListener(() =>
                        {
                            DoSeat(HALL_500.HallType);
                            AudioManager.instance.EffectSound_Play(AudioString.SE_CommonClick1, 0.8f);
                        });
                        mGoldprize = 500;
                        mItem = ItemBoxController.Instance.GetItem("QUANOTRA_VOUCHER_500");
                        mstarname = mItem.name;
                        HALL_500.Info.text = string.Format(StringTable_AMFConfig.instance.GetString(6010014), hallOptions[i].getBiggestPrizeGoldCoin().ToString("N0"));
                    }
                    break;
                #endregion

                #region 1000大廳
                case "HALL_1000":
                    {
                        HALL_1000.NeddLV = hallOptions[i].getEnterHallLevel();
                        CheckIsOpen(HALL_1000.mbtn, HALL_1000.mImage, HALL_1000.mImage_Text, HALL_1000.NeddLV, HALL_1000.m_Farm);
                        HALL_1000.mbtn.onClick.RemoveAllListeners();
                        HALL_1000.HallType = hallOptions[i].getHalltype();
                        HALL_1000.mbtn.onClick.AddListener(() =>
                        {
                            DoSeat(HALL_1000.HallType);
                            AudioManager.instance.EffectSound_Play(AudioString.SE_CommonClick1, 0.8f);
                        });
                        mGoldprize = 1000;
                        mItem = ItemBoxController.Instance.GetItem("QUANOTRA_VOUCHER_1000");
                        mstarname = mItem.name;
                        HALL_1000.Info.text = string.Format(StringTable_AMFConfig.instance.GetString(6010014), hallOptions[i].getBiggestPrizeGoldCoin().ToString("N0"));
                    }
                    break;
                #endregion

                #region 2000大廳
                case "HALL_2000":
                    {
                        HALL_2000.NeddLV = hallOptions[i].getEnterHallLevel();
                        CheckIsOpen(HALL_2000.mbtn, HALL_2000.mImage, HALL_2000.mImage_Text, HALL_2000.NeddLV, HALL_2000.m_Farm);
                        HALL_2000.mbtn.onClick.RemoveAllListeners();
                        HALL_2000.HallType = hallOptions[i].getHalltype();
                        HALL_2000.mbtn.onClick.AddListener(() =>
                        {
                            DoSeat(HALL_2000.HallType);
                            AudioManager.instance.EffectSound_Play(AudioString.SE_CommonClick1, 0.8f);
                        });
                        mGoldprize = 2000;
                        mItem = ItemBoxController.Instance.GetItem("QUANOTRA_VOUCHER_2000");
                        mstarname = mItem.name;
                        HALL_2000.Info.text = string.Format(StringTable_AMFConfig.instance.GetString(6010014), hallOptions[i].getBiggestPrizeGoldCoin().ToString("N0"));
                    }
                    break;
                #endregion

                #region 5000大廳
                case "HALL_5000":
                    {
                        HALL_5000.NeddLV = hallOptions[i].getEnterHallLevel();
                        CheckIsOpen(HALL_5000.mbtn, HALL_5000.mImage, HALL_5000.mImage_Text, HALL_5000.NeddLV, HALL_5000.m_Farm);
                        HALL_5000.mbtn.onClick.RemoveAllListeners();
                        HALL_5000.HallType = hallOptions[i].getHalltype();
                        HALL_5000.mbtn.onClick.AddListener(() =>
                        {
                            DoSeat(HALL_5000.HallType);
                            AudioManager.instance.EffectSound_Play(AudioString.SE_CommonClick1, 0.8f);
                        });
                        mGoldprize = 5000;
                        mItem = ItemBoxController.Instance.GetItem("QUANOTRA_VOUCHER_5000");
                        mstarname = mItem.name;
                        HALL_5000.Info.text = string.Format(StringTable_AMFConfig.instance.GetString(6010014), hallOptions[i].getBiggestPrizeGoldCoin().ToString("N0"));
                    }
                    break;
                    #endregion
            }
        }
    }

    /// <summary>
    /// 所有大廳的進入按鈕會執行的動作
    /// 送封包DOSEAT_VERIFY　進入大廳驗證(之後會提示進入提示訊息)
    /// </summary>
    public void DoSeat(string halltype, string seatID = null)
    {
        // Hotkeys are locked for the seat request. QuanotraUI.showUI unlocks them once the play screen
        // opens.
        HotKeyManager.CloseSystemHotKey = true;

        //試玩玩家會分流已到別的非免費類型大廳 避免若有些活動功能有Get玩家相關資訊 試玩會找不到玩家相關資訊
        if (User.instance.userData.IsFreePlayer())
        {
            // Free players get a message box and no seat request is sent.
            MessageBoxUI messagebox = UIManager.instance.GetUI<MessageBoxUI>();
            messagebox.ShowSystemWindow(StringTable_AMFConfig.instance.GetString(6010016), MessageBoxType.BOX_OK, callback: null, KeepUIEvent: true, duringTime: 7);

            HotKeyManager.CloseSystemHotKey = false;//避免ESC鍵被鎖住，只允許在顯示ＭｅｓｓａｇＢｏｘ時才鎖住
            return;
        }

        // The waiting UI stays up until QuanotraUI.showUI hides it.
        UIManager.instance.SetWaitingUIshow(true, 0);
        // GameType is set before the request; it is also the hall type that OnEnable and OnDisable
        // send.
        User.instance.GameType = halltype;
        // The seat request goes through DoSeatManager with the Quanotra seat-back message id and
        // the optional seatID, and the screen it opens is QuanotraUI.
        InstanceMaker<DoSeatManager>.Instance.DoSeat<QuanotraUI, SDMFNBODoSeatResponse>(MessageTypeID.SDM_QUANOTRA_DOSEAT_BACK, -1, seatID);
    }

    /// <summary>
    /// 設定活動的時間
    /// </summary>
    private void setActivityTime(List<GameActivityTimeContainer> list, bool isExtraActivity = false)
    {
        // A null or empty list leaves the button and the text as they are.
        if (list == null || list.Count == 0)
        {
            return;
        }

        // The reset happens only when no countdown is running, so the extra-slot pass does not
        // undo a running regular slot that the first pass found.
        if (!this.IsInvoking())
        {
            mTimer_Image.gameObject.SetActive(false);
            HALL_ACTIVITY.mbtn.interactable = false;
            HALL_ACTIVITY.mImage.gameObject.transform.DOKill(false);
            HALL_ACTIVITY.mImage.GetComponent<ButtonEx>().interactable = false;
            mTimer.text = StringTable_AMFConfig.instance.GetString(6010015);
        }

        // These are overwritten by each slot and feed the time line appended at the end of the
        // loop.
        DateTime mSatrtDateTime = DateTime.Now;
        DateTime mEndDateTime = DateTime.Now;
        string startTimeString = string.Empty;
        string endTimeString = string.Empty;


        for (int i = 0; i < list.Count; i++)
        {
            bool findExtraActivity = false;

            // Seconds from now to the slot's start and to its end; a negative value means that
            // point has passed.
            double timeToStart = 0.0f;
            double timeToEnd = 0.0f;

            if (!isExtraActivity)
            {
                // Regular slots hold times as HHMM numbers, and the format {0:00:00} turns 930
                // into "09:30".
                startTimeString = string.Format("{0:00:00}", list[i].getFrom());
                long mEndTime = list[i].getTo();
                // The end used is one minute before the slot's end: 1400 is a whole hour, so 1400
                // - 41 = 1359, shown as "13:59"; 1430 gives 1429, "14:29".
                endTimeString = string.Format("{0:00:00}", (mEndTime % 100) == 0 ? (mEndTime - 41) : (mEndTime - 1));

                // Both times are placed on the server's current date and parsed, so the parsed
                // values are server clock readings.
                string mShowTime = string.Format("{0}/{1}/{2} ", User.instance.Game2ServerTime.Year, User.instance.Game2ServerTime.Month, User.instance.Game2ServerTime.Day);
                string mShowTime_to = mShowTime + startTimeString;
                string mShowTime_from = mShowTime + endTimeString;
                DateTime mDateTime = DateTime.Parse(mShowTime_to);
                DateTime mDateTime2 = DateTime.Parse(mShowTime_from);
                // Each reading is converted from the server time zone to a local DateTime for the
                // displayed line.
                long StartServer_Time = TimerManager.instance.transLongTime(mDateTime, LoginConfig.serverTimeZone);
                long EndServer_Time = TimerManager.instance.transLongTime(mDateTime2, LoginConfig.serverTimeZone);
                mSatrtDateTime = TimerManager.instance.transDateTime(StartServer_Time, LoginConfig.localTimeZone);
                mEndDateTime = TimerManager.instance.transDateTime(EndServer_Time, LoginConfig.localTimeZone);
                // Adding the minute back makes the displayed end the slot's real end, for example
                // 14:00 rather than 13:59.
                mEndDateTime = mEndDateTime.AddMinutes(1);

                // Compared with server time: with the server at 13:00 and a 1200 to 1400 slot,
                // timeToStart is -3600 and timeToEnd is 3540 (to 13:59), so the slot counts as
                // running.
                timeToStart = mDateTime.Subtract(User.instance.Game2ServerTime).TotalSeconds;
                timeToEnd = mDateTime2.Subtract(User.instance.Game2ServerTime).TotalSeconds;
            }
            //若是額外活動時間為Local時間
            else
            {
                // Extra slots are absolute times converted to local time; a slot is used only if
                // it starts on the device's current date.
                mSatrtDateTime = TimerManager.instance.transDateTime(list[i].getFrom(), LoginConfig.localTimeZone, 10000000);
                mEndDateTime = TimerManager.instance.transDateTime(list[i].getTo(), LoginConfig.localTimeZone, 10000000);

                //不是今天的就不需要繼續了
                if (!(mSatrtDateTime.Date == DateTime.Now.Date))
                    continue;

                mEndDateTime = mEndDateTime.AddMinutes(-1);
                startTimeString = string.Format("{0}:{1}", string.Format("{0:00}", mSatrtDateTime.Hour), string.Format("{0:00}", mSatrtDateTime.Minute));
                endTimeString = string.Format("{0}:{1}", string.Format("{0:00}", mEndDateTime.Hour), string.Format("{0:00}", mEndDateTime.Minute));
                mEndDateTime = mEndDateTime.AddMinutes(1);

                // Extra slots are compared with Game2LocalTime, and unlike regular slots their end
                // is the real end, not one minute earlier.
                timeToStart = mSatrtDateTime.Subtract(User.instance.Game2LocalTime).TotalSeconds;
                timeToEnd = mEndDateTime.Subtract(User.instance.Game2LocalTime).TotalSeconds;
            }

            //判斷正在活動中
            if (timeToStart < 0 && timeToEnd > 0)
            {
                // For a running slot, the count runs down to its end, the button is unlocked and
                // the lock image pulses.
                mSec = timeToEnd;
                HALL_ACTIVITY.mbtn.interactable = true;
                HALL_ACTIVITY.mImage.GetComponent<ButtonEx>().interactable = true;

                // The scale is reset before the endless 0.5-second yoyo, so the pulse always runs
                // between 1 and 1.1.
                HALL_ACTIVITY.mImage.gameObject.transform.localScale = Vector3.one;
                HALL_ACTIVITY.mImage.gameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.0f), 0.5f).SetLoops(-1, LoopType.Yoyo);

                CountDownToOpen = false;
                this.mTimer_Image.gameObject.SetActive(true);
                // The timer shows hours, minutes and seconds; 3725 seconds gives 01:02:05.
                TimeSpan t = TimeSpan.FromSeconds(mSec);
                string answer = string.Format("{0}:{1}:{2}",
                        string.Format("{0:00}", t.Hours),
                        string.Format("{0:00}", t.Minutes),
                        string.Format("{0:00}", t.Seconds));
                this.mTimer.text = string.Format(StringTable_AMFConfig.instance.GetString(6010009), answer);

                // Any earlier countdown is replaced, so the last running slot in the list wins.
                if (IsInvoking())
                {
                    CancelInvoke();
                }

                InvokeRepeating("CountDown", 1.0f, 1.0f);
            }
            //判斷最近的開啟時間
            else if (timeToStart > 0 && timeToEnd > 0 && !this.IsInvoking())
            {
                // A future slot is used only if no countdown is running, so the first such slot in
                // list order is counted toward; the button stays locked meanwhile.
                findExtraActivity = true;
                HALL_ACTIVITY.Info.text += string.Format("\n<color=#CDFF00>{0}</color>", StringTable_AMFConfig.instance.GetString(6010055));
                HALL_ACTIVITY.mbtn.interactable = false;
                HALL_ACTIVITY.mImage.gameObject.transform.DOKill(false);
                HALL_ACTIVITY.mImage.GetComponent<ButtonEx>().interactable = false;

                CountDownToOpen = true;
                mSec = timeToStart;
                InvokeRepeating("CountDown", 1.0f, 1.0f);
            }

            // The slot being counted toward gets its line in the highlight color; every other
            // slot, past or running, gets a plain smaller line.
            if (findExtraActivity)
            {
                string extraactivitytime = string.Format("<size=20>{0}-{1}</size>", mSatrtDateTime.ToString("HH:mm"), mEndDateTime.ToString("HH:mm"));
                HALL_ACTIVITY.Info.text += string.Format("\n<color=#CDFF00>{0}</color>", extraactivitytime);
            }
            else
            {
                HALL_ACTIVITY.Info.text += string.Format("\n<size=20>{0}-{1}</size>", mSatrtDateTime.ToString("HH:mm"), mEndDateTime.ToString("HH:mm"));
            }
        }




    }



    /// <summary>
    /// 處理活動倒數顯示文案
    /// </summary>
    private void CountDown()
    {
        // Returns at once if the repeat has already been cancelled.
        if (!IsInvoking("CountDown"))
        {
            return;
        }
        // Each tick takes one second off; mSec can be fractional, so it may drop below zero before
        // the stop check.
        mSec = mSec - 1.0f;
        TimeSpan t = TimeSpan.FromSeconds(mSec);
        string answer = string.Format("{0}:{1}:{2}",
                string.Format("{0:00}", t.Hours),
                string.Format("{0:00}", t.Minutes),
                string.Format("{0:00}", t.Seconds));
        // While counting toward an opening, the timer image stays hidden and the closed text is
        // shown instead of the time.
        if (!CountDownToOpen)
        {
            this.mTimer_Image.gameObject.SetActive(true);
            this.mTimer.text = string.Format(StringTable_AMFConfig.instance.GetString(6010009), answer);
        }
        else
        {
            this.mTimer_Image.gameObject.SetActive(false);
            this.mTimer.text = StringTable_AMFConfig.instance.GetString(6010015);
        }


        // At zero the count stops and the base Info text is restored, so time lines are not
        // appended twice. Both passes then run again; a regular slot counted down to 13:59 now
        // gives timeToEnd 0, so it is no longer running and the button stays locked unless another
        // slot applies.
        if (mSec <= 0)
        {
            CancelInvoke();
            HALL_ACTIVITY.Info.text = m_ActivityInfoText;
            setActivityTime(m_ActivityTimes);
            setActivityTime(m_ExtraActivityTimes, true);
        }
    }

    /// <summary>
    /// 判斷此玩家等級是否符合進入此機台需求等級
    /// 若不符合，進入大廳按扭上需做鎖住動作
    /// </summary>
    private void CheckIsOpen(ButtonEx btn, Image image, Text text, int neeedLevel, ButtonEx farm)
    {
        // The test is strictly less-than: level 9 with a need of 10 is locked, level 10 is open.
        // The lock image shows string 6010054 filled with the needed level.
        if (User.instance.userData.Level < neeedLevel)
        {
            image.gameObject.SetActive(true);
            text.text = string.Format(StringTable_AMFConfig.instance.GetString(6010054), neeedLevel);
            btn.interactable = false;//按鈕也要鎖住
        }
        else
        {
            image.gameObject.SetActive(false);
            btn.interactable = true;
        }
    }





    /// <summary>
    /// Stops any countdown so that CountDown does not tick while hidden, then sends page 0 with the
    /// current GameType and GameName.
    /// </summary>
    void OnDisable()
    {
        if (this.IsInvoking())
        {
            this.CancelInvoke();
        }
        CSlotCommonDmSetRecvSeatUpdatePageRequest request = new CSlotCommonDmSetRecvSeatUpdatePageRequest();
        request.setPage(0);
        request.setHalltype(User.instance.GameType);
        request.setGamename(User.instance.GameName);
        Debuger.LogWarning("送了:" + 0);
        MessageHandler.instance.send(MessageTypeID.C_SLOT_COMMON_DM_SET_RECV_SEAT_UPDATE_PAGE_REQUEST, request);
    }
    /// <summary>
    /// Sends page 1 with the same hall type and game name; OnDisable sends page 0.
    /// </summary>
    void OnEnable()
    {
        CSlotCommonDmSetRecvSeatUpdatePageRequest request = new CSlotCommonDmSetRecvSeatUpdatePageRequest();
        request.setPage(1);
        request.setHalltype(User.instance.GameType);
        request.setGamename(User.instance.GameName);

        Debuger.LogWarning("送了:" + 1);
        MessageHandler.instance.send(MessageTypeID.C_SLOT_COMMON_DM_SET_RECV_SEAT_UPDATE_PAGE_REQUEST, request);
    }
}
