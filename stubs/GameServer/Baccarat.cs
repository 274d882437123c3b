// The stand-in for the game's server: the baccarat tables (BACR). The lobby's table list asks with
// C_LOBBY_HALL_MACHINEDATA_REQUEST and hears S_BACR_DOORMAN_TABLE_LIST (the tables, their players,
// the results of their shoe, their smallest chip); the doorman seats a character at the table it
// names (S_BACR_DOORMAN_DOSEAT_BACK, with the game's module), the seat check in the game's zone
// answers S_BACR_DOSEATVERIFY and the table as it stands (S_BACR_INIT_DATA), and leaving gives the
// seat up (S_SLOT_GAMELEAVEBACK). A table plays while someone sits at it, a step at a time on a
// timer, each step told to those who sit there: a new shoe (SHOE_DECKS decks shuffled with
// System.Random, the red cut card put near its end) is shuffled and burnt (as many cards as the
// first card's value, a ten or a face burning ten), then each round opens the bets, deals two cards
// each, opens them, draws the third cards by the baccarat drawing rule and tells the result. A bet
// (C_BACR_PLAYER_BET) is taken from the coins the character plays with while the bets are open, and
// the result pays it by the client's own rule (Bacr_Table.Payout at the rates of
// Bacr_DataBase.Odds). Once the cut card has come out, the round is the shoe's last. Those who look
// at the table list hear of each result (S_BACR_DOORMAN_TABLE_GAME_RESULT_UPDATE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Area = Bacr_Table.TableArea;
using Step = Bacr_DataBase.GamblingStep;

namespace GameServer
{
    public class BaccaratTable
    {
        public string Id;
        public bool Trial;
        public int[] Chips;

        /// <summary>
        /// Stands for the table in the players' game records.
        /// </summary>
        public Machine Machine;

        public Step Step = Step.SERVER_IDLE;
        public long StepBegin;
        public long StepEnd;
        public int Round;

        public readonly List<Character> Players = new List<Character>();
        public readonly Dictionary<Character, Dictionary<Area, int>> Bets = new Dictionary<Character, Dictionary<Area, int>>();

        /// <summary>
        /// The shoe's cards (indexes of BacrPokerBin), the next one to come out, where the cut card
        /// lies and whether it has come out; null before the first shoe.
        /// </summary>
        public List<int> Shoe;
        public int Next;
        public int Cut;
        public bool CutOut;

        /// <summary>
        /// The round's cards as they are dealt (first two each, then the third cards), and its
        /// result once told.
        /// </summary>
        public readonly List<BacrCard> PlayerCards = new List<BacrCard>();
        public readonly List<BacrCard> BankerCards = new List<BacrCard>();
        public BacrGameResult Result;

        /// <summary>
        /// The results of the shoe, the last RESULTS of them.
        /// </summary>
        public readonly List<BacrGameResult> Results = new List<BacrGameResult>();
    }

    public static class Baccarat
    {
        public const string GAME = "BACR";
        public const int SHOE_DECKS = 8;
        public const int RESULTS = 30;

        /// <summary>
        /// The seconds of each step.
        /// </summary>
        public const int SHUFFLE_SECONDS = 3;
        public const int DISCARD_SECONDS = 3;
        public const int BET_SECONDS = 10;
        public const int DEALT_SECONDS = 4;
        public const int OPEN_CARD_SECONDS = 5;
        public const int HITS_SECONDS = 3;
        public const int RESULT_SECONDS = 4;

        /// <summary>
        /// The squeeze of a side's second card: 1 when the side then draws, 2 when it stands.
        /// </summary>
        private const byte DRAWS = 1;
        private const byte STANDS = 2;

        private const int PLAYER = 0;
        private const int BANKER = 3;
        private const int TIE = 4;

        private static readonly List<BaccaratTable> s_tables = new List<BaccaratTable>();
        private static readonly HashSet<Connection> s_watchers = new HashSet<Connection>();
        private static readonly decimal[] s_rates = new Bacr_DataBase().Odds;
        private static World s_world;
        private static Timer s_timer;

