// The stand-in for the game's server: the Magic slot. The screen is the 18 cells that
// MagicGameNetwork's Response.order lays out: three rows of five cells from the top (cells 0-4,
// 5-9, 10-14) and a last row at columns 0, 2 and 4 (cells 15-17). Symbols are drawn with
// System.Random: 1 to 10 pay, 11 is the wild that stands in for any of them. It pays by lines, as
// the client reads them (MAGICBingoLine: the line's id, its cells from the left and how many of
// them make the win): a line wins with the same symbol (or the wild) on its first 3, 4 or 5
// cells, paying its symbol's pay for that count times the bet count. The bet is the bet count
// times ONE_BET_MONEY. The machine's seat check gives its last screen; its record
// (C_MAGIC_HISTORY_DATA, the slot menu's) its days and its spins between bonus games.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class SpinMagic
    {
        public const string GAME = "MAGIC";
        public const int CELLS = 18;
        public const int ONE_BET_MONEY = 100;
        public const int BET_MAX = 20;

        private const int WILD = 11;

        /// <summary>
        /// The lines, each five cells from the left column to the right one.
        /// </summary>
        private static readonly int[][] s_lines =
        {
            new[] { 0, 1, 2, 3, 4 },
            new[] { 5, 6, 7, 8, 9 },
            new[] { 10, 11, 12, 13, 14 },
            new[] { 0, 6, 12, 8, 4 },
            new[] { 10, 6, 2, 8, 14 },
            new[] { 5, 1, 7, 3, 9 },
            new[] { 5, 11, 7, 13, 9 },
            new[] { 15, 11, 16, 13, 17 },
            new[] { 0, 1, 7, 3, 4 },
        };

        /// <summary>
        /// The weight of each symbol (1 to 11) in a cell's draw.
        /// </summary>
        private static readonly int[] s_weights = { 0, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 3 };

        /// <summary>
        /// The pay of each symbol (1 to 10) for 3, 4 and 5 cells, a bet count each.
        /// </summary>
        private static readonly int[][] s_pays =
        {
            null,
            new[] { 1400, 5600, 28000 }, new[] { 840, 3500, 14000 }, new[] { 700, 2800, 10500 }, new[] { 560, 2100, 7000 },
            new[] { 420, 1400, 5600 }, new[] { 280, 1120, 4200 }, new[] { 210, 840, 2800 }, new[] { 140, 560, 2100 },
            new[] { 112, 420, 1680 }, new[] { 70, 280, 1400 },
        };

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify);
            server.On(MessageTypeID.C_MAGIC_SLOT_SPIN, Spin);
            server.On(MessageTypeID.C_MAGIC_HISTORY_DATA, (connection, message) => Seats.SendRecord(connection, GAME, MessageTypeID.S_MAGIC_HISTORY_DATA));
        }

        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            return Seats.ScreenVerify(new SlotGameDoSeatVerifyResponse(), machine, () => Screen(connection.World.Random));
        }

        private static List<int> Screen(Random random)
        {
            List<int> screen = new List<int>();
            for (int cell = 0; cell < CELLS; cell++)
                screen.Add(Seats.Draw(random, s_weights, 0));
            return screen;
        }

        /// <summary>
        /// The winning lines of a screen; null when none wins.
        /// </summary>
        private static MAGICLineResult Lines(List<int> screen, int betCount)
        {
            MAGICLineResult result = new MAGICLineResult();
            for (int id = 0; id < s_lines.Length; id++)
            {
                int[] cells = s_lines[id];
                // The line's symbol: its first cell that is not the wild (a line of wilds pays as
                // the top symbol).
                int symbol = 1;
                foreach (int cell in cells)
                {
                    if (screen[cell] != WILD)
                    {
                        symbol = screen[cell];
                        break;
                    }
                }
                int count = 0;
                while (count < cells.Length && (screen[cells[count]] == symbol || screen[cells[count]] == WILD))
                    count++;
                if (count < 3)
                    continue;
                MAGICBingoLine line = new MAGICBingoLine();
                line.lineid = id;
                line.screenidx = new List<int>(cells);
                line.count = count;
                result.lines.Add(line);
                result.totalscore += s_pays[symbol][count - 3] * betCount;
            }
            return result.lines.Count == 0 ? null : result;
        }

        private static void Spin(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CMAGICSpinRequest request = (CMAGICSpinRequest)message;
            SMAGICSpinResponse response = new SMAGICSpinResponse();
            int betCount = request.getBetcount();
            decimal bet = (decimal)betCount * ONE_BET_MONEY;
            Machine machine;
            response.setErrorCode(Seats.StartSpin(connection, me, GAME, betCount, BET_MAX, bet, true, out machine));
            if (response.getErrorCode() != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_MAGIC_SLOT_SPIN, response);
                return;
            }

            List<int> screen = Screen(connection.World.Random);
            MAGICLineResult lines = Lines(screen, betCount);
            int win = lines == null ? 0 : lines.totalscore;
            machine.Symbols = screen;
            machine.Record(bet, win, false);
            response.setScreensymbol(screen);
            response.setLine(lines);
            response.setScore(win.ToString());
            response.setUnfullCount(machine.UnfullCount);
            response.setHistory(new List<SimpleHistoryData> { Seats.SimpleDay(machine.Days[0]) });
            response.setUnopen(machine.Unopen());
            connection.Send(MessageTypeID.S_MAGIC_SLOT_SPIN, response);
            Seats.PayWin(connection, me, machine, bet, win);
            Seats.TellHistory(connection, machine);
        }
    }
}
