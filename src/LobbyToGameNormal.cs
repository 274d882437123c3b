/*
 * Enters a game whose hall is fixed to "NORMAL". In() writes that hall to User and the
 * SeatListData, fetches the player's kept seats, then shows the seat list with tab index -1.
 * BackPage repeats the fetch but takes hall and game name from User.
 */
using UnityEngine;

[CreateAssetMenu]
public class LobbyToGameNormal : LobbyToGame
{
	[SerializeField]
	private SeatListData seatListData;

    private string hall = "NORMAL";

    public LobbyToGameNormal() { }

    public override void In()
    {
        User.instance.GameType = hall;
        seatListData.gameName = gameName;
        seatListData.hall = hall;
        SeatListData.GetMyKeepSeats(r => {
            User.instance.seatData.KeepSeatList = r;
            UIManager.instance.GetUI<SeatListUI>().Show(seatListData, true, -1);
        });
    }

    public override void In(string seatId, int gainRateID = 0)
    {
        // Unlike the MGDH flow, DoSeat gets false here, and gainRateID is ignored.
        seatListData.DoSeat(seatId, false);
    }

    public override void Out(OutType type)
    {
        switch (type)
        {
            case OutType.BackPage:
                SeatListData.GetMyKeepSeats(r => {
                    User.instance.seatData.KeepSeatList = r;
                    // Unlike In(), hall and game name are read from User rather than the fixed
                    // field, so the list reflects whatever User holds at that moment.
                    seatListData.hall = User.instance.GameType;
                    seatListData.gameName = User.instance.GameName;
                    UIManager.instance.GetUI<SeatListUI>().Show(seatListData, false, -1);
                });
                break;
            case OutType.GoLobby:
                UIManager.instance.GetUI<MainStageUI>();
                break;
        }
    }
}