        public static void Register(Server server)
        {
            // The tables are this server's from now on; a timer of an earlier server stops.
            lock (s_world ?? server.World)
            {
                if (s_timer != null)
                    s_timer.Dispose();
                s_world = server.World;
                s_tables.Clear();
                s_watchers.Clear();
                AddTable("TRIAL_01", true, 100, 500, 1000, 5000, 10000);
                AddTable("TRIAL_02", true, 100, 500, 1000, 5000, 10000);
                AddTable("TABLE_01", false, 1000, 5000, 10000, 50000, 100000);
                AddTable("TABLE_02", false, 1000, 5000, 10000, 50000, 100000);
            }
            Lobby.RunningGames.Add(GAME);
            Seats.AddHall(GAME, TableList, DoSeat, SeatVerify, Leave);
            server.On(MessageTypeID.C_BACR_PLAYER_BET, Bet);
            World world = server.World;
            s_timer = new Timer(_ =>
            {
                lock (world)
                {
                    if (s_world == world)
                        Tick();
                }
            }, null, 100, 100);
        }

        private static void AddTable(string id, bool trial, params int[] chips)
        {
            BaccaratTable table = new BaccaratTable();
            table.Id = id;
            table.Trial = trial;
            table.Chips = chips;
            table.Machine = new Machine();
            table.Machine.Game = GAME;
            table.Machine.MachineId = s_tables.Count + 1;
            table.Machine.SeatId = id;
            s_tables.Add(table);
        }

        private static BaccaratTable TableOf(Character character)
        {
            return s_tables.Find(t => t.Players.Contains(character));
        }

        /// <summary>
        /// The tables, with their players, their shoe's results and their smallest chip; the asker
        /// hears of the results from now on.
        /// </summary>
        private static void TableList(Connection connection, object message)
        {
            SBarcHallListResponse response = new SBarcHallListResponse();
            response.errorCode = Errors.SUCCESS;
            response.tables = new List<BacrTableOption>();
            response.tableUserCount = new Dictionary<string, int>();
            response.gameResult = new Dictionary<string, List<BacrGameResult>>();
            response.minBetValueMap = new Dictionary<string, int>();
            foreach (BaccaratTable table in s_tables)
            {
                Expire(table);
                BacrTableOption option = new BacrTableOption();
                option.isTrial = table.Trial;
                option.halltype = table.Id;
                response.tables.Add(option);
                response.tableUserCount[table.Id] = table.Players.Count;
                response.gameResult[table.Id] = new List<BacrGameResult>(table.Results);
                response.minBetValueMap[table.Id] = table.Chips[0];
            }
            s_watchers.Add(connection);
            connection.Send(MessageTypeID.S_BACR_DOORMAN_TABLE_LIST, response);
        }

        /// <summary>
        /// The doorman seats the character at the table named (one table at a time); the reply
        /// names the game's module.
        /// </summary>
        private static void DoSeat(Connection connection, object message)
        {
            Character me = connection.Character;
            ISlotBasicDMMessageRequest request = (ISlotBasicDMMessageRequest)message;
            SBacrDoSeatResponse response = new SBacrDoSeatResponse();
            response.halltype = request.getSeatid();
            BaccaratTable table = s_tables.Find(t => t.Id == request.getSeatid());
            if (table == null)
            {
                response.errorCode = Errors.SEAT_NOT_EXIST;
            }
            else
            {
                Expire(table);
                if (!table.Players.Contains(me) && table.Players.Count >= BacrTableOption.BACR_MAX_USER)
                    response.errorCode = Errors.SEAT_TAKEN;
            }
            if (response.errorCode == 0)
            {
                BaccaratTable other = TableOf(me);
                if (other != null && other != table)
                    other.Players.Remove(me);
                if (!table.Players.Contains(me))
                    table.Players.Add(me);
                s_watchers.Remove(connection);
                response.errorCode = Errors.SUCCESS;
                response.targeModuleID = Seats.ModuleOf(GAME);
            }
            connection.Send(MessageTypeID.S_BACR_DOORMAN_DOSEAT_BACK, response);
        }

        /// <summary>
        /// The seat check in the game's zone: the table as it stands follows, and an idle table
        /// starts to play.
        /// </summary>
        private static void SeatVerify(Connection connection, object message)
        {
            BaccaratTable table = TableOf(connection.Character);
            SBacrDoSeatVerify response = new SBacrDoSeatVerify();
            response.errorCode = table == null ? Errors.SEAT_NOT_SEATED : Errors.SUCCESS;
            connection.Send(MessageTypeID.S_BACR_DOSEATVERIFY, response);
            if (table == null)
                return;
            connection.Send(MessageTypeID.S_BACR_INIT_DATA, InitData(table, connection.Character));
            if (table.Step == Step.SERVER_IDLE)
                NextStep(table);
        }

