/*
 * Lazily created singleton that answers cross-game questions: whether a bet round is running in
 * the MGDH, Sango or other game UI, which game UI is showing, whether the player is inside a game,
 * and how many seats the user's VIP level may keep. It also listens for spin roll-item broadcasts
 * and queues an item animation for each granted item. It stops game effect sounds, shows the
 * seat-reset box that returns the player to login, and runs a deferred send-gift notify refresh on
 * the main stage when NeedDelayUpdateSGNotify was set.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager
{
    private GameManager() { }
    /// <summary>
    /// Created on the first read of instance and reused after that; the private constructor stops
    /// other code from making a second one.
    /// </summary>
    private static GameManager mInstance = null;
    public static GameManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Set elsewhere to defer the send-gift notify refresh; CheckSGNotifyNeedUpdate reads it and
    /// clears it.
    /// </summary>
    public bool NeedDelayUpdateSGNotify = false;

    public void init()
    {
    }

    public void Update(float dt)
    {
    }

    /// <summary>
    /// Returns true while a bet round is running. When the MGDH UI is active, only its controller
    /// is consulted. Otherwise an active Sango view counts as playing unless its slot is waiting
    /// for a button press, and after that MainStageUI.GameInterface.isPlaying decides. Each Debuger
    /// call logs which branch gave the answer.
    /// </summary>
    public bool IsPlayingInBetState()
    {
        if (UIManager.instance.IsUIExistAndActive<MGDH_UI>())
        {
            MGDH_BetMenu mGDH_BetMenu = UIManager.instance.GetUI<MGDH_UI>().MGDH_BET_MENU;
            if (mGDH_BetMenu != null)
            {
                MGDH_Controller controller = mGDH_BetMenu.GetController();

                if (controller != null && controller.IsPlaying())
                {
                    Debuger.Log("滿貫下注正在玩");
                    return true;                    
                }
            }
        }
        else
        {
            // The three Sango views share one state on SangoController.Instance.Sangoui, so
            // whichever of them is active leads to the same check.
            if (UIManager.instance.IsUIExistAndActive<SangoBallUI>() ||
                UIManager.instance.IsUIExistAndActive<SangoFlagUI>() ||
                UIManager.instance.IsUIExistAndActive<SangoUI>())
            {
                if (SangoController.Instance.Sangoui.NowSlotstate != SangoUI.SlotState._WaitingButtonPress)
                {
                    Debuger.Log("三國下注正在玩");
                    return true;
                }
            }
            if (MainStageUI.GameInterface != null && MainStageUI.GameInterface.isPlaying())
            {
                Debuger.Log("有遊戲正在進行");
                return true;
            }
        }
        Debuger.Log("沒有遊戲下注正在玩");
        return false;
    }

    /// <summary>
    /// Stricter check used before a bet. The Sango slot also counts as idle while showing lines one
    /// by one. Whichever branch ran, an MGDH bet menu outside InDMGIdle still gives true. Unlike
    /// IsPlayingInBetState, it never asks MainStageUI.GameInterface.
    /// </summary>
    public bool IsPlayingInBetBeforeState()
    {
        if (UIManager.instance.IsUIExistAndActive<MGDH_UI>())
        {
            MGDH_Controller controller = UIManager.instance.GetUI<MGDH_UI>().MGDH_BET_MENU.GetController();

            if (controller != null && controller.IsPlaying())
            {
                return true;
            }
        }
        else if (UIManager.instance.IsUIExistAndActive<SangoBallUI>() ||
            UIManager.instance.IsUIExistAndActive<SangoFlagUI>() ||
            UIManager.instance.IsUIExistAndActive<SangoUI>())
        {
            if (SangoController.Instance.Sangoui.NowSlotstate != SangoUI.SlotState._WaitingButtonPress &&
                SangoController.Instance.Sangoui.NowSlotstate != SangoUI.SlotState._ShowLinesOneByOne_waitani)
            {
                return true;
            }
        }
        // Reached whenever neither branch above returned, so the MGDH DMG state is checked even
        // when a Sango view or no game UI is active.
        MGDH_BetMenu localMgdh = UIManager.instance.GetUI<MGDH_UI>().MGDH_BET_MENU;
        if (localMgdh != null &&
            localMgdh.DMGState != MGDH_BetMenu.E_DMGGamestate.InDMGIdle)//離開監獄不用Idle狀態
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 取得正在玩的遊戲UI
    /// </summary>
    public bool TryGetPlayingGameUI(out UIBase uibase)
    {
        // Checks MGDH first, then the three Sango views, then BacrUI. For any active Sango view it
        // returns the SangoUI instance, not necessarily the view that is active. Returns false and
        // leaves uibase null when none of them is active.
        uibase = null;
        if (UIManager.instance.IsUIExistAndActive<MGDH_UI>())
        {
            uibase = UIManager.instance.GetUI<MGDH_UI>();
        }
        else if (UIManager.instance.IsUIExistAndActive<SangoBallUI>() ||
          UIManager.instance.IsUIExistAndActive<SangoFlagUI>() ||
          UIManager.instance.IsUIExistAndActive<SangoUI>())
        {
            uibase = UIManager.instance.GetUI<SangoUI>();
        }
        else if (UIManager.instance.IsUIExistAndActive<BacrUI>())
        {
            uibase = UIManager.instance.GetUI<BacrUI>();
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Counts as in a game only when the module ID differs from the lobby's and the stage is not
    /// login; for example, a logged-in player sitting in the lobby gives false.
    /// </summary>
    public bool IsInGame()
    {
        if (User.instance.ModuleID == User.instance.LobbyModuleID)
            return false;

        if (StageManager.instance.getNowStageType() == StageType.STAGE_LOGIN)
            return false;
            
        return true;
    }


    /// <summary>
    /// Get client keep seat maximum num.
    /// </summary>
    public int KeepSeatMaxNum
    {
        // Looks up the VIP info for the user's VIP level; a level with no info yields 0 seats.
        get
        {   
            VIPLevelUpInfo vipInfo = LevelInfo_AMFConfig.instance.GetVIPInfo(User.instance.userData.VIP);
            return (vipInfo != null) ? vipInfo.getKeepMachineCount() : 0;
        }        
    }

    #region Methods - Function "SpinRollItem"

    /// <summary>
    /// Adds RecvSpinRollItem as the broadcast handler for S_SPIN_ROLLITEM_RESPONSE when enable is
    /// true, and removes the listener for that message type when it is false.
    /// </summary>
    public void SetSpinRollItemListener(bool enable)
    {
        if (enable)
        {
            MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_SPIN_ROLLITEM_RESPONSE, RecvSpinRollItem);
        }
        else
        {
            MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_SPIN_ROLLITEM_RESPONSE);
        }
    }

    /// <summary>
    /// Ignores objects that are not a SpinRollItemDataResponse, and responses that fail the
    /// error-code check, which reports through the message box position. Logs a warning for a null
    /// or empty item list. Otherwise it queues one ItemAnimUI animation for each item that has a
    /// positive count and a non-empty ID.
    /// </summary>
    void RecvSpinRollItem(object obj)
    {
        SpinRollItemDataResponse res = obj as SpinRollItemDataResponse;

        if (res == null)
        {
            return;
        }

        if (!MessageErrorCodeManager.instance.CheckReturnSucess(res.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            return;
        }

        List<SSimpleItem> itemList = res.getItemlist();

        if (itemList == null || itemList.Count == 0)
        {
            string listCount = (itemList == null) ? "Null" : itemList.Count.ToString();

            Debuger.LogWarning(string.Format("ItemList Count : {0} ItemList was error ", listCount));
            return;
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            int count = itemList[i].getCount();

            // An item with zero or negative count is skipped with a warning, and the loop goes on
            // with the remaining items.
            if (count <= 0)
            {
                Debuger.LogWarning("Count error.");
                continue;
            }

            string itemID = itemList[i].getItemId();

            if (!string.IsNullOrEmpty(itemID) && count > 0)
            {
                ItemData localItem = ItemBoxController.Instance.GetItem(itemID);
                ItemAnimUI itemAnimUI = UIManager.instance.GetUI<ItemAnimUI>();
                // The animation amount defaults to 1. For items of class 5 or 8 the first dynamic
                // value is cast to int and used instead; for example, dynamic values [30] give num
                // 30.
                int num = 1;

                if (localItem.classId == 5 || localItem.classId == 8)
                {
                    if (itemList[i].getDynamicValues() != null && itemList[i].getDynamicValues().Count > 0)
                        num = (int)itemList[i].getDynamicValues()[0];
                }

                ItemAnimData itemAnimData = new ItemAnimData(itemID, string.Empty, true, num, true);
                itemAnimUI.AddAnimationEvent(itemAnimData);
            }
            else
            {
                Debuger.LogWarning("Item ID error.");
            }
        }
    }

    #endregion Methods - Function "SpinRollItem"

    /// <summary>
    /// The flag is cleared before UpdateSendGiftNotifyData runs, so one deferred request leads to a
    /// single refresh.
    /// </summary>
    public void CheckSGNotifyNeedUpdate()
    {
        if (NeedDelayUpdateSGNotify)
        {
            MainStage _MainStage = StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage;
            NeedDelayUpdateSGNotify = false;
            _MainStage.UpdateSendGiftNotifyData();
        }
    }

    public void ShowSeatResetResponse()
    {
        // Builds an OK system box from string table entry 6003008. ClickBackToLogin is passed both
        // as the OK callback and in the later callback slot, so either route sends the player to
        // login.
        string content = StringTable_AMFConfig.instance.GetString(6003008);
        MessageBoxUI mMessageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();

        mMessageBoxUI.ShowSystemWindow(content,
                                MessageBoxType.BOX_OK,
                                ClickBackToLogin, null,
                                null, null,
                                false, ClickBackToLogin, true,
                                7.0f);
    }

    /// <summary>
    /// Switches to the login stage first and then disconnects the socket. The disconnect call is
    /// tagged with a string built from this class name and a fixed number.
    /// </summary>
    public void ClickBackToLogin(object obj)
    {
        StageManager.instance.changeStage(StageType.STAGE_LOGIN);
        MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", GetType().Name, 372), ChangeStageParamater.Value.NONE);
    }
    /// <summary>
    /// 停止遊戲音效
    /// </summary>
    /// <param name="game">ALL,MGDH,HALLOWEEN,SGJS</param>
    public void StopAllGameEffectSound(string game)
    {
        // Each case stops exactly two effect sounds. Any value other than MGDH, HALLOWEEN or SGJS,
        // including ALL, falls to default and stops the two event sounds.
        switch (game)
        {
            default:
                AudioManager.instance.EffectSound_Stop(
                    EffectSound.Play_event_gotscore,
                    EffectSound.Play_event_PreJP);
                break;
            case "MGDH":
                AudioManager.instance.EffectSound_Stop(
                    EffectSound.Play_Deal,
                    EffectSound.Card_Scratch_Month);
                break;
            case "HALLOWEEN":
                AudioManager.instance.EffectSound_Stop(
                    EffectSound.Play_event_BtnBet,
                    EffectSound.Play_event_JPBackground);
                break;
            case "SGJS":
                AudioManager.instance.EffectSound_Stop(
                    EffectSound.Play_event_entergame,
                    EffectSound.Play_event_reelrunning_1);
                break;
        }
    }

    /// <summary>
    /// Calls the overload once with each of its four names, so all eight listed effect sounds are
    /// stopped.
    /// </summary>
    public void StopAllGameEffectSound()
    {
        StopAllGameEffectSound("ALL");
        StopAllGameEffectSound("MGDH");
        StopAllGameEffectSound("HALLOWEEN");
        StopAllGameEffectSound("SGJS");
    }

    public void ResetGame()
    {
        // Resetting the game only stops those sounds.
        StopAllGameEffectSound();
    }
}
