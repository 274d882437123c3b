// The stand-in for the game's server: the Xiang (KOWC) slot's seats. The client names no spin or
// record request of this game, so its machines are sat at and left only; the seat check gives
// the machine's 15 cells (3 rows of 5 reels, symbols 1 to SYMBOLS drawn with System.Random) and
// its spins since the last bonus.
using System.Linq;

namespace GameServer
{
    public static class Xiang
    {
        public const string GAME = "KOWC";
        public const int CELLS = 15;
        public const int SYMBOLS = 11;

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify);
        }

        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            return Seats.ScreenVerify(new SlotGameDoSeatVerifyResponse(), machine,
                () => Enumerable.Range(0, CELLS).Select(cell => connection.World.Random.Next(1, SYMBOLS + 1)).ToList());
        }
    }
}
