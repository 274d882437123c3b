// The stand-in for the game's server: the Magic slot. The screen is the 18 cells that
// MagicGameNetwork's Response.order lays out: three rows of five cells from the top (cells 0-4,
// 5-9, 10-14) and a last row at columns 0, 2 and 4 (cells 15-17). Symbols are drawn with
// System.Random: 1 to 10 pay, 11 is the wild that stands in for any of them. It pays by lines, as
// the client reads them (MAGICBingoLine: the line's id, its cells from the left and how many of
// them make the win): a line wins with the same symbol (or the wild) on its first 3, 4 or 5
// cells, paying its symbol's pay for that count times the bet count. 13, the bonus symbol, is drawn
// on the odd reels (1 and 3) only; one on each of them starts a bonus game, one of A to D drawn
// with equal chance, whose money adds to the lines': A, the wild round, a screen of its own (no
// bonus symbol) on which each bonus symbol's wild cube turns a drawn cell wild, paying its lines;
// B, a pick of five crystals; C, three picks of five and a final pick of five, of money or a
// multiplier (2 or 3) of the picks' sum; D, the magic number, nine boxes opened in a drawn order
// (three multipliers lighting X2, X3, X5 in turn, three empty, three prizes) up to the first prize,
// which pays times the last multiplier lit. The money on offer is the bet count times s_picks,
// s_finals and s_prizes. The bet is the bet count times ONE_BET_MONEY. The machine's seat check
// gives its last screen; its record (C_MAGIC_HISTORY_DATA, the slot menu's) its days and its spins
// between bonus games.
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
        private const int BONUS = 13;
        private const int PICKS = 5;
        private const int C_ROUNDS = 3;

        private static readonly int[] s_picks = { 50, 100, 200, 500, 1000 };
        private static readonly int[] s_finals = { -2, -3, 500, 1000, 2000 };
        private static readonly int[] s_prizes = { -1, -1, -1, 0, 0, 0, 200, 500, 1000 };
        private static readonly List<int> s_multiples = new List<int> { 2, 3, 5 };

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
        /// The weight of each symbol (1 to 13) in a cell's draw.
        /// </summary>
        private static readonly int[] s_weights = { 0, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 10, 0, 30 };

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
            return Seats.ScreenVerify(new SlotGameDoSeatVerifyResponse(), machine, () => Screen(connection.World.Random, false));
        }

        /// <summary>
        /// Whether a cell is on reel 1 or 3 (cells 15 to 17 are on the even reels).
        /// </summary>
        private static bool OddReel(int cell)
        {
            return cell < 15 && cell % 5 % 2 == 1;
        }

        private static List<int> Screen(Random random, bool noBonus)
        {
            List<int> screen = new List<int>();
            for (int cell = 0; cell < CELLS; cell++)
                screen.Add(Seats.Draw(random, s_weights, noBonus || !OddReel(cell) ? BONUS : 0));
            return screen;
        }

        /// <summary>
        /// The values in a drawn order, each a bet count (a negative one stays as it is).
        /// </summary>
        private static List<int> Shuffled(Random random, int[] values, int betCount)
        {
            List<int> list = new List<int>();
            foreach (int value in values)
                list.Insert(random.Next(list.Count + 1), value > 0 ? value * betCount : value);
            return list;
        }

        /// <summary>
        /// The bonus game that a screen with a bonus symbol on reels 1 and 3 starts, and its money.
        /// </summary>
        private static MAGICBounsResult Bonus(Random random, List<int> screen, int betCount, out int win)
        {
            MAGICBounsResult bonus = new MAGICBounsResult();
            switch (random.Next(4))
            {
                case 0:
                    bonus.bonusA = new MAGICBonusAData();
                    List<int> cubes = new List<int>();
                    for (int cell = 0; cell < CELLS; cell++)
                        if (screen[cell] == BONUS && !cubes.Exists(c => c % 5 == cell % 5))
                            cubes.Add(cell);
                    List<int> wildScreen = Screen(random, true);
                    List<int> wilds = new List<int>();
                    while (wilds.Count < cubes.Count)
                    {
                        int cell = random.Next(CELLS);
                        if (!wilds.Contains(cell))
                            wilds.Add(cell);
                        wildScreen[cell] = WILD;
                    }
                    MAGICLineResult lines = Lines(wildScreen, betCount);
                    bonus.bonusA.setScreen(wildScreen);
                    bonus.bonusA.setWild(cubes);
                    bonus.bonusA.setBonusWildIdxList(wilds);
                    bonus.bonusA.setLineResult(lines);
                    win = lines == null ? 0 : lines.totalscore;
                    break;
                case 1:
                    bonus.bonusB = new MAGICBonusBData();
                    List<int> crystals = Shuffled(random, s_picks, betCount);
                    bonus.bonusB.setSelectMoney(win = crystals[0]);
                    bonus.bonusB.setOtherMoneys(crystals.GetRange(1, PICKS - 1));
                    break;
                case 2:
                    MAGICBonusCData c = bonus.bonusC = new MAGICBonusCData();
                    c.setResultList(new List<MAGICBonusCResult>());
                    int sum = 0;
                    for (int round = 0; round < C_ROUNDS; round++)
                    {
                        List<int> picks = Shuffled(random, s_picks, betCount);
                        MAGICBonusCResult result = new MAGICBonusCResult();
                        result.setSelectMoney(picks[0]);
                        result.setOtherMoneys(picks.GetRange(1, PICKS - 1));
                        c.getResultList().Add(result);
                        sum += picks[0];
                    }
                    List<MAGICBonusCFinalResult> finals = Shuffled(random, s_finals, betCount).ConvertAll(v =>
                    {
                        MAGICBonusCFinalResult final = new MAGICBonusCFinalResult();
                        final.setMultiple(v < 0);
                        final.setValue(Math.Abs(v));
                        return final;
                    });
                    c.setFinalSelect(finals[0]);
                    c.setFinalOtherList(finals.GetRange(1, PICKS - 1));
                    c.setTotalScore(win = finals[0].isMultiple() ? sum * finals[0].getValue() : sum + finals[0].getValue());
                    break;
                default:
                    bonus.bonusD = new MAGICBonusDData();
                    List<int> boxes = Shuffled(random, s_prizes, betCount);
                    int prize = boxes.Find(b => b > 0);
                    int lit = boxes.GetRange(0, boxes.IndexOf(prize)).FindAll(b => b < 0).Count;
                    bonus.bonusD.setMultipleList(s_multiples);
                    bonus.bonusD.setResultList(boxes);
                    bonus.bonusD.setTotalScore(win = lit == 0 ? prize : prize * s_multiples[lit - 1]);
                    break;
            }
            return bonus;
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
                if (count < 3 || symbol == BONUS)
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

            Random random = connection.World.Random;
            List<int> screen = Screen(random, false);
            MAGICLineResult lines = Lines(screen, betCount);
            int win = lines == null ? 0 : lines.totalscore;
            MAGICBounsResult bonus = null;
            int bonusWin = 0;
            if (screen.IndexOf(BONUS) % 5 != screen.LastIndexOf(BONUS) % 5)
                bonus = Bonus(random, screen, betCount, out bonusWin);
            win += bonusWin;
            machine.Symbols = screen;
            machine.Record(bet, win, bonus != null);
            response.setScreensymbol(screen);
            response.setLine(lines);
            response.setBouns(bonus);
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
