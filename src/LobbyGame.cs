/*
 * Runs one game tile in the lobby grid. After SetLobbyGame, the tile shows its button art, status
 * badge and name, and checks whether the game's asset bundle exists. If the bundle is missing, the
 * download button starts a shared download; Update then colours a percent label from
 * AssetBundleManger's progress table, and the finish callback re-enables the tile. Separately, an
 * activity timer reads the settings handed in by setTimerDic. It counts down by invoking CountDown
 * once per second, showing time left in a running slot or waiting hidden for the next one. When
 * the count ends, it rebuilds itself from the same settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LobbyGame : MonoBehaviour
{
    private GameObject   m_goGlow           = null;
    private GameObject   m_MainTain         = null;
    private GameObject   m_Comingsoon       = null;
    private GameObject   btn_Download       = null;
    private GameObject   Download           = null;
    private Button       m_DownloadBtn      = null;
    /// <summary>
    /// Progress label colour at 0% and at 100%; Update blends between them by the download
    /// fraction.
    /// </summary>
    private Color        progressColor_Start = new Color(1.0f, 0.8f, 0.15f);
    private Color        progressColor_End   = new Color(0.32f,1f,0.15f);
    private LobbyGameControl  Grid           = null;
    private Image        m_GameTexture       = null;
    private Image        m_GameStatus        = null;
    private Text         m_GameName          = null;
    private string       m_GameType          = string.Empty;      
    private GameObject   progress            = null;
    /// <summary>
    /// Set only while this tile's own download runs, so Update leaves the label alone for other
    /// tiles' downloads.
    /// </summary>
    private bool         downloading         = false;
    private LobbyGameStatus m_Status;
    private AssetBundleSource ABname;
    private Text               progressText  = null;
    private GameObject         Timer         = null;
    private Text               Timer_Text    = null;
    /// <summary>
    /// True while waiting for a slot to start, when the timer stays hidden; false while counting
    /// down a running slot.
    /// </summary>
    private bool               CountDownToOpen = false;
    /// <summary>
    /// Seconds left in the current countdown, decremented once per CountDown call.
    /// </summary>
    private double mSec = 0;
    /// <summary>
    /// Activity settings for this game, stored by setTimerDic and re-read by Start, OnEnable and
    /// CountDown when a countdown ends.
    /// </summary>
    private Dictionary<string, GameActivitySettings> m_dic =null;
    private Sprite Btn_Open = null;

    void Awake()
    {  
        m_GameTexture = transform.Find("Game").GetComponent<Image>();
        m_GameStatus  = transform.Find("Type").GetComponent<Image>();
        btn_Download  = transform.Find("Download/btn_download").gameObject;
        Download      = transform.Find("Download").gameObject;
        progress      = transform.Find("progress").gameObject;
        progressText  = progress.GetComponent<Text>();
        m_DownloadBtn = btn_Download.GetComponent<Button>();
        Timer         = transform.Find("Timer").gameObject;
        Timer_Text    = transform.Find("Timer/Text").GetComponent<Text>();

        m_GameName    = transform.Find("Name").GetComponent<Text>();
        m_MainTain    = transform.Find("MainTain").gameObject;
        m_Comingsoon  = transform.Find("Comingsoon").gameObject;
    }

    public void SetLobbyGame(string GameType, LobbyGameStatus GameStatus, bool isOpen)
    {
        // Grid must be set before SetGameType and the sprite lookups below, which all fetch art
        // from the parent control.
        Grid      = transform.parent.gameObject.GetComponent<LobbyGameControl>();
        downloading = false;
        m_GameType = GameType;
        m_Status = GameStatus;

        Btn_Open = Grid.GetSprite(LobbyGameControl.BTN_OPEN + GameType);
        // SpriteState is a struct, so this is a copy; it is written back to the button only after
        // CheckAssetBundle.
        var highlightedSprite = m_GameTexture.gameObject.GetComponent<Button>().spriteState;
        m_GameTexture.sprite = Btn_Open;
        highlightedSprite.pressedSprite = Btn_Open;

        ABname = LobbyGameControl.GetAeestBundleType(GameType);
        // May turn the button non-interactable when the bundle is missing; SetGameType below can
        // also disable it for coming-soon or maintenance tiles.
        CheckAssetBundle(GameType, isOpen);
        m_GameTexture.gameObject.GetComponent<Button>().spriteState = highlightedSprite;
        SetGameType(GameStatus);
        m_GameName.text = BasicSetting_AMFConfig.instance.GetGameName(GameType);
    }

    private void SetGameType(LobbyGameStatus gameStatus)
    {
        m_MainTain.SetActive(false);
        m_Comingsoon.SetActive(false);
        // All badges are hidden first so a reused tile shows only the one matching the new status;
        // NONE leaves all three hidden.
        m_GameStatus.gameObject.SetActive(false);

        switch (gameStatus)
        {
            case LobbyGameStatus.NEW:
                m_GameStatus.sprite = Grid.GetSprite("LobbyGame_btn_new");
                m_GameStatus.gameObject.SetActive(true);
                break;
            case LobbyGameStatus.HOT:
                m_GameStatus.sprite = Grid.GetSprite("LobbyGame_btn_hot");
                m_GameStatus.gameObject.SetActive(true);
                break;
            case LobbyGameStatus.RECOMMEND:
                m_GameStatus.sprite = Grid.GetSprite("LobbyGame_btn_recommend");
                m_GameStatus.gameObject.SetActive(true);
                break;
            case LobbyGameStatus.ACTIVITY:
                m_GameStatus.sprite = Grid.GetSprite("LobbyGame_btn_activity");
                m_GameStatus.gameObject.SetActive(true);
                break;
            case LobbyGameStatus.COMINGSOON:
                m_Comingsoon.SetActive(true);
                m_GameTexture.gameObject.GetComponent<Button>().interactable = false;
                break;
            case LobbyGameStatus.MAINTAIN:
                m_MainTain.SetActive(true);
                m_GameTexture.gameObject.GetComponent<Button>().interactable = false;
                break;
        }

        m_GameStatus.rectTransform.sizeDelta = new Vector2(83, 82);
    }

    
    public void CheckAssetBundle(string GameType,bool isOpen)
    {
        AssetBundleSource assetBundleSource = LobbyGameControl.GetAeestBundleType(GameType);
        
        if (assetBundleSource != AssetBundleSource.NONE)
        {
            if (!InstanceMaker<AssetBundleManger>.Instance.CheackBundleExist(assetBundleSource))
            {
                // Without the bundle the game cannot be entered; the download button shows only
                // for open games (icon 2 in the control), leaving other tiles plainly disabled.
                m_GameTexture.gameObject.GetComponent<Button>().interactable = false;
                if (isOpen)
                {
                    Download.SetActive(true);
                }
            }
            Button btn_D = btn_Download.GetComponent<Button>();
            // Clearing first keeps repeated calls from stacking several DownloadAB handlers on one
            // click.
            btn_D.onClick.RemoveAllListeners();
            btn_D.onClick.AddListener(DownloadAB);
        }
    }
    
    public void DownloadAB()
    {
        // Only one bundle download may run at a time across all tiles; CheckDownLoading also shows
        // a notice when one is busy.
        if (LobbyGameControl.CheckDownLoading()) return;

        m_DownloadBtn.interactable = false;
        Download.SetActive(false);
        progress.SetActive(true);
        downloading = true;
        
        // onFinishDownload runs when the manager reports completion; until then, Update reads the
        // shared percent table.
        InstanceMaker<AssetBundleManger>.Instance.DownloadAssetBundle(LobbyGameControl.GetAeestBundleType(m_GameType), onFinishDownload, false);
    }

    VoidDelegate onFinishedDownload_Callback;
    /// <summary>
    /// The same as DownloadAB without the busy check; the optional callback is kept and fired after
    /// the download finishes.
    /// </summary>
    public void DownloadAB_Callback(GameObject go, VoidDelegate callbackFunc = null)
    {
        m_DownloadBtn.interactable = false;
        Download.SetActive(false);
        progress.SetActive(true);
        downloading = true;

        if (callbackFunc != null) {
            onFinishedDownload_Callback = callbackFunc;
        }
        InstanceMaker<AssetBundleManger>.Instance.DownloadAssetBundle(LobbyGameControl.GetAeestBundleType(m_GameType), onFinishDownload_NoAB, false);
    }

    private void onFinishDownload_NoAB(object obj)
    {
        downloading = false;
        progress.SetActive(false);
        m_GameTexture.sprite = Btn_Open;
        m_GameTexture.gameObject.GetComponent<Button>().interactable = true;
        // Re-applies the status so coming-soon or maintenance tiles turn non-interactable again
        // after the line above enabled the button.
        SetGameType(m_Status);

        if (onFinishedDownload_Callback != null)
            onFinishedDownload_Callback(null);
    }

    private void onFinishDownload(object obj)
    { 
        // Skips the work when the progress object is gone, such as after the tile has been
        // destroyed mid-download.
        if (progress == null) return;

        downloading = false;
        progress.SetActive(false);
        m_GameTexture.sprite = Btn_Open;
        m_GameTexture.gameObject.GetComponent<Button>().interactable = true;
        SetGameType(m_Status);
    }

    void Update()
    {
        if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE)
        {
            // The percent table is keyed by the bundle's string name; no entry means no download
            // has reported progress yet.
            if (!AssetBundleManger.AssetBundlePercent.ContainsKey(CommonFunc.GetStringValue(ABname)))
                return;

            if (downloading && AssetBundleManger.AssetBundlePercent[CommonFunc.GetStringValue(ABname)] < 1)
            {
                // e.g. a fraction of 0.374 shows as 37%, with the colour about a third of the way
                // toward green; at 1 the label is no longer updated.
                progressText.text = (AssetBundleManger.AssetBundlePercent[CommonFunc.GetStringValue(ABname)] * 100).ToString("f0") + "%";
                progressText.color = Color.Lerp(progressColor_Start, progressColor_End, AssetBundleManger.AssetBundlePercent[CommonFunc.GetStringValue(ABname)]);
            }
        }
    }
    
	void OnEnter(GameObject go)
    {
        m_goGlow.SetActive(true);
    }

    void OnExist(GameObject go)
    {
        m_goGlow.SetActive(false);
    }
 
	void Start () {
        
        // When the tile is instantiated from an active prefab, OnEnable runs before setTimerDic is
        // called, so Start is what first sees the settings.
        SetTimer(m_dic);
    }

    void OnEnable()
    {
        SetTimer(m_dic);
    }

    private void OnDisable()
    {
        // Stops the per-second countdown while hidden; OnEnable rebuilds it from the current time.
        if (IsInvoking())
        {
            CancelInvoke();
        }
    }

    public void setTimerDic(Dictionary<string, GameActivitySettings> dic)
    {
        m_dic = dic;
    }

    public void SetTimer(Dictionary<string, GameActivitySettings> dic)
    {
        // Any running countdown is dropped so slots are re-evaluated from scratch.
        if (IsInvoking())
        {
            CancelInvoke();
        }

        if (dic == null || dic.Count == 0)
        {
            Timer.SetActive(false);
            return;
        }

        foreach (KeyValuePair<string, GameActivitySettings> activity in dic)
        {
            // Normal and extra slots of each activity are scanned in turn; a running slot found
            // later replaces an earlier countdown.
            setActivityTime(activity.Value.getActivityTimes(), false);
            setActivityTime(activity.Value.getExtraActivityTimes(), true);
        }
    }

    private void setActivityTime(List<GameActivityTimeContainer> list, bool isExtraActivity=false)
    {
        if (list==null || list.Count==0)
        {
            return;
        }

        // Hidden unless an earlier list already started a countdown, which may have shown it.
        if (!IsInvoking())
        {
            Timer.SetActive(false);
        }

        DateTime fromTime = DateTime.Now;
        DateTime toTime = DateTime.Now;
        string fromTimeString = string.Empty;
        string toTimeString = string.Empty;

        for (int i = 0; i < list.Count; i++)
        {
            double from = 0;
            double to = 0;
            //不分區
            if (!isExtraActivity)
            {
                //server時間
                fromTimeString = string.Format("{0:00:00}", list[i].getFrom());
                long toTemp = list[i].getTo();
                toTimeString = string.Format("{0:00:00}", toTemp % 100 == 0 ? toTemp - 41 : toTemp - 1);
                // The HHMM values are placed on the server's current date, converted from server
                // to local time zone, and the end gets its minute back.
                string dateString = string.Format("{0}/{1}/{2} ", User.instance.Game2ServerTime.Year, User.instance.Game2ServerTime.Month, User.instance.Game2ServerTime.Day);
                string fromTimeStringFormat = dateString + fromTimeString;
                string toTimeStringFormat = dateString + toTimeString;
                DateTime fromTimeBeforeConvert = DateTime.Parse(fromTimeStringFormat);
                DateTime toTimeBeforeConvert = DateTime.Parse(toTimeStringFormat);
                long fromTimeLong = TimerManager.instance.transLongTime(fromTimeBeforeConvert, LoginConfig.serverTimeZone, 10000);
                long toTimeLong = TimerManager.instance.transLongTime(toTimeBeforeConvert, LoginConfig.serverTimeZone, 10000);
                fromTime = TimerManager.instance.transDateTime(fromTimeLong, LoginConfig.localTimeZone, 10000);
                toTime = TimerManager.instance.transDateTime(toTimeLong, LoginConfig.localTimeZone, 10000);
                toTime = toTime.AddMinutes(1);
                //倒數時間
                from = fromTimeBeforeConvert.Subtract(User.instance.Game2ServerTime).TotalSeconds;
                to = toTimeBeforeConvert.Subtract(User.instance.Game2ServerTime).TotalSeconds;
            }
            //分區
            else
            {
                // Extra slots carry full timestamps converted straight to local time; slots not
                // starting on today's local date are skipped.
                fromTime = TimerManager.instance.transDateTime(list[i].getFrom(), LoginConfig.localTimeZone, 10000000);
                toTime = TimerManager.instance.transDateTime(list[i].getTo(), LoginConfig.localTimeZone, 10000000);

                if(fromTime.Date!= User.instance.Game2LocalTime.Date)
                {
                    continue;
                }

                // The minute is taken off only to build the display strings, then added back so
                // the countdown uses the real end.
                toTime     = toTime.AddMinutes(-1);
                fromTimeString   = string.Format("{0}:{1}",string.Format("{0:00}",fromTime.Hour),string.Format("{0:00}",fromTime.Minute));
                toTimeString     = string.Format("{0}:{1}",string.Format("{0:00}",toTime.Hour),string.Format("{0:00}",toTime.Minute));
                toTime     = toTime.AddMinutes(1);
            }

            // Seconds from now to the slot start and end; e.g. a slot from 14:00 to 15:00 at 14:30
            // gives from = -1800 and to = 1800.
            from = fromTime.Subtract(User.instance.Game2LocalTime).TotalSeconds;
            to   = toTime.Subtract(User.instance.Game2LocalTime).TotalSeconds;

            //活動中
            if (from < 0 && to > 0)
            {
                mSec = to;
                Timer.SetActive(true);
                CountDownToOpen = false;
                TimeSpan ts = TimeSpan.FromSeconds(mSec);
                string time = string.Format("{0}:{1}:{2}", string.Format("{0:00}", ts.Hours), string.Format("{0:00}", ts.Minutes), string.Format("{0:00}", ts.Seconds));
                Timer_Text.text = string.Format(StringTable_AMFConfig.instance.GetString(6010009), time);

                if (IsInvoking())
                {
                    CancelInvoke();
                }
                InvokeRepeating("CountDown", 1, 1);
            }
            //倒數
            else if (from > 0 && to > 0 && !IsInvoking())
            {
                CountDownToOpen = true;
                mSec = from;
                InvokeRepeating("CountDown", 1, 1);
            }
        }
    }

    private void CountDown()
    {
        mSec--;
        // Hours exclude whole days, so spans of 24 hours or more display without the day part.
        TimeSpan ts = TimeSpan.FromSeconds(mSec);
        string time = string.Format("{0}:{1}:{2}", string.Format("{0:00}", ts.Hours), string.Format("{0:00}", ts.Minutes), string.Format("{0:00}", ts.Seconds));

        if (!CountDownToOpen)
        {
            Timer_Text.text = string.Format(StringTable_AMFConfig.instance.GetString(6010009), time);
        }
        else
        {
            Timer.SetActive(false);
        }


        // At zero, the settings are re-read: a slot that just opened now shows its end countdown,
        // and one that just ended moves to the next slot or hides.
        if (mSec <= 0)
        {
            CancelInvoke();
            SetTimer(m_dic);
        }
    }
}
