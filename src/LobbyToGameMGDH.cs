/*
 * Routes entry into the MGDH game through a hall picker. In() opens GameLvUI with a callback. When
 * a hall string comes back, it is stored on the serialized SeatListData and on User, the player's
 * kept seats are fetched, and the seat list is shown on that hall's tab. Seating and BackPage
 * reuse the same SeatListData.
 */
using UnityEngine;
using System;

[CreateAssetMenu]
public class LobbyToGameMGDH : LobbyToGame
{
    [SerializeField]
    private SeatListData seatListData;

    public LobbyToGameMGDH() { }

	public override void In()
    {
        seatListData.gameName = gameName;
        // Runs once GameLvUI hands back a hall. The seat list is shown inside the kept-seat
        // callback, so KeepSeatList is filled before Show is called.
        Action<string> hall = h => {
            seatListData.hall = h;
            User.instance.GameType = h;
            SeatListData.GetMyKeepSeats(r => {
                User.instance.seatData.KeepSeatList = r;
                UIManager.instance.GetUI<SeatListUI>().Show(seatListData, true, GetHallIndex(seatListData.hall));
            });
        };
        UIManager.instance.ShowUI<GameLvUI>(hall);
    }

    /// <summary>
    /// Maps a hall name to a tab index, e.g. "RICH" gives 2. Any other string, including null,
    /// falls through to -1.
    /// </summary>
    public int GetHallIndex(string hall)
    {
        switch (hall)
        {
            case "FREE":
                return 0;

            case "NORMAL":
                return 1;

            case "RICH":
                return 2;
        }
        return -1;
    }

    public override void In(string seatId, int gainRateID)
    {
        seatListData.DoSeat(seatId, true);
    }

    public override void Out(OutType type) {
        switch (type)
        {
            case OutType.BackPage:
                // BackPage shows the list with false instead of true and reuses the hall already
                // stored on seatListData.
                SeatListData.GetMyKeepSeats(r => {
                    User.instance.seatData.KeepSeatList = r;
                    UIManager.instance.GetUI<SeatListUI>().Show(seatListData, false, GetHallIndex(seatListData.hall));
                });
                break;
            case OutType.GoLobby:
                UIManager.instance.GetUI<MainStageUI>();
                break;
        }
    }
}
