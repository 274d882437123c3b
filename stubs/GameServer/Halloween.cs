// The stand-in for the game's server: the Halloween slot's seats and records. The client sends no
// spin of this game, so its machines are sat at (the seat check answers with the seat,
// SSlot3X3HalloweenSeatVerifyResponse), left (C_HALLOWEEN_GAME_LEAVESEAT) and their records read
// (C_HALLOWEEN_HISTORY_RECORD_REQUEST: the machine's days and its spins between bonus games).
namespace GameServer
{
    public static class Halloween
    {
        public const string GAME = "HALLOWEEN";

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, (connection, machine) => new SSlot3X3HalloweenSeatVerifyResponse());
            server.On(MessageTypeID.C_HALLOWEEN_GAME_LEAVESEAT, (connection, message) => Seats.Leave(connection, message, MessageTypeID.S_HALLOWEEN_GAME_LEAVESEAT, new SlotGameLeaveResponse()));
            server.On(MessageTypeID.C_HALLOWEEN_HISTORY_RECORD_REQUEST, (connection, message) => Seats.SendRecord(connection, GAME, MessageTypeID.S_HALLOWEEN_HISTORY_RECORD_RESPONSE));
        }
    }
}