        private static void Leave(Connection connection, object message)
        {
            SlotGameLeaveRequest request = (SlotGameLeaveRequest)message;
            SlotGameLeaveResponse response = new SlotGameLeaveResponse();
            response.setHalltype(request.getHalltype());
            BaccaratTable table = TableOf(connection.Character);
            if (table == null)
            {
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
            }
            else
            {
                table.Players.Remove(connection.Character);
                response.setErrorCode(Errors.SUCCESS);
            }
            connection.Send(MessageTypeID.S_SLOT_GAMELEAVEBACK, response);
        }

        /// <summary>
        /// A bet on the areas named, while the bets are open: its total is taken from the coins,
        /// and those at the table hear of the table's bets.
        /// </summary>
        private static void Bet(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CBacrPlayerBetRequest request = (CBacrPlayerBetRequest)message;
            BaccaratTable table = Seats.GameOf(me) == GAME ? TableOf(me) : null;
            SBacrPlayerBetResult response = new SBacrPlayerBetResult();
            int total = 0;
            bool valid = request.betInfoList != null && request.betInfoList.Count > 0;
            if (valid)
            {
                foreach (BacrBetInfo bet in request.betInfoList)
                {
                    valid &= bet.betType <= (byte)Area.T && bet.betValue > 0;
                    total += bet.betValue;
                }
            }
            if (table == null)
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
            else if (!valid || table.Step != Step.PLAYER_BET)
                response.setErrorCode(Errors.SPIN_BAD_BET);
            else if (!Seats.TakeBet(connection, me, total))
                response.setErrorCode(Errors.SPIN_NOT_ENOUGH_COINS);
            else
                response.setErrorCode(Errors.SUCCESS);

            if (response.getErrorCode() == Errors.SUCCESS)
            {
                Dictionary<Area, int> mine;
                if (!table.Bets.TryGetValue(me, out mine))
                    table.Bets[me] = mine = NewBets();
                foreach (BacrBetInfo bet in request.betInfoList)
                    mine[(Area)bet.betType] += bet.betValue;
            }
            connection.Send(MessageTypeID.S_BACR_PLAYER_BET_RESULT, response);
            if (response.getErrorCode() == Errors.SUCCESS)
            {
                SBacrBroadcastPlayerBetInfo notice = new SBacrBroadcastPlayerBetInfo();
                notice.betInfoList = BetList(Totals(table));
                Tell(table, MessageTypeID.S_BACR_BROADCAST_PLAYER_BET_INFO, notice);
            }
        }

        /// <summary>
        /// Those gone offline leave the table.
        /// </summary>
        private static void Expire(BaccaratTable table)
        {
            table.Players.RemoveAll(c => !c.IsOnline);
        }

        private static void Tick()
        {
            foreach (BaccaratTable table in s_tables)
            {
                if (table.Step != Step.SERVER_IDLE && World.Now >= table.StepEnd)
                    NextStep(table);
            }
        }

        /// <summary>
        /// The table's next step; a table whose round has ended with no one at it idles.
        /// </summary>
        private static void NextStep(BaccaratTable table)
        {
            switch (table.Step)
            {
                case Step.SERVER_IDLE:
                case Step.CALCULATE_SCORE:
                    Expire(table);
                    table.Bets.Clear();
                    if (table.Players.Count == 0)
                        table.Step = Step.SERVER_IDLE;
                    else if (table.Shoe == null || table.CutOut)
                        Shuffle(table);
                    else
                        OpenBets(table);
                    break;
                case Step.SHUFFLE_CARD:
                    Discard(table);
                    break;
                case Step.DISCARD:
                    OpenBets(table);
                    break;
                case Step.PLAYER_BET:
                    Deal(table);
                    break;
                case Step.DEALT:
                    OpenCards(table);
                    break;
                case Step.OPEN_CARD:
                    if (PlayerDraws(table) || BankerDraws(table))
                        Hits(table);
                    else
                        Settle(table);
                    break;
                case Step.HITS:
                    Settle(table);
                    break;
            }
        }

        private static void Begin(BaccaratTable table, Step step, int seconds)
        {
            table.Step = step;
            table.StepBegin = World.Now;
            table.StepEnd = table.StepBegin + seconds * 1000L;
        }

