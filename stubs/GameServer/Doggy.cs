// The stand-in for the game's server: the Doggy slot's seats. The client names no spin or record
// request of this game (its screen file is not part of it), so its machines are sat at and left
// (the shared C_SLOT_GAMELEAVE) only; the seat check gives the machine's spins since its last
// bonus.
namespace GameServer
{
    public static class Doggy
    {
        public const string GAME = "DOGGY";

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify);
        }

        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            SlotGameDoSeatVerifyResponse response = new SlotGameDoSeatVerifyResponse();
            if (machine != null)
                response.setUnfull(machine.UnfullCount);
            return response;
        }
    }
}
