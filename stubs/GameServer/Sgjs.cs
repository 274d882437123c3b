// The stand-in for the game's server: the SGJS slot's seats. The client sends no spin of this game
// (its screen file is not part of it), so its machines are sat at (the seat check answers with the
// seat, SSgjsGameSeatVerifyResult) and left (C_SGJS_GAME_LEAVESEAT_REQUEST) only.
namespace GameServer
{
    public static class Sgjs
    {
        public const string GAME = "SGJS";

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, (connection, machine) => new SSgjsGameSeatVerifyResult());
            server.On(MessageTypeID.C_SGJS_GAME_LEAVESEAT_REQUEST, (connection, message) => Seats.Leave(connection, message, MessageTypeID.S_SGJS_GAME_LEAVESEAT_RESULT, new SlotGameLeaveResponse()));
        }
    }
}
