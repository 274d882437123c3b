// The stand-in for the game's server: the Warship slot. The screen is 5 reels of 6 cells (cell =
// reel * 6 + row, from the top), symbols drawn with System.Random: 1 to 11 pay, 20 is the wild
// that stands in for them, 21 the scatter (the ids that WarshipSlotMachine shows). Two farms,
// each on three rows (the row the client sends, 0 to 3), are played with the spin's bet. It pays
// by lines, both ways, as WarshipGameMain draws them: each farm's LINES rows run across its
// three rows, and a line wins with the same symbol (or the wild) on its first 3, 4 or 5 reels from
// the left, or else from the right, paying its symbol's pay for that count times the bet count;
// the left lines come first in the reply (leftLineCount of them), each as the cells of its win.
// Three scatters or more in one farm pay SCATTER_PAYS times the bet's money and count as the
// machine's bonus. The bet is the bet count times ONE_BET_MONEY (SlotMenu.oneBetMoney in the
// Warship screen). The record (C_WARSHIP_HISTORY_DATA, the slot menu's) gives the machine's days
// and its spins between bonus games. Each spin's farm rows and winning lines are printed.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class SpinWarship
    {
        public const string GAME = "WARSHIP";
        public const int REELS = 5;
        public const int ROWS = 6;
        public const int FARM_ROWS = 3;
        public const int ONE_BET_MONEY = 100;
        public const int BET_MAX = 20;

        private const int WILD = 20;
        private const int SCATTER = 21;

        /// <summary>
        /// The lines of a farm: for each reel, the row within the farm.
        /// </summary>
        private static readonly int[][] s_lines =
        {
            new[] { 0, 0, 0, 0, 0 },
            new[] { 1, 1, 1, 1, 1 },
            new[] { 2, 2, 2, 2, 2 },
            new[] { 0, 1, 2, 1, 0 },
            new[] { 2, 1, 0, 1, 2 },
        };

        /// <summary>
        /// The weight of each symbol in a cell's draw (1 to 11, the wild, the scatter).
        /// </summary>
        private static readonly int[] s_symbols = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, WILD, SCATTER };
        private static readonly int[] s_weights = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 2, 3 };

        /// <summary>
        /// The pay of each symbol (1 to 11) for 3, 4 and 5 reels, a bet count each.
        /// </summary>
        private static readonly int[][] s_pays =
        {
            null,
            new[] { 900, 3600, 18000 }, new[] { 720, 2700, 10800 }, new[] { 540, 1800, 7200 },
            new[] { 450, 1440, 5400 }, new[] { 360, 1080, 3600 }, new[] { 270, 900, 2700 },
            new[] { 180, 720, 2160 }, new[] { 144, 540, 1800 }, new[] { 108, 450, 1440 },
            new[] { 90, 360, 1080 }, new[] { 72, 270, 900 },
        };

        /// <summary>
        /// What 3, 4 and 5 or more scatters in a farm pay, in times the bet's money.
        /// </summary>
        private static readonly int[] s_scatterPays = { 5, 20, 50 };

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify);
            server.On(MessageTypeID.C_WARSHIP_SPIN, Spin);
            server.On(MessageTypeID.C_WARSHIP_HISTORY_DATA, (connection, message) => Seats.SendRecord(connection, GAME, MessageTypeID.S_WARSHIP_HISTORY_DATA));
        }

        /// <summary>
        /// The farms' rows of the machine's last bet, kept as its state.
        /// </summary>
        private static List<int> LastFarms(Machine machine)
        {
            return machine.State as List<int>;
        }

        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            SWARSHIPDoSeatVerifyResponse response = new SWARSHIPDoSeatVerifyResponse();
            if (machine == null)
                return response;
            if (machine.Symbols == null)
                machine.Symbols = Screen(connection.World.Random);
            response.setSymbol(new List<int>(machine.Symbols));
            response.setUnfull(machine.UnfullCount);
            response.setLastBetFrames(LastFarms(machine));
            return response;
        }

        private static List<int> Screen(Random random)
        {
            int total = 0;
            foreach (int weight in s_weights)
                total += weight;
            List<int> screen = new List<int>();
            for (int cell = 0; cell < REELS * ROWS; cell++)
            {
                int pick = random.Next(total);
                int i = 0;
                while (pick >= s_weights[i])
                    pick -= s_weights[i++];
                screen.Add(s_symbols[i]);
            }
            return screen;
        }

        /// <summary>
        /// The winning run of cells along a line read in the given order of reels (the cells of
        /// its first count reels); null when fewer than 3 match. The symbol it pays is given out.
        /// </summary>
        private static List<int> Run(List<int> screen, int[] cells, out int symbol)
        {
            symbol = 1;
            foreach (int cell in cells)
            {
                if (screen[cell] != WILD)
                {
                    symbol = screen[cell];
                    break;
                }
            }
            if (symbol == SCATTER)
                return null;
            int count = 0;
            while (count < cells.Length && (screen[cells[count]] == symbol || screen[cells[count]] == WILD))
                count++;
            if (count < 3)
                return null;
            List<int> run = new List<int>();
            for (int i = 0; i < count; i++)
                run.Add(cells[i]);
            return run;
        }

        private static void Spin(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CWARSHIPSpinRequest request = (CWARSHIPSpinRequest)message;
            SWARSHIPSpinResponse response = new SWARSHIPSpinResponse();
            int betCount = request.getBetcount();
            decimal bet = (decimal)betCount * ONE_BET_MONEY;
            List<int> farms = request.getFarms();
            Machine machine;
            response.setErrorCode(Seats.StartSpin(connection, me, GAME, betCount, BET_MAX, bet, !(farms == null || farms.Count != 2 || farms.Exists(f => f < 0 || f > ROWS - FARM_ROWS)), out machine));
            if (response.getErrorCode() != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_WARSHIP_SPIN, response);
                return;
            }

            List<int> screen = Screen(connection.World.Random);
            List<List<int>> leftLines = new List<List<int>>();
            List<List<int>> rightLines = new List<List<int>>();
            int win = 0;
            bool bonus = false;
            foreach (int farm in farms)
            {
                foreach (int[] line in s_lines)
                {
                    int[] cells = new int[REELS];
                    for (int reel = 0; reel < REELS; reel++)
                        cells[reel] = reel * ROWS + farm + line[reel];
                    int symbol;
                    List<int> run = Run(screen, cells, out symbol);
                    if (run != null)
                    {
                        leftLines.Add(run);
                        win += s_pays[symbol][run.Count - 3] * betCount;
                    }
                    if (run != null && run.Count == REELS)
                        continue;
                    int[] reversed = (int[])cells.Clone();
                    Array.Reverse(reversed);
                    run = Run(screen, reversed, out symbol);
                    if (run != null)
                    {
                        run.Reverse();
                        rightLines.Add(run);
                        win += s_pays[symbol][run.Count - 3] * betCount;
                    }
                }
                int scatters = 0;
                for (int reel = 0; reel < REELS; reel++)
                {
                    for (int row = farm; row < farm + FARM_ROWS; row++)
                    {
                        if (screen[reel * ROWS + row] == SCATTER)
                            scatters++;
                    }
                }
                if (scatters >= 3)
                {
                    win += (int)bet * s_scatterPays[Math.Min(scatters, 5) - 3];
                    bonus = true;
                }
            }

            machine.Symbols = screen;
            machine.State = new List<int>(farms);
            machine.Record(bet, win, bonus);
            List<List<int>> lines = new List<List<int>>(leftLines);
            lines.AddRange(rightLines);
            Server.Log(me.Name + " spins WARSHIP with the farms on rows " + string.Join(", ", farms) + ": lines (reel/row) "
                + (lines.Count == 0 ? "none" : string.Join("; ", lines.ConvertAll(l => string.Join(" ", l.ConvertAll(c => c / ROWS + "/" + c % ROWS))))) + ", win " + win);
            response.setSymbol(screen);
            response.setWinLines(lines);
            response.setLeftLineCount(leftLines.Count);
            response.setScore(win);
            response.setUnfull(machine.UnfullCount);
            response.setHistory(new List<SimpleHistoryData> { Seats.SimpleDay(machine.Days[0]) });
            response.setUnopen(machine.Unopen());
            connection.Send(MessageTypeID.S_WARSHIP_SPIN, response);
            Seats.PayWin(connection, me, machine, bet, win);
            Seats.TellHistory(connection, machine);
        }
    }
}
