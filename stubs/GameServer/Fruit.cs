// The stand-in for the game's server: the Fruit slot's seats. The client sends no spin of this
// game (its request class has no message id), so its machines are sat at and left (C_FRUIT_LEAVE)
// only; the seat check gives the machine's 15 cells (symbols 1 to SYMBOLS drawn with
// System.Random) and its spins since the last bonus.
using System.Linq;

namespace GameServer
{
    public static class Fruit
    {
        public const string GAME = "FRUIT";
        public const int CELLS = 15;
        public const int SYMBOLS = 9;

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify);
            server.On(MessageTypeID.C_FRUIT_LEAVE, (connection, message) => Seats.Leave(connection, message, MessageTypeID.S_FRUIT_LEAVE, new SFruitLeaveResponse()));
        }

        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            return Seats.ScreenVerify(new SlotGameDoSeatVerifyResponse(), machine,
                () => Enumerable.Range(0, CELLS).Select(cell => connection.World.Random.Next(1, SYMBOLS + 1)).ToList());
        }
    }
}
