// The stand-in for the game's server: the LNSN slot. The screen is 25 cells, five a reel (cell =
// reel * 5 + row); the reels show 3, 4, 5, 4 and 3 rows (LNSNGameData's grid) and the cells
// below are 0. Symbols (LNSN_SMB) are drawn with System.Random: 1 the wild (on reels 2 to 5),
// 2 to 10 pay, 11 the bonus. Each reel has its dragon, which turns the whole reel wild now and
// then (LNSNDragonInfo.showild). It pays by ways, as LNSNNormalState shows them: a symbol on the
// first reels in a row from the left, the wild and a dragon's reel standing in for it, at least
// 3 reels; the way pays its symbol's pay for the reels reached, times the cells that match on
// each of those reels, times the bet count, and covers all its cells. Three bonus symbols or more
// start the bonus game (LNSNBonusState): a reel layout (BOUNS_333, BOUNS_343 or BOUNS_345) and
// BONUS_ROUNDS rounds, each a screen of that layout with its dragons and ways, paid the same way.
// The bet is the bet count times ONE_BET_MONEY (LnsnUI.ONE_BET_MONEY). The machine's record
// (C_LNSN_HISTORY_DATA, the slot menu's) gives its days and its spins between bonus games.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class SpinLnsn
    {
        public const string GAME = "LNSN";
        public const int REELS = 5;
        public const int REEL_CELLS = 5;
        public const int ONE_BET_MONEY = 100;
        public const int BET_MAX = 20;
        public const int BONUS_ROUNDS = 5;

        private const int WILD = (int)LNSN_SMB.WILD;
        private const int BONUS = (int)LNSN_SMB.BONUS;

        /// <summary>
        /// One in DRAGON_WILD dragons turns its reel wild.
        /// </summary>
        private const int DRAGON_WILD = 25;

        private static readonly int[] s_normalRows = { 3, 4, 5, 4, 3 };

        /// <summary>
        /// The bonus game's layouts and their rows.
        /// </summary>
        private static readonly string[] s_bonusTypes = { "BOUNS_333", "BOUNS_343", "BOUNS_345" };
        private static readonly int[][] s_bonusRows = { new[] { 3, 3, 3, 3, 3 }, new[] { 3, 4, 3, 4, 3 }, new[] { 3, 4, 5, 4, 3 } };

        /// <summary>
        /// The weight of each symbol (1 to 11) in a cell's draw.
        /// </summary>
        private static readonly int[] s_weights = { 0, 3, 4, 5, 6, 8, 9, 10, 11, 12, 13, 3 };

        /// <summary>
        /// The pay of a way of each symbol (2 to 10) for 3, 4 and 5 reels, a bet count each.
        /// </summary>
        private static readonly int[][] s_pays =
        {
            null, null,
            new[] { 40, 100, 300 }, new[] { 30, 80, 200 }, new[] { 25, 60, 150 },
            new[] { 15, 40, 100 }, new[] { 12, 30, 80 }, new[] { 10, 25, 60 },
            new[] { 8, 20, 50 }, new[] { 6, 15, 40 }, new[] { 5, 12, 30 },
        };

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify);
            server.On(MessageTypeID.C_LNSN_SLOT_SPIN, Spin);
            server.On(MessageTypeID.C_LNSN_HISTORY_DATA, (connection, message) => Seats.SendRecord(connection, GAME, MessageTypeID.S_LNSN_HISTORY_DATA));
        }

        /// <summary>
        /// The machine's last screen and its dragons (kept as the machine's state).
        /// </summary>
        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            SLNSNDoSeatVerifyResponse response = Seats.ScreenVerify(new SLNSNDoSeatVerifyResponse(), machine, () =>
            {
                machine.State = Dragons(connection.World.Random);
                return Screen(connection.World.Random, s_normalRows);
            });
            if (machine != null)
                response.setDragon((List<LNSNDragonInfo>)machine.State);
            return response;
        }

        private static List<int> Screen(Random random, int[] rows)
        {
            List<int> screen = new List<int>();
            for (int reel = 0; reel < REELS; reel++)
            {
                for (int row = 0; row < REEL_CELLS; row++)
                    screen.Add(row < rows[reel] ? Seats.Draw(random, s_weights, reel == 0 ? WILD : 0) : 0);
            }
            return screen;
        }

        private static List<LNSNDragonInfo> Dragons(Random random)
        {
            List<LNSNDragonInfo> dragons = new List<LNSNDragonInfo>();
            for (int reel = 0; reel < REELS; reel++)
            {
                LNSNDragonInfo dragon = new LNSNDragonInfo();
                dragon.wheelidx = reel;
                dragon.showild = reel > 0 && random.Next(DRAGON_WILD) == 0;
                dragons.Add(dragon);
            }
            return dragons;
        }

        /// <summary>
        /// The ways of a screen with its dragons, one a symbol.
        /// </summary>
        private static List<LNSNBingoWay> Ways(List<int> screen, List<LNSNDragonInfo> dragons, int betCount)
        {
            List<LNSNBingoWay> ways = new List<LNSNBingoWay>();
            for (int symbol = 2; symbol < BONUS; symbol++)
            {
                List<int> cells = new List<int>();
                int reels = 0;
                int count = 1;
                for (int reel = 0; reel < REELS; reel++)
                {
                    bool wildReel = dragons[reel].showild;
                    int matched = 0;
                    for (int row = 0; row < REEL_CELLS; row++)
                    {
                        int cell = reel * REEL_CELLS + row;
                        if (screen[cell] != 0 && (wildReel || screen[cell] == symbol || screen[cell] == WILD))
                        {
                            cells.Add(cell);
                            matched++;
                        }
                    }
                    if (matched == 0)
                        break;
                    reels++;
                    count *= matched;
                }
                if (reels < 3)
                    continue;
                LNSNBingoWay way = new LNSNBingoWay();
                way.symbolid = symbol;
                way.screenidx = cells;
                way.score = s_pays[symbol][reels - 3] * count * betCount;
                ways.Add(way);
            }
            return ways;
        }

        private static int Score(List<LNSNBingoWay> ways)
        {
            int score = 0;
            foreach (LNSNBingoWay way in ways)
                score += way.score;
            return score;
        }

        private static LNSNBounsResult BonusGame(Random random, int betCount)
        {
            LNSNBounsResult bonus = new LNSNBounsResult();
            int type = random.Next(s_bonusTypes.Length);
            bonus.bounstype = s_bonusTypes[type];
            for (int round = 0; round < BONUS_ROUNDS; round++)
            {
                LNSNBounsData data = new LNSNBounsData();
                data.screen = Screen(random, s_bonusRows[type]);
                data.dragon = Dragons(random);
                data.way = Ways(data.screen, data.dragon, betCount);
                data.score = Score(data.way);
                bonus.freegame.Add(data);
            }
            return bonus;
        }

        private static void Spin(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CLNSNSpinRequest request = (CLNSNSpinRequest)message;
            SLNSNSpinResponse response = new SLNSNSpinResponse();
            int betCount = request.getBetcount();
            decimal bet = (decimal)betCount * ONE_BET_MONEY;
            Machine machine;
            response.setErrorCode(Seats.StartSpin(connection, me, GAME, betCount, BET_MAX, bet, true, out machine));
            if (response.getErrorCode() != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_LNSN_SLOT_SPIN, response);
                return;
            }

            Random random = connection.World.Random;
            List<int> screen = Screen(random, s_normalRows);
            List<LNSNDragonInfo> dragons = Dragons(random);
            List<LNSNBingoWay> ways = Ways(screen, dragons, betCount);
            int bonusSymbols = screen.FindAll(s => s == BONUS).Count;
            LNSNBounsResult bonus = bonusSymbols >= 3 ? BonusGame(random, betCount) : null;
            int win = Score(ways);
            if (bonus != null)
            {
                foreach (LNSNBounsData round in bonus.freegame)
                    win += round.score;
            }

            machine.Symbols = screen;
            machine.State = dragons;
            machine.Record(bet, win, bonus != null);
            response.setScreensymbol(screen);
            response.setDragon(dragons);
            response.setWay(ways);
            response.setBouns(bonus);
            response.setScore(win);
            response.setUnfullCount(machine.UnfullCount);
            response.setHistory(new List<SimpleHistoryData> { Seats.SimpleDay(machine.Days[0]) });
            response.setUnopen(machine.Unopen());
            connection.Send(MessageTypeID.S_LNSN_SLOT_SPIN, response);
            Seats.PayWin(connection, me, machine, bet, win);
            Seats.TellHistory(connection, machine);
        }
    }
}
