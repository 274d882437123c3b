using System;
using System.Collections.Generic;

/// <summary>
/// The seat list's requests: a page range of the hall's seats, and a seat to sit at.
/// </summary>
public partial class SeatListData
{
    /// <summary>
    /// Runs each time UpdateSeat has stored a page range of seats (the seat list sizes and redraws
    /// its cells then).
    /// </summary>
    [NonSerialized]
    public Action onSeatsLoaded;

    /// <summary>
    /// Asks the lobby for the seats of pages pageFrom to pageTo (one based, 30 seats a page) and
    /// stores them; onSeatsLoaded runs, and onRecv then gets the hall's seat total, the gain rates
    /// of its machines and the first page asked for. A refused answer is shown as its error and
    /// stores nothing.
    /// </summary>
    public void UpdateSeat(int pageFrom, int pageTo, Action<int, List<SGainRateData>, int> onRecv)
    {
        CLobbyHallMachinedataRequest request = new CLobbyHallMachinedataRequest();
        request.setGamename(gameName);
        request.setPageFrom(pageFrom);
        request.setPageTo(pageTo);
        MessageHandler.instance.send(MessageTypeID.C_LOBBY_HALL_MACHINEDATA_REQUEST, (MessageTypeID)SDM_GameName_HALL_MACHINEDATA, request, o =>
        {
            if (!MessageErrorCodeManager.instance.CheckReturnSucess(((IErrorCode)o).getErrorCode().ToString()))
                return;
            SetSeats(((IGetList)o).GetList(), ((ITotalSeat)o).getTotalseat(), pageFrom);
            if (onSeatsLoaded != null)
                onSeatsLoaded();
            IGainRateDatas gainRates = o as IGainRateDatas;
            if (onRecv != null)
                onRecv(totalSeat, gainRates == null ? null : gainRates.getGainRateDatas(), pageFrom);
        });
    }

    /// <summary>
    /// Sits at seatId (null lets the server pick a free seat) through the doorman with this game's
    /// seat reply, at the gain rate of that seat as the list holds it. When the game's zone has
    /// checked the seat, its answer opens the game: with rollBack, and always for MGDH, the table
    /// comes back as it stands (MGDHRollback); otherwise the seat list goes and SGJS, Halloween,
    /// LNSN and Fruit open their own screens, any other game gameNameUI. Fruit sits and checks its
    /// seat with its own requests. A refused seat only takes the waiting screen down.
    /// </summary>
    public void DoSeat(string seatId, bool rollBack)
    {
        bool fruit = gameName == "FRUIT";
        InstanceMaker<DoSeatManager>.Instance.StartDoSeat((MessageTypeID)SDM_GAMENAME_DOSEAT_BACK, fruit ? typeof(CDMFruitDoSeatRequest) : typeof(SDMDoSeatRequest),
            GetGainRateID(seatId), seatId, o => OnDoSeat(o, rollBack), fruit ? typeof(CFruitSeatVerifyRequest) : typeof(SlotGameDoSeatVerifyRequest));
    }

    /// <summary>
    /// The gain rate of the seat in the loaded pages, -1 for a seat that is not there.
    /// </summary>
    private int GetGainRateID(string seatId)
    {
        if (seats == null || seatId == null)
            return -1;
        foreach (ISeatInfo seat in seats)
        {
            if (seat != null && seat.getSeatid() == seatId)
                return seat.getGainRateID();
        }
        return -1;
    }

    private void OnDoSeat(object result, bool rollBack)
    {
        if (result == null)
        {
            UIManager.instance.SetWaitingUIshow(false, 0);
            return;
        }
        if (rollBack || gameName == "MGDH")
        {
            MGDHRollback(result);
            return;
        }
        UIManager.instance.HideUI<SeatListUI>();
        switch (gameName)
        {
            case "SGJS":
                OnSgjsSeatVerify(result);
                break;
            case "HALLOWEEN":
                OnHalloweenSeatVerify(result);
                break;
            case "LNSN":
                OnLnsnSeatVerify(result);
                break;
            case "FRUIT":
                OnFruitSeatVerify(result);
                break;
            default:
                UIManager.instance.SetWaitingUIshow(false, 0);
                DoSeatManager.NormalDoSeatCallBackByName(gameNameUI, result);
                break;
        }
    }
}
