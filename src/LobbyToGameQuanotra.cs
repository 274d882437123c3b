using UnityEngine;

/// <summary>
/// Entry flow for the Quanotra game: the hall list comes from the server and the seat is taken through
/// the hall UI's controller, not a SeatListData.
/// </summary>
[CreateAssetMenu]
public class LobbyToGameQuanotra : LobbyToGame
{
    public LobbyToGameQuanotra() { }
	public override void In() {
        User.instance.NeedKeepSeat = false;
		HallRecive();
    }
    public override void In(string seatId, int gainRateID)
    {
        User.instance.NeedKeepSeat = false;
        // Seating goes through the hall UI's controller, so QuanotraHallUI must already exist;
        // gainRateID is not used here.
        UIManager.instance.GetUI<QuanotraHallUI>().getGamehallController.DoSeat(User.instance.GameType, seatId);
    }
    public override void Out(OutType type) {
        switch (type){
            case OutType.BackPage:
				HallRecive();
                break;
            case OutType.GoLobby:
                UIManager.instance.GetUI<MainStageUI>();
                break;
        }
    }
    /// <summary>
    /// Always asks for page 1 only, for the current GameName; the reply arrives as
    /// S_QUANOTRA_DOORMAN_HALL_LIST.
    /// </summary>
    private void HallRecive(){
        CLobbyHallMachinedataRequest request = new CLobbyHallMachinedataRequest();
        request.setPageFrom(1);
        request.setPageTo(1);
        request.setGamename(User.instance.GameName);
        MessageHandler.instance.send(MessageTypeID.C_LOBBY_HALL_MACHINEDATA_REQUEST, MessageTypeID.S_QUANOTRA_DOORMAN_HALL_LIST, request, HallListResponse);
    }
	private void HallListResponse(object obj) {
		SQuanotraHallListResponse result = obj as SQuanotraHallListResponse;
        if(MessageErrorCodeManager.instance.CheckReturnSucess(result.getErrorCode().ToString(), MessageBoxPos.Msg)){
            // The timeout callback is removed only on success, so a failed reply still leaves the
            // request's timeout handling in place.
            MessageHandler.instance.RemoveTimeoutCallbackBySendID(MessageTypeID.C_LOBBY_HALL_MACHINEDATA_REQUEST);
            UIManager.instance.AsyShowUI<QuanotraHallUI>(null, true, result.getHallOptions());
        }
	}
}
