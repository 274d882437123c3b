/*
 * Chains the requests for leaving a slot game and going back to the lobby. SendLeave asks to leave
 * or keep the seat. LiveResponse, on success, requests a zone switch to the lobby module.
 * SwitchZone, on success, stores the verify code and logs into the new zone. Each step hands the
 * server reply to its onEnd callback, so the caller links the steps in that order.
 */
using UnityEngine;

public class LNSNController : InstanceMaker<LNSNController>
{
    public void SendLeave(bool keepSeat, string sSeatID, System.Action<object> onEnd)
    {
        SlotGameLeaveRequest _ReqInfo = new SlotGameLeaveRequest();
        _ReqInfo.setIskeep(keepSeat);
        _ReqInfo.setSeatid(sSeatID);
        _ReqInfo.setHalltype(User.instance.GameType);

        // A timeout on this request is handled by returning to the lobby.
        MessageHandler.instance.send(MessageTypeID.C_SLOT_GAMELEAVE, MessageTypeID.S_SLOT_GAMELEAVEBACK, _ReqInfo, (o) =>
        {
            onEnd.Invoke(o);
        }, null, true, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOBBY);
    }

    public void LiveResponse(object obj, System.Action<object> onEnd)
    {
        SlotGameLeaveResponse Res = obj as SlotGameLeaveResponse;
        // Only error code 1 continues to the zone switch; any other code goes to the error manager
        // to show a message box.
        if (Res.getErrorCode() == 1)
        {
            User.instance.NextModuleID = User.instance.LobbyModuleID;
            CPlayerSwitchZoneRequest request = new CPlayerSwitchZoneRequest(User.instance.NextModuleID);

            MessageHandler.instance.send(MessageTypeID.C_PLAYER_SWITCH_ZONE_REQUEST, MessageTypeID.S_ZONE_SWITCH_VERIFYCODE_RESPONSE, request,
                (o) =>
                {
                    onEnd.Invoke(o);
                });
        }
        else
        {
            MessageErrorCodeManager.instance.CheckReturnSucess(Res.getErrorCode().ToString(), MessageBoxPos.Msg);
        }
    }

    public void SwitchZone(object obj, System.Action<object> onEnd)
    {
        SPlayerSwitchZoneResponse Res = obj as SPlayerSwitchZoneResponse;
        if (MessageErrorCodeManager.instance.CheckReturnSucess(Res.getErrorCode().ToString(), MessageBoxPos.Msg))
        {
            User.instance.verifyCode = Res.getVerifyCode();
            // The module ID is changed only once the switch succeeds, and before the zone login is
            // sent.
            User.instance.ModuleID = User.instance.NextModuleID;
            CPlayerLoginZoneRequest request = new CPlayerLoginZoneRequest(User.instance.guid, User.instance.verifyCode);

            MessageHandler.instance.send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, request,
                (o) =>
                {
                    onEnd.Invoke(o);
                });
        }
    }
}