        private static void Shuffle(BaccaratTable table)
        {
            Random random = s_world.Random;
            List<int> shoe = new List<int>();
            for (int deck = 0; deck < SHOE_DECKS; deck++)
                for (int card = 0; card < 52; card++)
                    shoe.Add(card);
            for (int i = shoe.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int swap = shoe[i];
                shoe[i] = shoe[j];
                shoe[j] = swap;
            }
            table.Shoe = shoe;
            table.Next = 0;
            table.Cut = shoe.Count - random.Next(16, 33);
            table.CutOut = false;
            table.Results.Clear();
            Begin(table, Step.SHUFFLE_CARD, SHUFFLE_SECONDS);
            SBacrShuffleStart notice = new SBacrShuffleStart();
            notice.stepBeginTime = table.StepBegin;
            Tell(table, MessageTypeID.S_BACR_SHUFFLE_START, notice);
            SBacrDoormanTableGameResultUpdate update = new SBacrDoormanTableGameResultUpdate();
            update.tableId = table.Id;
            update.clearHistory = true;
            TellWatchers(update);
        }

        /// <summary>
        /// The first card is shown and as many cards as its value are burnt.
        /// </summary>
        private static void Discard(BaccaratTable table)
        {
            int first = Draw(table);
            int value = Bacr_AMFConfig.instance.GetCardInfor(first).value;
            int burn = value == 0 ? 10 : value;
            for (int i = 0; i < burn; i++)
                Draw(table);
            Begin(table, Step.DISCARD, DISCARD_SECONDS);
            SBacrDiscardStart notice = new SBacrDiscardStart();
            notice.stepBeginTime = table.StepBegin;
            notice.selectCard = new BacrCard { index = first };
            notice.discardCount = (byte)burn;
            Tell(table, MessageTypeID.S_BACR_DISCARD_START, notice);
        }

        private static void OpenBets(BaccaratTable table)
        {
            table.Round++;
            table.PlayerCards.Clear();
            table.BankerCards.Clear();
            table.Result = null;
            Begin(table, Step.PLAYER_BET, BET_SECONDS);
            SBacrPlayerBetStart notice = new SBacrPlayerBetStart();
            notice.stepBeginTime = table.StepBegin;
            notice.roundNumber = table.Round.ToString();
            notice.betStepEndTime = table.StepEnd;
            Tell(table, MessageTypeID.S_BACR_PLAYER_BET_START, notice);
            Server.Log("BACR " + table.Id + " round " + table.Round + ": bets open for " + BET_SECONDS + " s");
        }

        /// <summary>
        /// Two cards each, Player, Banker, Player, Banker.
        /// </summary>
        private static void Deal(BaccaratTable table)
        {
            for (int i = 0; i < 2; i++)
            {
                table.PlayerCards.Add(new BacrCard { index = Draw(table) });
                table.BankerCards.Add(new BacrCard { index = Draw(table) });
            }
            Begin(table, Step.DEALT, DEALT_SECONDS);
            SBacrDealtStart notice = new SBacrDealtStart();
            notice.stepBeginTime = table.StepBegin;
            notice.dealtCardList = new List<BacrCard> { table.PlayerCards[0], table.BankerCards[0], table.PlayerCards[1], table.BankerCards[1] };
            notice.cardIndexList = notice.dealtCardList.ConvertAll(c => c.index);
            notice.redCardInShoe = table.CutOut;
            Tell(table, MessageTypeID.S_BACR_DEALT_START, notice);
        }

        private static void OpenCards(BaccaratTable table)
        {
            Begin(table, Step.OPEN_CARD, OPEN_CARD_SECONDS);
            SBacrOpenCardStart notice = new SBacrOpenCardStart();
            notice.stepBeginTime = table.StepBegin;
            notice.playerOpenAct = PlayerDraws(table) ? DRAWS : STANDS;
            notice.bankerOpenAct = BankerDraws(table) ? DRAWS : STANDS;
            Tell(table, MessageTypeID.S_BACR_OPEN_CARD_START, notice);
        }

        /// <summary>
        /// The third cards: the Player's first, then the Banker's by the Player's third card.
        /// </summary>
        private static void Hits(BaccaratTable table)
        {
            bool playerDraws = PlayerDraws(table);
            bool bankerDraws = BankerDraws(table);
            if (playerDraws)
                table.PlayerCards.Add(new BacrCard { index = Draw(table) });
            if (bankerDraws)
                table.BankerCards.Add(new BacrCard { index = Draw(table) });
            Begin(table, Step.HITS, HITS_SECONDS);
            SBacrHitsStart notice = new SBacrHitsStart();
            notice.stepBeginTime = table.StepBegin;
            notice.playerCards = new List<BacrCard>(table.PlayerCards);
            notice.bankerCards = new List<BacrCard>(table.BankerCards);
            notice.playerOpenAct = playerDraws ? DRAWS : STANDS;
            notice.bankerOpenAct = bankerDraws ? DRAWS : STANDS;
            notice.redCardInShoe = table.CutOut;
            Tell(table, MessageTypeID.S_BACR_HITS_START, notice);
        }

