/*
 * Tracks notification state on a lazily created singleton: a send-gift expiry timer polled from
 * Update, send-gift red-dot flags pushed into the main stage and send-gift UIs, a daily-reward
 * check scheduled through TimerManager, and push-notification options forwarded to
 * Assets.Script.PushNotifyService. SendGiftTimerSet stores an expiry in m_dtSendGift, stores a
 * callback and arms a flag. Each Update then compares the expiry with
 * User.instance.Game2ServerTime. Once it has passed, the code refreshes the main stage, runs the
 * callback and disarms. Per-group notify settings are read from the service as JSON mapping group
 * ID to a muted flag, and are mirrored into PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class NotifyCenter
{
    /// <summary>
    /// Backing field of instance; created on the first read of instance and only assigned there.
    /// </summary>
    private static NotifyCenter mInstance = null;
    /// <summary>
    /// Player ID stored by ServerPushNotifyInit and reused by ServerPushNotifySet; stays empty
    /// until Init has run.
    /// </summary>
    public string strID = string.Empty;

    private bool m_bSGTimeoutNotify = false;
    private bool m_bSGMessageNotify = false;

    /// <summary>
    /// Treated as milliseconds by AddMilliseconds in CheckSendGiftTimeout and added directly to
    /// createTime before conversion.
    /// </summary>
    private const long m_lTimeoutSec = 259200000;       //delay SGCheck 43200000 / 三天 259200000
    /// <summary>
    /// Arms CheckSendGiftTimeout; set by SendGiftTimerSet and cleared when the timer fires.
    /// </summary>
    private bool m_bSGNeedCheck = false;
    /// <summary>
    /// Static, so the armed expiry and its callback are shared, and every non-empty
    /// SendGiftTimerSet call replaces both.
    /// </summary>
    private static DateTime m_dtSendGift = new DateTime();
    private static EventTriggerListener.VoidDelegate m_cbSendGift = null;

    public NotifyCenter()
    {

    }

    #region Public property
    public static NotifyCenter instance
    {
        get
        {
            if ( mInstance == null )
                mInstance = new NotifyCenter();
            return mInstance;
        }
    }
    #endregion

    /// <summary>
    /// Only polls the send-gift timer, so the timeout can fire no sooner than the next call here.
    /// </summary>
    public void Update(float deltaTime)
    {
        CheckSendGiftTimeout();
    }

    #region SendGiftRequestTimeout
    /// <summary>
    /// Set true when the timer fires while the send-gift window is not visible; set false when the
    /// notice was shown in a message box instead.
    /// </summary>
    public bool SendGiftTimeout
    {
        get { return m_bSGTimeoutNotify; }
        set { m_bSGTimeoutNotify = value; }
    }

    /// <summary>
    /// Setting this also pushes the flag to MainStageUI and, only while SendGiftUI's GameObject is
    /// active, to its red dot; SendGiftData.NotifyList sets it from its need-answer count.
    /// </summary>
    public bool SendGiftMessage
    {
        get { return m_bSGMessageNotify; }
        set 
        { 
            m_bSGMessageNotify = value;

            if ( UIManager.instance.IsUIExist<MainStageUI>() )
            {
                MainStageUI mainStageUI = UIManager.instance.GetUI<MainStageUI>();
                if ( mainStageUI != null )
                    mainStageUI.EnableNotifySendGift(m_bSGMessageNotify);
            }

            if ( UIManager.instance.IsUIExist<SendGiftUI>() &&
                UIManager.instance.GetUIGameObjece(typeof(SendGiftUI)).activeSelf )
            {
                SendGiftUI sendGiftUI = UIManager.instance.GetUI<SendGiftUI>();
                sendGiftUI.EnableRedDotSG(m_bSGMessageNotify);
            }
        }
    }

    /// <summary>
    /// Drops expired notifies from ndList in place, then arms a one-shot check at the earliest
    /// remaining expiry still ahead of server time. An empty result leaves any earlier timer armed.
    /// </summary>
    public void SendGiftTimerSet( List<NotifyData> ndList, EventTriggerListener.VoidDelegate cbTimeout )
    {
        // process timeout 
        for (int i = ndList.Count - 1; i >= 0; i--)
        {
            // Walks backwards so RemoveAt does not shift entries that have not been visited yet.
            NotifyData notify = ndList[i];

            DateTime timePassGiveGift = TimerManager.instance.transDateTime(notify.createTime + m_lTimeoutSec, LoginConfig.serverTimeZone);

            // Only these five stages are removed once server time is past createTime plus the
            // offset; entries of other stages stay in the list even when expired.
            if (notify.stage == 11 ||        // 你赠送他
                notify.stage == 10 ||       //你赠予他以二倍彩金自動結果顯示 
                notify.stage == 8 ||         // 你让他帮你送
                notify.stage == 6 ||         // 你同意他的赠送
                notify.stage == 3 )         // 你決絶他的赠送
            {
                if (DateTime.Compare(User.instance.Game2ServerTime, timePassGiveGift) > 0)
                    ndList.RemoveAt(i);

            }
        }



        if ( ndList == null || ndList.Count == 0 )
            return;

        // Seeds with the first entry and keeps the earliest expiry still ahead of server time, so
        // the check fires as soon as the next remaining notify is past three days.
        DateTime dateStartTime = TimerManager.instance.transDateTime( ndList[0].createTime + m_lTimeoutSec, LoginConfig.serverTimeZone ) ;

        // Example with server time T and remaining expiries T-1h, T+5h, T+2h in that order: the
        // seed T-1h is not ahead, so T+5h replaces it, then T+2h is earlier and replaces that,
        // arming T+2h. If no expiry is ahead, the seed stays in the past and the check fires on
        // the next Update.
        foreach(NotifyData nd in ndList)
        {
            DateTime dtTimeout = TimerManager.instance.transDateTime( nd.createTime + m_lTimeoutSec, LoginConfig.serverTimeZone );

            if (DateTime.Compare(dtTimeout, User.instance.Game2ServerTime) > 0 &&
                (DateTime.Compare(dateStartTime, User.instance.Game2ServerTime) <= 0 || DateTime.Compare(dtTimeout, dateStartTime) < 0))
                dateStartTime = dtTimeout;
        }

        m_dtSendGift = dateStartTime;
        

        // Callback and arm flag are only set when the list is non-empty.
        m_cbSendGift = cbTimeout;
        m_bSGNeedCheck = true;
    }

    private void CheckSendGiftTimeout()
    {
        // Fires once per arming, and only when the stored expiry is strictly before server time.
        if (m_bSGNeedCheck && DateTime.Compare(m_dtSendGift, User.instance.Game2ServerTime) < 0)
        {
           
            GameObject obj = null;
            if (UIManager.instance.IsUIExist<SendGiftUI>())
            {
                obj = UIManager.instance.GetUIGameObjece(typeof(SendGiftUI));
            }

            // The main stage's send-gift notify data is refreshed before the callback runs.
            MainStage stage = StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage;
            stage.UpdateSendGiftNotifyData();

            m_dtSendGift = User.instance.Game2ServerTime.AddMilliseconds(m_lTimeoutSec);

            // The callback always receives null as its argument.
            if (m_cbSendGift != null)
                m_cbSendGift(null);

            // Disarmed before the UI branch, so another fire needs another SendGiftTimerSet call.
            m_bSGNeedCheck = false;
            // With the send-gift window active, the string-table notice is shown at once and the
            // pending flag cleared; otherwise the flag is left set.
            if (UIManager.instance.IsUIExist<SendGiftUI>() && UIManager.instance.GetUIGameObjece(typeof(SendGiftUI)).activeSelf)
            {
                string strBody = StringTable_AMFConfig.instance.GetString(51009);
                MessageBoxUI messageboxUI =  UIManager.instance.GetUI<MessageBoxUI>();
                messageboxUI.ShowLobbyWindow(strBody, MessageBoxType.BOX_OK, null, null);
                SendGiftTimeout = false;
            }
            else
            {
                SendGiftTimeout = true;
            }
        }
    }


    #endregion

    #region DailyReward

    /// <summary>
    /// Schedules one TimerManager event at the next 09:00 server time plus a random 60 to 180
    /// seconds, and does not reschedule itself. Example: at 08:30 the target is 09:00 the same day,
    /// 1800 s plus jitter; at 09:00 or later it is 09:00 the next day, so exactly 09:00 gives 86400
    /// s plus jitter.
    /// </summary>
    public void CheckDailyReward()
    {
        DateTime nextTime = new DateTime();
        if (User.instance.Game2ServerTime.Hour < 9)
        {
             nextTime = User.instance.Game2ServerTime.Date.AddHours(9);
        }
        else if(User.instance.Game2ServerTime.Hour >= 9)
        {
             nextTime = (User.instance.Game2ServerTime.Date.AddDays(1)).AddHours(9);
        }
        
        TimeSpan duration = nextTime - User.instance.Game2ServerTime;
        float seconds = (float)duration.TotalSeconds+UnityEngine.Random.Range(60f,180f);
        TimerManager.instance.addEvent(seconds, CheckRewardCallBack);
    }

    /// <summary>
    /// Sends the daily-reward request; the response handler refreshes the view, then updates
    /// MainStageUI's red point from purchaseReward with 0 as the second argument.
    /// </summary>
    private void CheckRewardCallBack(object obj)
    {
        UI.DailyReward.DailyRewardUIController.instance.SendRequest((a) =>
        { UI.DailyReward.DailyRewardUIController.instance.UpdateView();
    	UIManager.instance.GetUI<MainStageUI>().RedPointUpdateQuery(UI.DailyReward.DailyRewardUIController.instance.process.rewardInfo.purchaseReward,0);
        });
    }
    #endregion

    #region PushNotify

    // For GroupNotify - Player input Json
    private const string GROUP_NOTIFY_INIT_KEY = "GROUP_NOTIFY_INIT_KEY";

    /// <summary>
    /// Start Server push notyfy
    /// </summary>
    public static void ServerPushNotifyStartService()
    {
        Debuger.Log("PushNotifyService.ServerPushNotifyStartService()");
        Assets.Script.PushNotifyService.startService();
    }

    /// <summary>
    /// Send Player ID and PrivateChatEnabled and PrivateChatEnabled to Android Plugin
    /// </summary>
    public static void ServerPushNotifyInit(string str_guid)
    {
        string strURL = UtilityConfig.PushNotifyServiceURL();

        Debuger.Log("PushNotifyService.ServerPushNotifyInit(), PlayerID:" + str_guid + ", URL:" + strURL + ", BlockNotify:true, ChatGroupNotify:" + ChatWindow.ChatSound);
        // Stores the ID for later ServerPushNotifySet calls, then sends options with blocking
        // forced true and the group flag as the inverse of ChatWindow.ChatSound.
        instance.strID = str_guid;
        Debuger.Log("NotifyCenter.instance.strID : " + NotifyCenter.instance.strID);
        Assets.Script.PushNotifyService.setPushOption(str_guid, strURL, true, !ChatWindow.ChatSound, GetPushSound());
    }

    public static void SetAlertAudio()
    {
        Assets.Script.PushNotifyService.setAlertAudio(GetPushSound());
    }

    private static string GetPushSound()
    {
        string sNotifySound = string.Empty;

        // Reads NotifySound from PlayerPrefs, defaulting to 0; any value outside 0 to 9 yields
        // string.Empty.
        switch(PlayerPrefs.GetInt("NotifySound",0))
        {
            case 0:
                sNotifySound = "play_event_newmsg";
                break;
            case 1:
                sNotifySound = "player_pn_01";
                break;
            case 2:
                sNotifySound = "player_pn_02";
                break;
            case 3:
                sNotifySound = "player_pn_03";
                break;
            case 4:
                sNotifySound = "player_pn_04";
                break;
            case 5:
                sNotifySound = "player_pn_05";
                break;
            case 6:
                sNotifySound = "player_pn_06";
                break;
            case 7:
                sNotifySound = "play_event_laugh";
                break;
            case 8:
                sNotifySound = "play_event_gotscorenow";
                break;
            case 9:
                sNotifySound = "play_event_showline";
                break;
            default:
                break;
        }

        return sNotifySound;
    }

    /// <summary>
    /// Setting Server Notify, BlockNotify enable/disable
    /// In case of BlockNotify disable. PrivateChatEnable/Disable and GroupChatNotify is always emable
    /// ATT: If all notify is disable, BlockNotify

    /// </summary>
    /// <param name="bBlockNotify">Block Notify</param>
    public static void ServerPushNotifySet(bool bBlockNotify)
    {
        string strURL = UtilityConfig.PushNotifyServiceURL();

        Debuger.Log("PushNotifyService.ServerPushNotifySet(), PlayerID:" + instance.strID + ", URL:" + strURL + ", BlockNotify:" + bBlockNotify + ", ChatGroupNotify:" + ChatWindow.ChatSound);
        // Uses the stored strID, so calling this before ServerPushNotifyInit sends an empty player
        // ID.
        Assets.Script.PushNotifyService.setPushOption(instance.strID, strURL, bBlockNotify, !ChatWindow.ChatSound, GetPushSound());   
    }

    //
    // For Local Setting GroupNotify
    //
    public static bool GetGorupNotify(string sGroupID)
    {
        // Every read of the group map in this class is preceded by saving the init key as true.
        Assets.Script.PushNotifyService.saveGroupAudio(GROUP_NOTIFY_INIT_KEY, true);

        string sJson = Assets.Script.PushNotifyService.getGroupData(false);
        Dictionary<string, bool> jobjJsonData = JsonConvert.DeserializeObject<Dictionary<string, bool>>(sJson);
        // The stored flag is true for a muted group, because SetGroupNotify stores !bNotifyOn, so
        // a known group returns its inverse.
        if (jobjJsonData.ContainsKey(sGroupID))
        {
            return !jobjJsonData[sGroupID];
        }

        // An unknown group is saved as not muted, the resulting JSON is mirrored to PlayerPrefs,
        // and the method reports notifications on.
        Assets.Script.PushNotifyService.saveGroupAudio(sGroupID, false);
        sJson = Assets.Script.PushNotifyService.getGroupData(false);
        Debuger.Log("GetGorupNotify : " + sJson);

        PlayerPrefs.SetString(UtilityConfig.getGroupNotifySetKey(), sJson);

        return true;
    }

    public static void SetGroupNotify(string sGroupID, bool bNotifyOn)
    {
        // Stores the muted flag, the inverse of bNotifyOn; PlayerPrefs is not written here.
        Assets.Script.PushNotifyService.saveGroupAudio(sGroupID, !bNotifyOn);
    }

    /// <summary>
    /// Update Private Local Group Notify Setting.
    /// It is same time of entering the chatroom
    /// It will update the local setting with servder information.
    /// Because of the chat room continue to work in the background.
    /// </summary>
    public static void UpdateGroupNotifyList()
    {
        // Update server is sound on/off
        Assets.Script.PushNotifyService.saveGroupAudio(GROUP_NOTIFY_INIT_KEY, true);

        // First pass adds each joined group missing from the service map as not muted.
        for (int i = 0; i < User.instance.chatRoomData.m_PlayerGroupList.Count; i++ )
        {
            ChannelInfo sChannelInfo = User.instance.chatRoomData.m_PlayerGroupList[i];
            if (!IsGroupIDInJson(sChannelInfo.channelID.ToString()))
            {
                Assets.Script.PushNotifyService.saveGroupAudio(sChannelInfo.channelID.ToString(), false);            
            }
        }

        // Keys to drop are collected first, because removing from a Dictionary while enumerating
        // it throws InvalidOperationException.
        List<string> arrayGroup = new List<string>();

        //Delete All wrong List
        string sOriginal = Assets.Script.PushNotifyService.getGroupData(false);
        Dictionary<string, bool> jobjJsonData = JsonConvert.DeserializeObject<Dictionary<string, bool>>(sOriginal);

        Debug.Log("UpdateGroupNotifyList Original:" + sOriginal);

        foreach (System.Collections.Generic.KeyValuePair<string, bool> item in jobjJsonData)
        {
            // Keeps the init key and any group still in m_PlayerGroupList; every other key is
            // dropped.
            if ( !IsGroupIDInPlayerList(item.Key) && 
                  item.Key != GROUP_NOTIFY_INIT_KEY)
            {
                arrayGroup.Add(item.Key);
            }
        }

        for (int i = 0; i < arrayGroup.Count; i++)
        {
            jobjJsonData.Remove(arrayGroup[i]);
        }

        // The pruned JSON is written only to PlayerPrefs.
        sOriginal = JsonConvert.SerializeObject(jobjJsonData);
        Debug.Log("UpdateGroupNotifyList after update:" + sOriginal);

        //Update local data (PlayerPrefs)
        PlayerPrefs.SetString(UtilityConfig.getGroupNotifySetKey(), sOriginal);
    }

    /// <summary>
    /// Reads the service's group map and reports whether sGroupID is one of its keys.
    /// </summary>
    private static bool IsGroupIDInJson(string sGroupID)
    {
        Assets.Script.PushNotifyService.saveGroupAudio(GROUP_NOTIFY_INIT_KEY, true);

        string sJson = Assets.Script.PushNotifyService.getGroupData(false);
        Dictionary<string, bool> jobjJsonData = JsonConvert.DeserializeObject<Dictionary<string, bool>>(sJson);

        Debug.Log("IsGroupIDInJson:" + sJson);

        for (int i = 0; i < jobjJsonData.Count; i++)
        {
            if (jobjJsonData.ContainsKey(sGroupID))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Linear search comparing sGroup with each channelID's string form; returns false for an empty
    /// group list.
    /// </summary>
    private static bool IsGroupIDInPlayerList(string sGroup)
    {
        for ( int i = 0; i < User.instance.chatRoomData.m_PlayerGroupList.Count; i++ )
        {
            ChannelInfo sChannelInfo = User.instance.chatRoomData.m_PlayerGroupList[i];
            if ( sGroup == sChannelInfo.channelID.ToString() )
            {
                return true;
            }
        }

        return false;
    }
    #endregion
}
