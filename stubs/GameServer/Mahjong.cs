// The stand-in for the game's server: the tables of the MGDH mahjong halls. The client picks a
// hall (FREE, NORMAL or RICH, as GameLvUI shows them from MGDHBasicBin) before the seat list; the
// tables are the shared seats (Seats), and a table sat at takes the hall that the seat request
// names. The seat list shows a table's oldest closed count of rounds apart from the others
// (SeatHistory's MGDHHistory), so a table opens with one closed count, of 0 rounds. The seat check
// answers with the table as it stands (SMGDHGameRollBackResponse, which the client's
// MGDHRollback opens the game with), and leaving is the game's own request
// (C_MGDH_GAME_LEAVESEAT). The game's own screen and play are not in the client, so its tables
// are sat at and left only.
namespace GameServer
{
    public static class Mahjong
    {
        public const string GAME = "MGDH";

        public static void Register(Server server)
        {
            foreach (Machine table in Seats.AddGame(GAME, (connection, machine) => new SMGDHGameRollBackResponse()))
                table.Unfull.Insert(0, 0);
            server.On(MessageTypeID.C_MGDH_GAME_LEAVESEAT, (connection, message) => Seats.Leave(connection, message, MessageTypeID.S_MGDH_GAME_LEAVESEAT, new SlotGameLeaveResponse()));
        }
    }
}