        /// <summary>
        /// The result: told with the pay rates, each bet paid by it, and put on the table's road.
        /// </summary>
        private static void Settle(BaccaratTable table)
        {
            int player = Point(table.PlayerCards);
            int banker = Point(table.BankerCards);
            BacrGameResult result = new BacrGameResult();
            result.Winner = (byte)(player > banker ? PLAYER : banker > player ? BANKER : TIE);
            result.PlayerPair = Pair(table.PlayerCards);
            result.BankerPair = Pair(table.BankerCards);
            table.Result = result;
            table.Results.Add(result);
            if (table.Results.Count > RESULTS)
                table.Results.RemoveAt(0);
            Begin(table, Step.CALCULATE_SCORE, RESULT_SECONDS);

            SBacrCalculateScoreStart notice = new SBacrCalculateScoreStart();
            notice.stepBeginTime = table.StepBegin;
            notice.gameResult = result;
            notice.playerPayRate = Rate(Area.P);
            notice.playerPairPayRate = Rate(Area.PP);
            notice.bankerPairPayRate = Rate(Area.BP);
            notice.bankerPayRate = Rate(Area.B);
            notice.tiePayRate = Rate(Area.T);
            Tell(table, MessageTypeID.S_BACR_CALCULATE_SCORE_START, notice);

            string paid = string.Empty;
            foreach (KeyValuePair<Character, Dictionary<Area, int>> bets in table.Bets)
            {
                int bet = 0;
                foreach (int value in bets.Value.Values)
                    bet += value;
                decimal win = Bacr_Table.Payout(bets.Value, result, s_rates);
                Seats.PayWin(bets.Key.Connection, bets.Key, table.Machine, bet, win);
                paid += ", " + bets.Key.Name + " bet " + bet + " won " + win.ToString("0.##", CultureInfo.InvariantCulture);
            }
            table.Bets.Clear();
            Server.Log("BACR " + table.Id + " round " + table.Round + ": player " + player + " (" + table.PlayerCards.Count + " cards), banker " + banker + " (" + table.BankerCards.Count + " cards) -> " + (Bacr_RoadMapRule.ScoreType)(result.Winner == PLAYER ? 1 : result.Winner == BANKER ? 2 : 3) + paid);

            SBacrDoormanTableGameResultUpdate update = new SBacrDoormanTableGameResultUpdate();
            update.tableId = table.Id;
            update.result = result;
            TellWatchers(update);
        }

        /// <summary>
        /// The Player draws on 0 to 5, unless either side has a natural (8 or 9).
        /// </summary>
        private static bool PlayerDraws(BaccaratTable table)
        {
            return !Natural(table) && Point(table.PlayerCards.GetRange(0, 2)) <= 5;
        }

        /// <summary>
        /// The Banker's rule: with no natural, when the Player stood the Banker draws on 0 to 5;
        /// when the Player drew, the Banker draws on 0 to 2, on 3 unless the Player's third card is
        /// an 8, on 4 against 2 to 7, on 5 against 4 to 7, on 6 against 6 or 7, and stands on 7.
        /// Before it is dealt, the Player's third card is the shoe's next.
        /// </summary>
        private static bool BankerDraws(BaccaratTable table)
        {
            if (Natural(table))
                return false;
            int banker = Point(table.BankerCards.GetRange(0, 2));
            if (!PlayerDraws(table))
                return banker <= 5;
            int third = Bacr_AMFConfig.instance.GetCardInfor(table.PlayerCards.Count > 2 ? table.PlayerCards[2].index : table.Shoe[table.Next]).value;
            switch (banker)
            {
                case 0:
                case 1:
                case 2:
                    return true;
                case 3:
                    return third != 8;
                case 4:
                    return third >= 2 && third <= 7;
                case 5:
                    return third >= 4 && third <= 7;
                case 6:
                    return third == 6 || third == 7;
                default:
                    return false;
            }
        }

        private static bool Natural(BaccaratTable table)
        {
            return Point(table.PlayerCards.GetRange(0, 2)) >= 8 || Point(table.BankerCards.GetRange(0, 2)) >= 8;
        }

