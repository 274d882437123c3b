/*
 * Handles the server entering shutdown or single-game maintenance. SetServerIsWaitToClose chains
 * three steps. It first lets a playing game UI finish through IGameController.OnServerWaitClose,
 * then polls every 0.1 seconds until no listed bank, gift, rebate or item request is still
 * pending, and then shows the maintenance box. OnServerIsCloseBeforeSpin skips the game wait.
 * "Pending" means a record still exists in m_dicMsgTimeoutCB, so independent messages never count.
 */
using UnityEngine;
using System;

public partial class MessageHandler : MonoBehaviour
{
    #region Message 請求方法
    public static void SetServerIsWaitToClose(bool isSingleMaintain)
    {
        WaitGameClose(() => {
            WaitBusinessClose(() =>
            {
                ShowServerWaitToClose(isSingleMaintain);
            });
        });
    }

    /// <summary>
    /// 在spin之前，伺服器忽然進入「預備關站模式」，視同立即關站。  
    /// </summary>
    public static void OnServerIsCloseBeforeSpin()
    {
        WaitBusinessClose(() => 
        {
            ShowServerWaitToClose(false);
        });
    }

    /// <summary>
    /// 等遊戲關閉
    /// </summary>
    static void WaitGameClose(Action onGameClose)
    {
        UIBase gameUi;
        // When a game UI is playing, the game decides when to call onGameClose; otherwise the call
        // happens right away.
        if (GameManager.instance.TryGetPlayingGameUI(out gameUi))
        {
            ((IGameController)gameUi).OnServerWaitClose(onGameClose);
        }
        else
        {
            onGameClose();
        }
    }

    /// <summary>
    /// 等遊戲外的事務處理完
    /// </summary>
    static void WaitBusinessClose(Action onBusinessClose)
    {
        int? index = null;
        // The timer event repeats until no business request is pending. The index is nullable
        // because the lambda captures it before addEvent's return value is assigned.
        index = TimerManager.instance.addEvent(0.1f, (o) =>
        {
            if (IsInBusiness())
                return;

            if (index.HasValue)
                TimerManager.instance.removeEvent(index.Value);

            onBusinessClose();
        });
    }


    /// <summary>
    /// 伺服器關站或單一遊戲關閉的顯示相關
    /// </summary>
    /// <param name="isSingleMaintain"></param>
    static void ShowServerWaitToClose(bool isSingleMaintain)
    {
        MessageBoxUI.VoidDelegate func = new MessageBoxUI.VoidDelegate((o) =>
        {
            instance.SocketDisconnect_Form_EverySTAGE(
                                string.Format("{0}:{1}", "MessageHandler", 1011),
                                ChangeStageParamater.Value.NONE);
        });
        // The maintenance box's buttons and close actions use MainStageUI's handler to go back to
        // the lobby.
        MessageBoxUI.VoidDelegate funcBackLobby = new MessageBoxUI.VoidDelegate(UIManager.instance.GetUI<MainStageUI>().SinglMaintain_BackLobby); //單一維修返回鍵的行為
        MessageBoxUI messageBox = UIManager.instance.GetUI<MessageBoxUI>();
        string strTitle = string.Empty;
        string strOKBtn = StringTable_AMFConfig.instance.GetString(1001009); //確認鍵： {確認鍵}

        if (isSingleMaintain)
        {
            // The single-maintenance countdown from MainStage becomes the box's duration argument,
            // in place of the 7 seconds used for full shutdown.
            long cdTime = (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).getSingleMaintainCountdownTime; //接收單一維護莊家時間 
            strTitle = StringTable_AMFConfig.instance.GetString(6001051); //當前機台進入維護狀態，維護完畢後將自動返回大廳

            messageBox.ShowCustomWindow(strTitle, MessageBoxType.BOX_Custom_1btn,
                                        strOKBtn, string.Empty, funcBackLobby, funcBackLobby,
                                        funcBackLobby, funcBackLobby, true, false, funcBackLobby, false, false, false, cdTime);
        }
        else
        {
            strTitle = StringTable_AMFConfig.instance.GetString(6001012); //伺服器維護狀態 服務中的遊戲關閉後 將會啟動維護模式
            // Every button and close action of the full-shutdown box runs the teardown to login.
            messageBox.ShowCustomWindow(strTitle, MessageBoxType.BOX_Custom_1btn,
                                        strOKBtn, string.Empty, func, func, func, func, true, false, func, false, false, false, 7f);
        }
    }

    /// <summary>
    /// 是否在進行該遊戲外的事務處理
    /// </summary>
    /// <returns></returns>
    static bool IsInBusiness()
    {
        // Rebuilt on every call, which is every 0.1 seconds while WaitBusinessClose polls.
        var list = new MessageTypeID[]{
                MessageTypeID.C_BANK_MONTHLY_FEE_REQUEST
                ,MessageTypeID.C_BANK_CREATE_PASSWORD_REQUEST
                ,MessageTypeID.C_BANK_CREATE_PASSWORD_INLOBBY_REQUEST
                ,MessageTypeID.S_BANK_CHANGE_PASSWORD_INLOBBY_RESPONSE
                ,MessageTypeID.C_BANK_DEPOSIT_REQUEST
                ,MessageTypeID.C_BANK_GET_CASH_REQUEST
                ,MessageTypeID.C_GET_ALL_REBATE_REQUEST
                ,MessageTypeID.C_GET_COMMISON_REBATE_REQUEST
                ,MessageTypeID.C_GET_MONTHLY_DAILY_AWARD_REBATE_REQUEST
                ,MessageTypeID.C_GET_UPLINE_INVITE_REWARD_REQUEST
                ,MessageTypeID.C_GIFT_FIRST_SEND_REQUEST
                ,MessageTypeID.C_GIFT_FIRST_CANCEL_REQUEST
                ,MessageTypeID.C_GIFT_SECOND_ACCEPT_REQUEST
                ,MessageTypeID.C_GIFT_FINIAL_GIVE_REQUEST
                ,MessageTypeID.C_OFFICIALDRAW_REQUEST
                ,MessageTypeID.C_BUILDHONBOGIFT_REQUEST
                ,MessageTypeID.C_CUSTOMLUCKDRAW_REQUEST
                ,MessageTypeID.C_ITEM_REFINE_REQUEST
                ,MessageTypeID.C_ZONE_USE_BROADCAST_CARD_REQUEST
                ,MessageTypeID.C_ZONE_USE_ITEM_REQUEST
                ,MessageTypeID.C_BANK_CHANGE_POINT_TO_GOLD_REQUEST
                ,MessageTypeID.C_GET_CONTINUE_REWARD
        };

        foreach (var id in list)
        {
            if (instance.IsInMessageType(id))
                return true;
        }

        return false;
    }

    /// <summary>
    /// 檢查是否存在在MessageType中
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsInMessageType(MessageTypeID id)
    {
        // Takes the same lock the send methods use to add records.
        lock (m_dicMsgTimeoutCB)
        {
            return m_dicMsgTimeoutCB.ContainsKey(id);
        }
    }
    #endregion
}
