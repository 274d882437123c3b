// The stand-in for the game's server: the ZCJB slot. The screen is 5 reels of 4 cells (cell =
// reel * 4 + row, from the top), symbols 1 to 13 drawn with System.Random: 1 the god, 2 to 11 the
// paying symbols, 12 the bless (a wild, on reels 2 to 5 only), 13 the coin. It pays by ways, as
// ZcjbScene shows them: a symbol on the first reels in a row, from the left, with the bless
// standing in for it, at least 3 reels; the way pays its symbol's pay for the reels reached,
// times the cells that match on each of those reels, times the bet count, and is shown on all its
// cells. Three coins or more anywhere give free games (5, 8 or 10 for 3, 4, 5 and more coins);
// in a free game each bless is a multiplying wild (1 to 3) and the free game's ways are multiplied
// by every one of them, and two coins or more give RETRIGGER more free games. The bet is the bet
// count times ONE_BET_MONEY (SlotBetControllerWitchCard(20, 100) in ZcjbScene). A spin leaves its
// auto play settings on the machine, whose rounds left go on offline by the same rule (Seats.PlayOffline).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class SpinZcjb
    {
        public const string GAME = "ZCJB";
        public const int REELS = 5;
        public const int ROWS = 4;
        public const int ONE_BET_MONEY = 100;
        public const int BET_MAX = 20;

        private const int GOD = 1;
        private const int BLESS = 12;
        private const int COIN = 13;
        private const int RETRIGGER = 3;
        private const int MAX_FREE_GAMES = 30;

        /// <summary>
        /// The weight of each symbol (1 to 13) in a cell's draw.
        /// </summary>
        private static readonly int[] s_weights = { 0, 3, 6, 6, 6, 8, 8, 8, 10, 10, 10, 10, 3, 3 };

        /// <summary>
        /// The pay of a way of each symbol for 3, 4 and 5 reels, a bet count each.
        /// </summary>
        private static readonly int[][] s_pays =
        {
            null,
            new[] { 120, 250, 600 },
            new[] { 50, 120, 250 }, new[] { 50, 120, 250 }, new[] { 50, 120, 250 },
            new[] { 25, 60, 150 }, new[] { 25, 60, 150 }, new[] { 25, 60, 150 },
            new[] { 10, 25, 70 }, new[] { 10, 25, 70 }, new[] { 10, 25, 70 }, new[] { 10, 25, 70 },
        };

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify, Offline);
            server.On(MessageTypeID.C_ZCJB_SLOT_SPIN, Spin);
            server.On(MessageTypeID.C_ZCJB_HISTORY_DATA, History);
        }

        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            return Seats.ScreenVerify(new SlotGameDoSeatVerifyResponse(), machine, () => Screen(connection.World.Random));
        }

        private static List<int> Screen(Random random)
        {
            List<int> screen = new List<int>();
            for (int cell = 0; cell < REELS * ROWS; cell++)
                screen.Add(Seats.Draw(random, s_weights, cell / ROWS == 0 ? BLESS : 0));
            return screen;
        }

        /// <summary>
        /// The ways of a screen, one a symbol; null when it pays none.
        /// </summary>
        private static ZCJBWayResult Ways(List<int> screen, int betCount)
        {
            ZCJBWayResult result = new ZCJBWayResult();
            for (int symbol = GOD; symbol < BLESS; symbol++)
            {
                List<int> cells = new List<int>();
                int reels = 0;
                int ways = 1;
                for (int reel = 0; reel < REELS; reel++)
                {
                    int matched = 0;
                    for (int row = 0; row < ROWS; row++)
                    {
                        int cell = reel * ROWS + row;
                        if (screen[cell] == symbol || screen[cell] == BLESS)
                        {
                            cells.Add(cell);
                            matched++;
                        }
                    }
                    if (matched == 0)
                        break;
                    reels++;
                    ways *= matched;
                }
                if (reels < 3)
                    continue;
                ZCJBBingoWay way = new ZCJBBingoWay();
                way.symbolid = symbol;
                way.screenidx = cells;
                way.score = s_pays[symbol][reels - 3] * ways * betCount;
                result.way.Add(way);
                result.totalscore += way.score;
            }
            return result.way.Count == 0 ? null : result;
        }

        private static List<int> Coins(List<int> screen)
        {
            List<int> coins = new List<int>();
            for (int cell = 0; cell < screen.Count; cell++)
            {
                if (screen[cell] == COIN)
                    coins.Add(cell);
            }
            return coins;
        }

        private static ZCJBBounsResult FreeGames(Random random, List<int> coins, int betCount)
        {
            ZCJBBounsResult bonus = new ZCJBBounsResult();
            bonus.screenidx = coins;
            bonus.defreespinCount = coins.Count == 3 ? 5 : coins.Count == 4 ? 8 : 10;
            int left = bonus.defreespinCount;
            while (left > 0 && bonus.freegame.Count < MAX_FREE_GAMES)
            {
                left--;
                ZCJBBounsData game = new ZCJBBounsData();
                game.screen = Screen(random);
                ZCJBWayResult ways = Ways(game.screen, betCount);
                game.way = ways == null ? null : ways.way;
                int mul = 1;
                for (int cell = 0; cell < game.screen.Count; cell++)
                {
                    if (game.screen[cell] != BLESS)
                        continue;
                    ZCJBBounsWildMulData wild = new ZCJBBounsWildMulData();
                    wild.screenidx = cell;
                    wild.mul = random.Next(1, 4);
                    mul *= wild.mul;
                    game.wildmul.Add(wild);
                }
                game.score = ways == null ? 0 : ways.totalscore * mul;
                if (Coins(game.screen).Count >= 2)
                {
                    game.retrigglecount = Math.Min(RETRIGGER, MAX_FREE_GAMES - bonus.freegame.Count - 1 - left);
                    left += game.retrigglecount;
                }
                bonus.freegame.Add(game);
                bonus.totalscore += game.score;
            }
            return bonus;
        }

        /// <summary>
        /// One spin at the machine, recorded on it: the reply's screen, ways, free games and score.
        /// </summary>
        private static SZCJBSpinResponse Round(Random random, Machine machine, int betCount)
        {
            SZCJBSpinResponse response = new SZCJBSpinResponse();
            List<int> screen = Screen(random);
            ZCJBWayResult ways = Ways(screen, betCount);
            List<int> coins = Coins(screen);
            ZCJBBounsResult bonus = coins.Count >= 3 ? FreeGames(random, coins, betCount) : null;
            int win = (ways == null ? 0 : ways.totalscore) + (bonus == null ? 0 : bonus.totalscore);

            machine.Symbols = screen;
            machine.Record((decimal)betCount * ONE_BET_MONEY, win, bonus != null);
            response.setScreensymbol(screen);
            response.setWay(ways);
            response.setBouns(bonus);
            response.setScore(win.ToString());
            return response;
        }

        /// <summary>
        /// A round of the auto play that the machine's player left running offline.
        /// </summary>
        private static decimal Offline(Random random, Machine machine, out bool bonus)
        {
            SZCJBSpinResponse response = Round(random, machine, machine.AutoBetCount);
            bonus = response.getBouns() != null;
            return decimal.Parse(response.getScore());
        }

        private static void Spin(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CZCJBSpinRequest request = (CZCJBSpinRequest)message;
            int betCount = request.getBetcount();
            decimal bet = (decimal)betCount * ONE_BET_MONEY;
            Machine machine;
            int error = Seats.StartSpin(connection, me, GAME, betCount, BET_MAX, bet, true, out machine);
            SZCJBSpinResponse response = error == Errors.SUCCESS ? Round(connection.World.Random, machine, betCount) : new SZCJBSpinResponse();
            response.setErrorCode(error);
            if (error != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_ZCJB_SLOT_SPIN, response);
                return;
            }

            machine.AutoPlay = request.getOption();
            machine.AutoBetCount = betCount;
            machine.AutoBet = bet;
            response.setUnfullCount(machine.UnfullCount);
            response.setHistory(new List<ZCJBDayHistory> { Day(machine.Days[0]) });
            response.setUnopen(machine.Unopen());
            connection.Send(MessageTypeID.S_ZCJB_SLOT_SPIN, response);
            Seats.PayWin(connection, me, machine, bet, int.Parse(response.getScore()));
            Seats.TellHistory(connection, machine);
        }

        private static ZCJBDayHistory Day(MachineDay day)
        {
            ZCJBDayHistory history = new ZCJBDayHistory();
            history.setDate(day.Date);
            history.setBounscount(day.Bonus);
            history.setSpin(day.Spins);
            history.setTotalbet(day.TotalBet);
            history.setPayout(day.Payout);
            return history;
        }

        /// <summary>
        /// The record of the machine the character sits at: its days, newest first, and its counts
        /// of spins between bonus games, the current one first.
        /// </summary>
        private static void History(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SZCJBHistoryDataResponse response = new SZCJBHistoryDataResponse();
            Machine machine = Seats.SeatOf(me);
            if (machine == null || machine.Game != GAME)
            {
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
                connection.Send(MessageTypeID.S_ZCJB_HISTORY_DATA, response);
                return;
            }
            response.setErrorCode(Errors.SUCCESS);
            response.setHistory(machine.Days.ConvertAll(Day));
            response.setUnopen(machine.Unopen());
            connection.Send(MessageTypeID.S_ZCJB_HISTORY_DATA, response);
        }
    }
}