        private static int Point(List<BacrCard> cards)
        {
            return Bacr_AMFConfig.instance.GetCardsValue(cards) % 10;
        }

        /// <summary>
        /// A pair: the first two cards of one rank.
        /// </summary>
        private static bool Pair(List<BacrCard> cards)
        {
            return Bacr_AMFConfig.instance.GetCardInfor(cards[0].index).iconType == Bacr_AMFConfig.instance.GetCardInfor(cards[1].index).iconType;
        }

        /// <summary>
        /// The shoe's next card; the cut card, when it comes first, is set aside.
        /// </summary>
        private static int Draw(BaccaratTable table)
        {
            if (table.Next >= table.Cut)
                table.CutOut = true;
            return table.Shoe[table.Next++];
        }

        private static string Rate(Area area)
        {
            return s_rates[(int)area].ToString(CultureInfo.InvariantCulture);
        }

        private static Dictionary<Area, int> NewBets()
        {
            Dictionary<Area, int> bets = new Dictionary<Area, int>();
            foreach (Area area in Enum.GetValues(typeof(Area)))
                bets[area] = 0;
            return bets;
        }

        private static Dictionary<Area, int> Totals(BaccaratTable table)
        {
            Dictionary<Area, int> totals = NewBets();
            foreach (Dictionary<Area, int> bets in table.Bets.Values)
                foreach (KeyValuePair<Area, int> bet in bets)
                    totals[bet.Key] += bet.Value;
            return totals;
        }

        private static List<BacrBetInfo> BetList(Dictionary<Area, int> bets)
        {
            List<BacrBetInfo> list = new List<BacrBetInfo>();
            foreach (KeyValuePair<Area, int> bet in bets)
            {
                if (bet.Value > 0)
                    list.Add(new BacrBetInfo { betType = (byte)bet.Key, betValue = bet.Value });
            }
            return list;
        }

        /// <summary>
        /// The table as a player who sits down finds it.
        /// </summary>
        private static SBacrInitData InitData(BaccaratTable table, Character me)
        {
            SBacrInitData data = new SBacrInitData();
            data.roundNumber = table.Round.ToString();
            data.currentStep = (byte)table.Step;
            data.beginTime = table.StepBegin;
            data.nextStepBeginTime = table.StepEnd;
            data.betInfoList = BetList(Totals(table));
            Dictionary<Area, int> mine;
            data.selfBetInfoList = table.Bets.TryGetValue(me, out mine) ? BetList(mine) : new List<BacrBetInfo>();
            data.gameRecordList = new List<BacrGameResult>(table.Results);
            bool dealt = table.Step >= Step.DEALT;
            data.playerCards = dealt ? new List<BacrCard>(table.PlayerCards) : new List<BacrCard>();
            data.bankerCards = dealt ? new List<BacrCard>(table.BankerCards) : new List<BacrCard>();
            data.cardIndexList = dealt ? new List<int> { table.PlayerCards[0].index, table.BankerCards[0].index, table.PlayerCards[1].index, table.BankerCards[1].index } : new List<int>();
            data.redCardInShoe = table.CutOut;
            data.lastHand = table.CutOut;
            data.tableSetting = new BacrTableSettingInfo();
            data.tableSetting.tableId = table.Id;
            data.tableSetting.trial = table.Trial;
            data.tableSetting.minimizeBetValueInOnePart = table.Chips[0];
            data.tableSetting.coin1Value = table.Chips[0];
            data.tableSetting.coin2Value = table.Chips[1];
            data.tableSetting.coin3Value = table.Chips[2];
            data.tableSetting.coin4Value = table.Chips[3];
            data.tableSetting.coin5Value = table.Chips[4];
            return data;
        }

        /// <summary>
        /// A step's notice to those at the table.
        /// </summary>
        private static void Tell(BaccaratTable table, MessageTypeID id, object notice)
        {
            foreach (Character player in table.Players)
            {
                if (player.IsOnline && player.Zone == Seats.ModuleOf(GAME))
                    player.Connection.Send(id, notice);
            }
        }

        private static void TellWatchers(SBacrDoormanTableGameResultUpdate update)
        {
            s_watchers.RemoveWhere(c => c.IsClosed);
            foreach (Connection watcher in s_watchers)
            {
                if (watcher.Character != null && watcher.Character.Zone == Accounts.LOBBY_ZONE)
                    watcher.Send(MessageTypeID.S_BACR_DOORMAN_TABLE_GAME_RESULT_UPDATE, update);
            }
        }
    }
}
