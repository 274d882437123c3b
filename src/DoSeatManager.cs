/*
 * Runs the client side of taking and leaving a slot seat as Unity coroutines started on GameMain.
 * Entering sends a seat request and switches the connection to the game module the server names,
 * using ChangeZone's switch-zone then login-zone round trips. It then sends a second seat-verify
 * request, stores the verify reply as the current seat data, and passes it to a callback that
 * loads the game's audio before opening its UI. Leaving sends a leave request, switches back to
 * the lobby module the same way, clears the current seat data and runs the leave callbacks, which
 * hide the UI. Any failed step stops the coroutine; entering then calls its callback with null,
 * while leaving calls nothing.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UCSS;

/// <summary>
/// Holds no fields. Every step reads and writes User.instance, and everything else travels through
/// coroutine parameters.
/// </summary>
public class DoSeatManager : InstanceMaker<DoSeatManager> 
{
    /// <summary>
    /// 進入機台(依娛樂場 + CGPI 特定撈，其他電子統一撈規格的)
    /// /// </summary>
	public void DoSeat<GameNameUI, SMGDHDoSeatResponse, CDMGameNameDoSeatRequest, CGAMENAMEGameSeatVerifyRequest>
		(MessageTypeID SDM_GAMENAME_DOSEAT_BACK, int gainRateID, string seatID, Action<object> callback,
			MessageTypeID C_GAMENAME_MACHINE_SEAT, MessageTypeID C_GAMENAME_GAME_SEATVERIFY,MessageTypeID S_GAMENAME_GAME_SETATVERIFY_RESPONSEFORCLIENT)
			where GameNameUI : UIBase, new()
			where CDMGameNameDoSeatRequest : IQuickEnterSeat, ISlotBasicDMMessageRequest
	{
        // The request types are passed as Type objects so the coroutine can build them with
        // Activator. The seat request type must also implement IGainRateID, because the coroutine
        // calls setGainRateID through that cast even though the where clause does not require it.
        // With no caller callback the UI just opens; otherwise the callback is handed to the
        // opened UI.
        StartDoSeat(SDM_GAMENAME_DOSEAT_BACK, typeof(CDMGameNameDoSeatRequest), gainRateID, seatID,
            callback == null ? new Action<object>(NormalDoSeatCallBack<GameNameUI>) : o => NormalDoSeatCallBack<GameNameUI>(o, callback),
            typeof(CGAMENAMEGameSeatVerifyRequest), C_GAMENAME_MACHINE_SEAT, C_GAMENAME_GAME_SEATVERIFY,S_GAMENAME_GAME_SETATVERIFY_RESPONSEFORCLIENT);
    }

    /// <summary>
    /// 進入機台(依娛樂場 + CGPI 特定撈，其他電子統一撈規格的)
    /// /// </summary>
    public void DoSeat<GameNameUI, SMGDHDoSeatResponse>
		(MessageTypeID SDM_GAMENAME_DOSEAT_BACK, int gainRateID, string seatID, Action<object> callback = null,
			MessageTypeID CDM_GameName_DOSEAT = MessageTypeID.C_SLOT_DM_DOSEAT, 
			MessageTypeID C_SLOT_DOSEAT_VERIFY = MessageTypeID.C_SLOT_DOSEAT_VERIFY,
			MessageTypeID S_SLOT_DOSEAT_VERIFY_BACK = MessageTypeID.S_SLOT_DOSEAT_VERIFY_BACK)
			where GameNameUI : UIBase, new()
	{
        StartDoSeat(SDM_GAMENAME_DOSEAT_BACK, typeof(SDMDoSeatRequest), gainRateID, seatID,
            callback == null ? new Action<object>(NormalDoSeatCallBack<GameNameUI>) : o => NormalDoSeatCallBack<GameNameUI>(o, callback),
            typeof(SlotGameDoSeatVerifyRequest), CDM_GameName_DOSEAT, C_SLOT_DOSEAT_VERIFY, S_SLOT_DOSEAT_VERIFY_BACK);
    }

    /// <summary>
    /// 離開機台
    /// </summary>
    /// <param name="keep"> 2013/11/05 前端這邊還沒拔掉keep的功能,所以傳true即可</param>
    /// <param name="seatID"> 座位ID,也是目前UI當中BgSlot GameObject上SeatLogic的seatID</param>
    /// <param name="callback"> 離開回調,例如回收面板 回收子物件 回收UI</param>
    /// <param name="C_GAMENAME_GAME_LEAVESEAT"> 請求離開訊息編號</param>
    /// <param name="S_GAMENAME_GAME_LEAVESEAT"> 回應離開訊息編號</param>
    /// <typeparam name="GameNameUI"> </typeparam>
    public void LeaveSeat<GameNameUI>
        (bool keep, string seatID, Action callback, MessageTypeID C_GAMENAME_GAME_LEAVESEAT = MessageTypeID.C_SLOT_GAMELEAVE,
            MessageTypeID S_GAMENAME_GAME_LEAVESEAT = MessageTypeID.S_SLOT_GAMELEAVEBACK)
            where GameNameUI : UIBase, new()
    {
        // For callers with no game-specific leave message, this overload uses the shared
        // SlotGameLeaveRequest type.
        LeaveSeat<GameNameUI, SlotGameLeaveRequest>(keep, seatID, callback, C_GAMENAME_GAME_LEAVESEAT, S_GAMENAME_GAME_LEAVESEAT);
    }
    
    /// <summary>
    /// 離開機台
    /// </summary>
    /// <param name="keep"> 2013/11/05 前端這邊還沒拔掉keep的功能,所以傳true即可</param>
    /// <param name="seatID"> 座位ID,也是目前UI當中BgSlot GameObject上SeatLogic的seatID</param>
    /// <param name="callback"> 離開回調,例如回收面板 回收子物件 回收UI</param>
    /// <param name="C_GAMENAME_GAME_LEAVESEAT"> 請求離開訊息編號</param>
    /// <param name="S_GAMENAME_GAME_LEAVESEAT"> 回應離開訊息編號</param>
    /// <typeparam name="GameNameUI"> </typeparam>
    public void LeaveSeat<GameNameUI, CGAMENAMEGameLeaveSeatRequest>
		(bool keep, string seatID, Action callback, MessageTypeID C_GAMENAME_GAME_LEAVESEAT = MessageTypeID.C_SLOT_GAMELEAVE,
			MessageTypeID S_GAMENAME_GAME_LEAVESEAT = MessageTypeID.S_SLOT_GAMELEAVEBACK)
			where GameNameUI : UIBase, new()
			where CGAMENAMEGameLeaveSeatRequest : ISlotBasicGameMessageRequest, IIsKeep 
	{
        // The UI is hidden first and the caller's callback runs second, because a multicast Action
        // runs its delegates in the order they were added.
        Action action = NormalSeatLeaveCallBack<GameNameUI>;
        // Adding a null callback leaves the action unchanged, so only the hide step runs.
        action += callback;   
		
        // The combined action runs only after both the leave request and the lobby zone switch
        // succeed.
        StartLeaveSeat(keep, seatID, action, typeof(CGAMENAMEGameLeaveSeatRequest), C_GAMENAME_GAME_LEAVESEAT, S_GAMENAME_GAME_LEAVESEAT);
    }

    /// <summary>
    /// 由string轉換成泛型UI,並且依照一般的進入遊戲方式開啟UI
    /// </summary>
    /// <param name="GameNameUI">遊戲名稱UI,此為泛型轉換過來的字串</param>
    /// <param name="result">SDMGAMENAMEDoSeatResponse</param>
    public static void NormalDoSeatCallBackByName(string GameNameUI, object result)
    {
        // GameNameUI must be a name Type.GetType can resolve, which means an assembly-qualified
        // name or a type in the calling or core assembly.
        System.Type type = System.Type.GetType(GameNameUI);
        // The lookup is by name plus the one object parameter of the overload that opens the UI.
        var method = typeof(DoSeatManager).GetMethod("NormalDoSeatCallBack", new Type[] { typeof(object) });
        method = method.MakeGenericMethod(System.Type.GetType(GameNameUI));
        // The target is null because the method is static. The UI opens only after the audio
        // loads, so this call returns before the UI is shown.
        method.Invoke(null, new object[]{ result });
    }

    /// <summary>
    /// 依照一般的進入遊戲方式開啟UI
    /// </summary>
    /// <param name="GameNameUI"></param>
    /// <param name="sdmgamenameDoSeatResponse"></param>
    public static void NormalDoSeatCallBack<GameNameUI>(object result) where GameNameUI : UIBase, new()
    {
//		NOTICE:因為要異步載入音效後才開啟UI,目前水果撈的進入方法皆使用斷線重連,因此音效會有問題
        AudioDataControler.Instance.LoadAudio(User.instance.GameName, () =>
        {
            // The UI opens inside the audio-load callback, so the game's sounds are ready when it
            // appears. The seat-verify reply, or null after a failed entry, is passed to the UI
            // unchanged.
            UIManager.instance.AsyShowUI<GameNameUI>(ui => { }, true, result);
        });
    }
    
    /// <summary>
    /// 依照一般的進入遊戲方式開啟UI
    /// </summary>
    /// <param name="GameNameUI"></param>
    /// <param name="sdmgamenameDoSeatResponse"></param>
    /// <param name="callback">進入回調</param>
    public static void NormalDoSeatCallBack<GameNameUI>(object result, Action<object> callback) where GameNameUI : UIBase, new()
    {
//		NOTICE:因為要異步載入音效後才開啟UI,目前水果撈的進入方法皆使用斷線重連,因此音效會有問題
        AudioDataControler.Instance.LoadAudio(User.instance.GameName, () =>
        {
            // The direct cast to BgSlotUI attaches the caller's callback, so here GameNameUI must
            // derive from BgSlotUI or the cast throws.
            UIManager.instance.AsyShowUI<GameNameUI>(ui => { ((BgSlotUI)ui).SetDoSeatUICallBack(callback); }, true,
                result);
        });
    }

    /// <summary>
    /// 依照一般的離開遊戲方式UI
    /// </summary>
    public static void NormalSeatLeaveCallBack<GameNameUI>() where GameNameUI : UIBase, new()
    {
        // Only hides the UI; unlike the bool overload, it does not tell LobbyToGameManager to
        // leave.
        UIManager.instance.GetUI<GameNameUI>().hideUI();
    }
    
    public static void NormalSeatLeaveCallBack<GameNameUI>(bool goLobby) where GameNameUI : UIBase, new()
    {
        UIManager.instance.GetUI<GameNameUI>().hideUI();
        // True goes back to the lobby, false one page back to the game's seat list.
        InstanceMaker<LobbyToGameManager>.Instance.lobbyToGameNow.Out(goLobby ? LobbyToGame.OutType.GoLobby : LobbyToGame.OutType.BackPage);
        // Only the lobby path turns the lobby UI back on; the back-page path leaves MainStageUI as
        // it is.
        if (goLobby)
        {
            UIManager.instance.GetUI<MainStageUI>().SetLobbyUIVisible(true);
        }
    }

    public void StartDoSeat(MessageTypeID SDM_GameName_DOSEAT_BACK, Type CDMGameNameDoSeatRequest, int gainRateID, string seatid, Action<object> callback,
		Type slotBasicGameMessageRequest, MessageTypeID CDM_GameName_DOSEAT = MessageTypeID.C_SLOT_DM_DOSEAT, 
		MessageTypeID C_SLOT_DOSEAT_VERIFY = MessageTypeID.C_SLOT_DOSEAT_VERIFY,
		MessageTypeID S_SLOT_DOSEAT_VERIFY_BACK = MessageTypeID.S_SLOT_DOSEAT_VERIFY_BACK)
    {
        // Game name and hall type are read from User.instance here, when the coroutine starts, and
        // passed in as strings.
        GameMain.instance.StartCoroutine(DoSeat(SDM_GameName_DOSEAT_BACK, CDMGameNameDoSeatRequest,
            User.instance.GameName, User.instance.GameType, gainRateID, seatid, callback, 
			slotBasicGameMessageRequest, CDM_GameName_DOSEAT, C_SLOT_DOSEAT_VERIFY, S_SLOT_DOSEAT_VERIFY_BACK));
    }

    public void StartLeaveSeat(bool keep, string seatID, Action callBack, Type SlotGameLeaveRequest = null, 
		MessageTypeID C_GAMENAME_GAME_LEAVESEAT = MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID S_GAMENAME_GAME_LEAVESEAT = MessageTypeID.S_SLOT_GAMELEAVEBACK)
    {
        // Inside typeof, the name means the class SlotGameLeaveRequest, not the parameter of the
        // same name, so a null type falls back to that class.
        GameMain.instance.StartCoroutine(LeaveSeat(SlotGameLeaveRequest ?? typeof(SlotGameLeaveRequest), keep, seatID, callBack, C_GAMENAME_GAME_LEAVESEAT, S_GAMENAME_GAME_LEAVESEAT));
    }

    public IEnumerator DoSeat(MessageTypeID SDM_GameName_DOSEAT_BACK, Type CDMGameNameDoSeatRequest, string gamename, string halltype, int gainRateID,
		string seatid, Action<object> callback,  Type slotBasicGameMessageRequest,  
		MessageTypeID CDM_GameName_DOSEAT = MessageTypeID.C_SLOT_DM_DOSEAT, 
		MessageTypeID C_SLOT_DOSEAT_VERIFY = MessageTypeID.C_SLOT_DOSEAT_VERIFY, 
		MessageTypeID S_SLOT_DOSEAT_VERIFY_BACK = MessageTypeID.S_SLOT_DOSEAT_VERIFY_BACK)
    {        
        // One variable serves both sends; each yield reassigns it before its result is read, and a
        // null result counts as failure.
        MessageHandler.Send send = null;

        //1.進入機台
        var doSeatRequest = Activator.CreateInstance(CDMGameNameDoSeatRequest) as ISlotBasicDMMessageRequest;
        // The request type must implement ISlotBasicDMMessageRequest; otherwise the as-cast yields
        // null and these calls throw.
        doSeatRequest.setGamename(gamename);
        doSeatRequest.setHalltype(halltype);
        doSeatRequest.setSeatId(seatid);
        (doSeatRequest as IGainRateID).setGainRateID(gainRateID);

        // Sent to User.instance.SeatModuleID. The reply must implement ISDMGameNameDoSeatResponse,
        // as SDMFruitDoSeatResponse does, or the cast below throws.
        yield return send = new MessageHandler.Send(CDM_GameName_DOSEAT, SDM_GameName_DOSEAT_BACK, doSeatRequest, true, ModuleIDType.DYNAMIC, User.instance.SeatModuleID, TimeoutState.TIMEOUT_RETURN_LOBBY);
        ISDMGameNameDoSeatResponse sdmGameNameDoSeatResponse = (ISDMGameNameDoSeatResponse)send.result;
        if (sdmGameNameDoSeatResponse == null || !MessageErrorCodeManager.instance.CheckReturnSucess(sdmGameNameDoSeatResponse.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            callback.Invoke(null);
            yield break;
        }

        // The game's flow becomes the current one only after the seat is granted, so a refused
        // seat leaves the lobby state untouched.
        InstanceMaker<LobbyToGameManager>.Instance.Get(gamename);

        //4.至遊戲模組取資訊
        int errorcode = -1;

        //4.(2)換至遊戲區
        yield return ChangeZone(sdmGameNameDoSeatResponse.getTargeModuleID(), outErrorCode => errorcode = outErrorCode, send);
        // ChangeZone leaves errorcode at -1 only when both zone steps succeed. A missing reply
        // reports 0 and a rejected one reports its own code, so any other value ends entry.
        if (errorcode != -1)
        {
            callback.Invoke(null);
            yield break;
        }

        //6.二次進入機台驗證
        IMessageRequest slotBasicGameMessageRequest_;
        // Both branches build the verify request from the given type. Only a verify message ID
        // that differs from SlotGameDoSeatVerifyRequest's own platform type also gets the user's
        // currency ID, and that branch requires the type to implement
        // ISlotBasicGameMessageRequest.
        if (C_SLOT_DOSEAT_VERIFY == new SlotGameDoSeatVerifyRequest().getPlatformMessageType())
        {
			slotBasicGameMessageRequest_ = (IMessageRequest)Activator.CreateInstance(slotBasicGameMessageRequest);
        }
        else
        {
			slotBasicGameMessageRequest_ = (IMessageRequest)Activator.CreateInstance(slotBasicGameMessageRequest);
            ((ISlotBasicGameMessageRequest)slotBasicGameMessageRequest_).setCurrencyid(User.instance.currencyId);
        }

        yield return send = new MessageHandler.Send(C_SLOT_DOSEAT_VERIFY, S_SLOT_DOSEAT_VERIFY_BACK, slotBasicGameMessageRequest_);
        ISlotGameDoSeatVerifyResponse slotGameDoSeatVerifyResponse = (ISlotGameDoSeatVerifyResponse)send.result;
        if (slotGameDoSeatVerifyResponse == null || !MessageErrorCodeManager.instance.CheckReturnSucess(slotGameDoSeatVerifyResponse.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            callback.Invoke(null);
            yield break;
        }

        // Stored before the one-frame wait and the callback, so the opened UI sees the new seat;
        // LeaveSeat sets it back to null.
        User.instance.seatData.CurrentSeatData = slotGameDoSeatVerifyResponse;

        object slotGameDoSeatResponse = slotGameDoSeatVerifyResponse;
        // Waits one frame before opening the UI, which gets the seat check's answer.
        yield return null;

        //7.回呼開啟UI
        callback.Invoke(slotGameDoSeatResponse);
    }

    public IEnumerator LeaveSeat(Type SlotGameLeaveRequest, bool keep, string seatID, Action callBack, 
		MessageTypeID C_GAMENAME_GAME_LEAVESEAT = MessageTypeID.C_SLOT_GAMELEAVE, 
		MessageTypeID S_GAMENAME_GAME_LEAVESEAT = MessageTypeID.S_SLOT_GAMELEAVEBACK)
    {
        // Turned off before any request goes out. Nothing here turns it back on, so it stays off
        // on every failure path.
        GameManager.instance.SetSpinRollItemListener(false);
        object message = null;

        MessageHandler.Send send = null;
        //1. 送出離開request,包含keep,seatID
        message = Activator.CreateInstance(SlotGameLeaveRequest);
        (message as IIsKeep).setIskeep(keep);
        (message as ISlotBasicGameMessageRequest).setSeatId(seatID);
        (message as ISlotBasicGameMessageRequest).setHalltype(User.instance.GameType);
		// Sent with an empty module ID, whereas entry names the seat module. Any failure below
		// exits without calling callBack, so CurrentSeatData and the UI keep their state.
		yield return send = new MessageHandler.Send(C_GAMENAME_GAME_LEAVESEAT, S_GAMENAME_GAME_LEAVESEAT, message, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOBBY);
        ISlotGameLeaveResponse slotGameLeaveResponse = (ISlotGameLeaveResponse)send.result;
        //離開機台錯誤的錯誤表現方式,如果發生任何錯誤都要回大廳離開遊戲
        if (slotGameLeaveResponse == null || !MessageErrorCodeManager.instance.CheckReturnSucess(slotGameLeaveResponse.getErrorCode().ToString(), MessageBoxPos.Msg))
            yield break;

        //打login,切換遊戲
        int errorcode = -1;
        yield return ChangeZone(User.instance.LobbyModuleID, outErrorCode => errorcode = outErrorCode);
        if (errorcode != -1)
            yield break;

        GameManager.instance.CheckSGNotifyNeedUpdate();
        GameManager.instance.SetSpinRollItemListener(false);
        // Cleared before callBack runs, so the leave callbacks already see no current seat.
        User.instance.seatData.CurrentSeatData = null;
        callBack.Invoke();
    }

    /// <summary>
    /// Makes two round trips. Switch-zone names the target module and returns a verify code, then
    /// login-zone presents the user's GUID and that code on the same connection. A missing reply
    /// reports 0 and a rejected reply reports the server's code; on success outErrorCode is never
    /// called, so callers keep their -1.
    /// </summary>
    private IEnumerator ChangeZone(string ModuleID, Action<int> outErrorCode, MessageHandler.Send send = null)
    {
        //2.再打switchZone通知零件本次指定切換至哪個模組
        Int32 messageTypeId = 21125;
        Int32 messageTypeId_v2 = 111023;
        string moduleid = ModuleID;
        // Set before sending because the login-zone request is addressed to this module; it stays
        // set even when a later step fails.
        User.instance.NextModuleID = moduleid; 

        // The request goes out under messageTypeId_v2, and its reply is awaited under
        // messageTypeId.
        yield return send = new MessageHandler.Send((MessageTypeID)messageTypeId_v2, (MessageTypeID)messageTypeId, new CPlayerSwitchZoneRequest(moduleid), false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOBBY);
        SPlayerSwitchZoneResponse switchZoneResponse = (SPlayerSwitchZoneResponse)send.result;
        if (switchZoneResponse == null)
        {
            outErrorCode(0);
            yield break;
        }

        if (!MessageErrorCodeManager.instance.CheckReturnSucess(switchZoneResponse.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            outErrorCode(switchZoneResponse.getErrorCode());
            yield break;
        }

        // Saved on User so that the login-zone request below can send it.
        User.instance.verifyCode = switchZoneResponse.getVerifyCode();
        //3.SwitchZone後，本次連線直接變成新公會通道的Socket，無需再解線連線
        yield return send = new MessageHandler.Send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, new CPlayerLoginZoneRequest(User.instance.guid, User.instance.verifyCode),
            false, ModuleIDType.GAME_TYPE_ONLY, User.instance.NextModuleID, TimeoutState.TIMEOUT_RETURN_LOBBY);

        SPlayerLoginZoneResult loginZoneResult = (SPlayerLoginZoneResult)send.result;
        if (loginZoneResult == null)
        {
            outErrorCode(0);
            yield break;
        }
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(loginZoneResult.getResult().ToString(), MessageBoxPos.Msg))
        {
            outErrorCode(loginZoneResult.getResult());
            yield break;
        }
        // Server time and player info change only after login succeeds, and a null player keeps
        // the current user info.
        User.instance.GameTime = loginZoneResult.getServerTime();

        SSimplePlayer player = loginZoneResult.getPlayer();
        if(player != null)
            User.instance.SetUserInfo(player);
    }
}
