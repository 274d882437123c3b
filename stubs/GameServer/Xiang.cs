// The stand-in for the game's server: the Xiang (KOWC) slot. The screen is 15 cells, one a reel
// of XiangSlotMechine, each a symbol 1 to SYMBOLS drawn with System.Random. The rule: a symbol on
// WIN_CELLS cells or more wins, its cells play, and it pays the bet for each of its cells past
// WIN_CELLS - 1; one on BONUS_CELLS cells or more counts as the machine's bonus. The bet is the bet
// count (1 to BET_MAX) times ONE_BET_MONEY (SlotMenu.oneBetMoney in the screen). The seat check
// gives the machine's 15 symbols and its spins since the last bonus; the record
// (C_KOWC_HISTORY_DATA) gives the machine's days and its spins between bonuses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class Xiang
    {
        public const string GAME = "KOWC";
        public const int CELLS = 15;
        public const int SYMBOLS = 11;
        public const int WIN_CELLS = 4;
        public const int BONUS_CELLS = 5;
        public const int ONE_BET_MONEY = 100;
        public const int BET_MAX = 20;

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify);
            server.On(MessageTypeID.C_KOWC_SLOT_SPIN, Spin);
            server.On(MessageTypeID.C_KOWC_HISTORY_DATA, History);
        }

        private static List<int> Screen(Random random)
        {
            return Enumerable.Range(0, CELLS).Select(cell => random.Next(1, SYMBOLS + 1)).ToList();
        }

        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            return Seats.ScreenVerify(new SlotGameDoSeatVerifyResponse(), machine, () => Screen(connection.World.Random));
        }

        private static void Spin(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CKOWCSpinRequest request = (CKOWCSpinRequest)message;
            SKOWCSpinResponse response = new SKOWCSpinResponse();
            int betCount = request.getBetcount();
            decimal bet = (decimal)betCount * ONE_BET_MONEY;
            Machine machine;
            response.setErrorCode(Seats.StartSpin(connection, me, GAME, betCount, BET_MAX, bet, true, out machine));
            if (response.getErrorCode() != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_KOWC_SLOT_SPIN, response);
                return;
            }

            List<int> screen = Screen(connection.World.Random);
            List<int> winReels = new List<int>();
            int win = 0;
            bool bonus = false;
            foreach (IGrouping<int, int> symbol in Enumerable.Range(0, CELLS).GroupBy(cell => screen[cell]))
            {
                int count = symbol.Count();
                if (count < WIN_CELLS)
                    continue;
                winReels.AddRange(symbol);
                win += (int)bet * (count - WIN_CELLS + 1);
                bonus |= count >= BONUS_CELLS;
            }
            winReels.Sort();

            machine.Symbols = screen;
            machine.Record(bet, win, bonus);
            response.setSymbol(screen);
            response.setWinReels(winReels);
            response.setScore(win);
            connection.Send(MessageTypeID.S_KOWC_SLOT_SPIN, response);
            Seats.PayWin(connection, me, machine, bet, win);
            Seats.TellHistory(connection, machine);
        }

        /// <summary>
        /// The days of the machine that the character sits at, newest first, and its counts of spins
        /// between bonuses, the current one first.
        /// </summary>
        private static void History(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SKOWCHistoryDataResponse response = new SKOWCHistoryDataResponse();
            Machine machine = Seats.SeatOf(me);
            if (machine == null || machine.Game != GAME)
            {
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
                connection.Send(MessageTypeID.S_KOWC_HISTORY_DATA, response);
                return;
            }
            response.setErrorCode(Errors.SUCCESS);
            response.setHistory(machine.Days.ConvertAll(day =>
            {
                SimpleHistoryData simple = Seats.SimpleDay(day);
                return new KOWCDayHistory(simple.time, day.Bonus, day.Spins, day.TotalBet, day.Payout);
            }));
            response.setUnopen(machine.Unopen());
            connection.Send(MessageTypeID.S_KOWC_HISTORY_DATA, response);
        }
    }
}
