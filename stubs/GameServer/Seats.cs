// The stand-in for the game's server: the machines of the slot games and their seats. Each running
// game (Lobby.RunningGames) has one hall of MACHINES machines (a machine sat at takes the hall
// that the seat request names: NORMAL, or the MGDH hall picked); the seat list asks for
// pages of them (SDM_SLOT_HALL_MACHINEDATA, 30 a page, as FruitSeatInfo, the seat info that every
// seat-list game shares; Halloween's with their lights), and the doorman seats a character at one (SDM_SLOT_DOSEAT_BACK, with the
// game's module to switch to). In the game's zone the seat check (S_SLOT_DOSEAT_VERIFY_BACK)
// answers with the machine as it stands, in the reply class of the game; leaving gives the seat up
// or keeps it for the character for KEEP_MINUTES. A seat's state (FruitSeatInfo.stat): 0 free,
// 1 played, 2 kept. The players who look at a game's seat list are told of each change of a seat
// (SDM_SLOT_SEATSTATUPDATE) and of its spins since the last bonus (SDM_SLOT_ASYNC_HISTORYDATA).
// A spin takes the bet from the coins the character plays with (trial coins until it has a level
// or VIP, gold coins after) and pays the win into them, and the client is told both.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Machine
    {
        public string Game;
        public string Hall;
        public int MachineId;
        public string SeatId;
        public int GainRateID;

        /// <summary>
        /// Who plays at it or keeps it, null while it is free.
        /// </summary>
        public Character Player;
        public bool Kept;

        /// <summary>
        /// Until when a kept seat stays kept (milliseconds).
        /// </summary>
        public long KeepUntil;

        /// <summary>
        /// The spins between its bonus games, the current count last.
        /// </summary>
        public readonly List<int> Unfull = new List<int> { 0 };

        /// <summary>
        /// The symbols it shows, as the game's spin reply carries them (null before its first spin).
        /// </summary>
        public List<int> Symbols;

        /// <summary>
        /// The game's own state of the machine (the farms of Warship's last bet, LNSN's dragons).
        /// </summary>
        public object State;

        /// <summary>
        /// Its days, newest first: the bonus games, spins, money bet and paid of each.
        /// </summary>
        public readonly List<MachineDay> Days = new List<MachineDay>();

        /// <summary>
        /// The auto play's settings that its last spin carried (null when none, or when the auto
        /// play ended), with that spin's bet count and bet.
        /// </summary>
        public SlotOptionBase AutoPlay;
        public int AutoBetCount;
        public decimal AutoBet;

        /// <summary>
        /// 0 free, 1 played, 2 kept.
        /// </summary>
        public int Stat
        {
            get
            {
                if (Player == null)
                    return 0;
                return Kept ? 2 : 1;
            }
        }

        public int UnfullCount
        {
            get { return Unfull[Unfull.Count - 1]; }
        }

        /// <summary>
        /// The counts of spins between bonus games, the current one first, as the records show them.
        /// </summary>
        public List<int> Unopen()
        {
            List<int> unopen = new List<int>(Unfull);
            unopen.Reverse();
            return unopen;
        }

        /// <summary>
        /// A spin played: today's day counts it, its bet and its win, and a bonus game starts a new
        /// count of spins.
        /// </summary>
        public void Record(decimal bet, decimal win, bool bonus)
        {
            string today = DateTime.Now.ToString("yyyy/MM/dd");
            if (Days.Count == 0 || Days[0].Date != today)
            {
                MachineDay day = new MachineDay();
                day.Date = today;
                Days.Insert(0, day);
                if (Days.Count > Seats.HISTORY_DAYS)
                    Days.RemoveAt(Days.Count - 1);
            }
            Days[0].Spins++;
            Days[0].TotalBet += (long)bet;
            Days[0].Payout += (long)win;
            if (bonus)
                Days[0].Bonus++;
            CountSpin(bonus);
        }

        /// <summary>
        /// One more spin without a bonus; a bonus game starts a new count.
        /// </summary>
        private void CountSpin(bool bonus)
        {
            if (bonus)
            {
                Unfull.Add(0);
                if (Unfull.Count > Seats.HISTORY_COUNTS)
                    Unfull.RemoveAt(0);
            }
            else
            {
                Unfull[Unfull.Count - 1]++;
            }
        }
    }

    public class MachineDay
    {
        /// <summary>
        /// yyyy/MM/dd
        /// </summary>
        public string Date;
        public int Bonus;
        public int Spins;
        public long TotalBet;
        public long Payout;
    }

    /// <summary>
    /// A game's part of the seats: what its zone answers to the seat check.
    /// </summary>
    public delegate ISlotGameDoSeatVerifyResponse SeatVerifier(Connection connection, Machine machine);

    /// <summary>
    /// A game's part of offline play: one spin at the machine's auto play bet, recorded on the
    /// machine; its win, and whether it gave a bonus game.
    /// </summary>
    public delegate decimal OfflineRound(Random random, Machine machine, out bool bonus);

    public static class Seats
    {
        public const string HALL = "NORMAL";
        public const int MACHINES = 60;
        public const int SEATS_PER_PAGE = 30;
        public const int KEEP_MINUTES = 10;

        /// <summary>
        /// The counts of spins between bonus games that a machine remembers (the current one too).
        /// </summary>
        public const int HISTORY_COUNTS = 6;

        /// <summary>
        /// The days that a machine's record keeps.
        /// </summary>
        public const int HISTORY_DAYS = 7;

        /// <summary>
        /// The one gain rate that the machines play at: a bet costs its money once.
        /// </summary>
        public const int GAIN_RATE_ID = 0;
        public const int GAIN_RATE = 1;

        /// <summary>
        /// The error of a seat request about no one (the client shows its "no data" box).
        /// </summary>
        private const int NO_PLAYER_DATA = 17038;

        /// <summary>
        /// Why offline spins stopped (string-table ids): the rounds were played, the coins did not
        /// cover the bet, a stop setting of the auto play was met. An auto play without a count
        /// plays MAX_OFFLINE_ROUNDS offline.
        /// </summary>
        private const int STOP_ROUNDS_PLAYED = 1904016;
        private const int STOP_NO_COINS = 11200;
        private const int STOP_SETTING = 1904017;
        private const int MAX_OFFLINE_ROUNDS = 1000;

        private static readonly Dictionary<string, List<Machine>> s_machines = new Dictionary<string, List<Machine>>();
        private static readonly Dictionary<string, SeatVerifier> s_verifiers = new Dictionary<string, SeatVerifier>();
        private static readonly Dictionary<string, string> s_modules = new Dictionary<string, string>();
        private static readonly Dictionary<string, OfflineRound> s_offlineRounds = new Dictionary<string, OfflineRound>();

        /// <summary>
        /// The games whose hall list or seat request is answered otherwise (a table game's hall,
        /// another seat reply): their handlers, by game.
        /// </summary>
        private static readonly Dictionary<string, Handler> s_hallLists = new Dictionary<string, Handler>();
        private static readonly Dictionary<string, Handler> s_doSeats = new Dictionary<string, Handler>();
        private static readonly Dictionary<string, Handler> s_seatVerifies = new Dictionary<string, Handler>();
        private static readonly Dictionary<string, Handler> s_leaves = new Dictionary<string, Handler>();

        /// <summary>
        /// The game whose seat list each connection shows.
        /// </summary>
        private static readonly Dictionary<Connection, string> s_watchers = new Dictionary<Connection, string>();

        public static void Register(Server server)
        {
            JObject games = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath, "BasicSettingBin.json")))["gameInfoMap"];
            foreach (KeyValuePair<string, JToken> game in games)
                s_modules[game.Key] = game.Value.Value<string>("moduleId");

            server.On(MessageTypeID.C_PLAYER_CHECK_OFFLINEKEEPDATA_REQUEST, KeepList);
            server.On(MessageTypeID.C_LOBBY_HALL_MACHINEDATA_REQUEST, MachineList);
            server.On(MessageTypeID.C_SLOT_DM_DOSEAT, DoSeat);
            server.On(MessageTypeID.C_SLOT_DOSEAT_VERIFY, SeatVerify);
            server.On(MessageTypeID.C_SLOT_GAMELEAVE, Leave);
            server.On(MessageTypeID.C_SLOT_COMMON_DM_SEAT_PLAYER_INFO_REQUEST, SeatPlayerInfo);
            server.On(MessageTypeID.C_SLOT_MARQUEEPOST, NoAnswer);
            server.On(MessageTypeID.C_SLOT_COMMON_STOP_AUTO_SPIN_OPTION_REQUEST, StopAutoPlay);
        }

        /// <summary>
        /// The seat check of a slot machine: the machine's screen (drawn by screen at its first
        /// check, then kept) and its spins since the last bonus; with no machine, the reply as made.
        /// </summary>
        public static T ScreenVerify<T>(T response, Machine machine, Func<List<int>> screen) where T : SlotGameDoSeatVerifyResponse
        {
            if (machine == null)
                return response;
            if (machine.Symbols == null)
                machine.Symbols = screen();
            response.setSymbol(new List<int>(machine.Symbols));
            response.setUnfull(machine.UnfullCount);
            return response;
        }

        /// <summary>
        /// A game runs on this server from now on: the lobby shows it open, with its machines,
        /// which are returned; with an offline round, its auto play goes on offline (PlayOffline).
        /// </summary>
        public static List<Machine> AddGame(string game, SeatVerifier verifier, OfflineRound offline = null)
        {
            Lobby.RunningGames.Add(game);
            s_verifiers[game] = verifier;
            if (offline != null)
                s_offlineRounds[game] = offline;
            List<Machine> machines = new List<Machine>();
            for (int i = 1; i <= MACHINES; i++)
            {
                Machine machine = new Machine();
                machine.Game = game;
                machine.Hall = HALL;
                machine.MachineId = i;
                machine.SeatId = game + "-" + i;
                machine.GainRateID = GAIN_RATE_ID;
                machines.Add(machine);
            }
            s_machines[game] = machines;
            return machines;
        }

        /// <summary>
        /// A game whose hall list (C_LOBBY_HALL_MACHINEDATA_REQUEST) and seat request (C_SLOT_DM_DOSEAT)
        /// are its own: its handlers answer them for it, and the seat check (C_SLOT_DOSEAT_VERIFY)
        /// and leaving (C_SLOT_GAMELEAVE) in its zone too when it names handlers for them.
        /// </summary>
        public static void AddHall(string game, Handler hallList, Handler doSeat, Handler seatVerify = null, Handler leave = null)
        {
            s_hallLists[game] = hallList;
            s_doSeats[game] = doSeat;
            if (seatVerify != null)
                s_seatVerifies[game] = seatVerify;
            if (leave != null)
                s_leaves[game] = leave;
        }

        /// <summary>
        /// The notices that need no answer (the marquee of a big win).
        /// </summary>
        private static void NoAnswer(Connection connection, object message)
        {
        }

        /// <summary>
        /// The end of an auto play: the seat keeps its settings no more.
        /// </summary>
        private static void StopAutoPlay(Connection connection, object message)
        {
            Machine machine = connection.Character == null ? null : SeatOf(connection.Character);
            if (machine != null)
                machine.AutoPlay = null;
        }

        /// <summary>
        /// A character that drops while its auto play runs with the offline option: the rounds left
        /// are played at its machine by the game's rule, each bet taken from its coins and each win
        /// paid in, until they are played, the coins do not cover the bet or a stop setting is met;
        /// what they came to waits for its next login (Character.OfflineSpin).
        /// </summary>
        public static void PlayOffline(World world, Character character)
        {
            Machine machine = SeatOf(character);
            SlotOptionBase option = machine == null ? null : machine.AutoPlay;
            OfflineRound round;
            if (option == null || !option.getIsOfflinespin() || !s_offlineRounds.TryGetValue(machine.Game, out round))
                return;
            machine.AutoPlay = null;
            OfflineSpinResult result = new OfflineSpinResult();
            result.setGameType(machine.Game);
            result.setMachineID(machine.MachineId);
            result.setStartTime(World.Now / 1000);
            result.setSingleBet((long)machine.AutoBet);
            result.setStartMoney(Accounts.Coins(Coins(character)));
            decimal best = 0, gain = 0;
            int spins = 0, bonuses = 0, reason = STOP_ROUNDS_PLAYED;
            for (int left = Math.Min(option.getRound(), MAX_OFFLINE_ROUNDS); left > 0 && reason == STOP_ROUNDS_PLAYED; left--)
            {
                decimal coins = Coins(character);
                if (option.getStopMaxMoney() > 0 && coins > option.getStopMaxMoney() || coins < option.getStopMinMoney())
                {
                    reason = STOP_SETTING;
                    break;
                }
                if (!TakeBet(null, character, machine.AutoBet))
                {
                    reason = STOP_NO_COINS;
                    break;
                }
                bool bonus;
                decimal win = round(world.Random, machine, out bonus);
                PayWin(null, character, machine, machine.AutoBet, win);
                spins++;
                bonuses += bonus ? 1 : 0;
                best = Math.Max(best, win);
                gain += win - machine.AutoBet;
                if (option.getBigScoreMoney() > 0 && win > option.getBigScoreMoney() || bonus && option.getIsbounsgame())
                    reason = STOP_SETTING;
            }
            if (spins == 0)
                return;
            result.setStopTime(World.Now / 1000);
            result.setSpinCount(spins);
            result.setIsBonusFull(bonuses > 0);
            result.setBonusCount(bonuses);
            result.setStopReason(reason);
            result.setMaxSingleSpinScore(Accounts.Coins(best));
            result.setGain(Accounts.Coins(gain));
            result.setStopMoney(Accounts.Coins(Coins(character)));
            character.OfflineSpin = new SOfflineSpinResultMessage();
            character.OfflineSpin.setResult(result);
            Server.Log(character.Name + " played " + spins + " rounds of " + machine.Game + " offline");
        }

        /// <summary>
        /// A character gone offline gives its seat up, and a kept seat past its time is free again;
        /// the watchers hear of it.
        /// </summary>
        private static void Expire(Connection from, List<Machine> machines)
        {
            List<Machine> changed = new List<Machine>();
            foreach (Machine machine in machines)
            {
                if (machine.Player == null)
                    continue;
                bool gone = machine.Kept ? machine.KeepUntil <= World.Now : !machine.Player.IsOnline;
                if (gone)
                {
                    machine.Player = null;
                    machine.Kept = false;
                    changed.Add(machine);
                }
            }
            if (changed.Count > 0)
                TellStat(from, changed);
        }

        public static string ModuleOf(string game)
        {
            string module;
            s_modules.TryGetValue(game, out module);
            return module;
        }

        /// <summary>
        /// The game whose zone the connection's character is in, null in the lobby.
        /// </summary>
        public static string GameOf(Character character)
        {
            foreach (KeyValuePair<string, string> module in s_modules)
            {
                if (module.Value == character.Zone)
                    return module.Key;
            }
            return null;
        }

        /// <summary>
        /// The machine the character sits at in the game of its zone, null when it sits at none.
        /// </summary>
        public static Machine SeatOf(Character character)
        {
            if (character == null)
                return null;
            string game = GameOf(character);
            List<Machine> machines;
            if (game == null || !s_machines.TryGetValue(game, out machines))
                return null;
            return machines.Find(m => m.Player == character && !m.Kept);
        }

        public static FruitSeatInfo SeatInfo(Machine machine)
        {
            FruitSeatInfo info = new FruitSeatInfo();
            info.seatid = machine.SeatId;
            info.machineid = machine.MachineId;
            info.gainRateID = machine.GainRateID;
            info.gainRate = GAIN_RATE.ToString();
            info.stat = machine.Stat;
            if (machine.Player != null)
            {
                info.playerGUID = machine.Player.GuidString;
                info.nickname = machine.Player.Name;
                info.gender = machine.Player.Gender;
            }
            FruitSampleHistory history = new FruitSampleHistory();
            history.unfull = new List<int>(machine.Unfull);
            history.historylist = new List<SimpleHistoryData>();
            info.setSampledata(history);
            return info;
        }

        private static void KeepList(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            List<SimpleKeepData> keeps = new List<SimpleKeepData>();
            foreach (List<Machine> machines in s_machines.Values)
            {
                Expire(connection, machines);
                foreach (Machine machine in machines)
                {
                    if (machine.Player != me || !machine.Kept)
                        continue;
                    SimpleKeepData keep = new SimpleKeepData();
                    keep.game = machine.Game;
                    keep.halltype = machine.Hall;
                    keep.seatid = machine.SeatId;
                    keeps.Add(keep);
                }
            }
            SPlayerCheckOfflineKeepDataResponse response = new SPlayerCheckOfflineKeepDataResponse();
            response.setErrorCode(Errors.SUCCESS);
            response.setData(keeps);
            connection.Send(MessageTypeID.S_PLAYER_CHECK_OFFLINEKEEPDATA_RESPONSE, response);
        }

        /// <summary>
        /// The seats of pages pageFrom to pageTo (from 1) of the game's hall; the asker hears of
        /// this game's seats from now on.
        /// </summary>
        private static void MachineList(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            CLobbyHallMachinedataRequest request = (CLobbyHallMachinedataRequest)message;
            Handler own;
            if (request.getGamename() != null && s_hallLists.TryGetValue(request.getGamename(), out own))
            {
                own(connection, message);
                return;
            }
            SDMFruitHallMachineListResponse response = new SDMFruitHallMachineListResponse();
            List<Machine> machines;
            if (request.getGamename() == null || !s_machines.TryGetValue(request.getGamename(), out machines))
            {
                response.setErrorCode(Errors.SEAT_GAME_CLOSED);
                connection.Send(MessageTypeID.SDM_SLOT_HALL_MACHINEDATA, response);
                return;
            }
            Expire(connection, machines);
            s_watchers[connection] = request.getGamename();

            int first = Math.Max(0, (request.getPageFrom() - 1) * SEATS_PER_PAGE);
            int last = Math.Min(machines.Count, Math.Max(request.getPageFrom(), request.getPageTo()) * SEATS_PER_PAGE);
            List<FruitSeatInfo> seats = new List<FruitSeatInfo>();
            for (int i = first; i < last; i++)
                seats.Add(SeatInfo(machines[i]));
            SGainRateData rate = new SGainRateData();
            rate.setGainRateID(GAIN_RATE_ID);
            rate.setRate(GAIN_RATE);
            response.setErrorCode(Errors.SUCCESS);
            response.setTotalseat(machines.Count);
            response.setSeatData(seats);
            response.setGainRateDatas(new List<SGainRateData> { rate });
            connection.Send(MessageTypeID.SDM_SLOT_HALL_MACHINEDATA, request.getGamename() == Halloween.GAME ? Halloween.SeatList(response) : response);
        }

        /// <summary>
        /// The doorman seats the character at the seat asked for (a free one, or its own kept
        /// one), or at a free seat picked at random when none is named; the reply names the game's
        /// module, which the client then switches to.
        /// </summary>
        private static void DoSeat(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            ISlotBasicDMMessageRequest request = (ISlotBasicDMMessageRequest)message;
            Handler own;
            if (request.getGamename() != null && s_doSeats.TryGetValue(request.getGamename(), out own))
            {
                own(connection, message);
                return;
            }
            SDMFruitDoSeatResponse response = new SDMFruitDoSeatResponse();
            List<Machine> machines;
            if (request.getGamename() == null || !s_machines.TryGetValue(request.getGamename(), out machines))
            {
                response.setErrorCode(Errors.SEAT_GAME_CLOSED);
                connection.Send(MessageTypeID.SDM_SLOT_DOSEAT_BACK, response);
                return;
            }
            Expire(connection, machines);

            Machine machine;
            if (request.getSeatid() == null)
            {
                machine = machines.Find(m => m.Player == me && m.Kept);
                if (machine == null)
                {
                    List<Machine> free = machines.FindAll(m => m.Player == null);
                    machine = free.Count == 0 ? null : free[connection.World.Random.Next(free.Count)];
                }
            }
            else
            {
                machine = machines.Find(m => m.SeatId == request.getSeatid());
            }

            if (machine == null || machine.Player != null && machine.Player != me)
            {
                response.setErrorCode(machine == null ? Errors.SEAT_NOT_EXIST : Errors.SEAT_TAKEN);
                connection.Send(MessageTypeID.SDM_SLOT_DOSEAT_BACK, response);
                return;
            }

            // One seat a game: the character's other seats here are given up.
            List<Machine> changed = new List<Machine>();
            foreach (Machine other in machines)
            {
                if (other.Player == me && other != machine)
                {
                    other.Player = null;
                    other.Kept = false;
                    changed.Add(other);
                }
            }
            machine.Player = me;
            machine.Kept = false;
            machine.Hall = request.getHalltype() ?? HALL;
            changed.Add(machine);

            response.setErrorCode(Errors.SUCCESS);
            response.setTargeModuleID(ModuleOf(machine.Game));
            response.setSeatID(machine.SeatId);
            response.setMachineid(machine.MachineId);
            connection.Send(MessageTypeID.SDM_SLOT_DOSEAT_BACK, response);
            s_watchers.Remove(connection);
            TellStat(connection, changed);
        }

        /// <summary>
        /// The seat check in the game's zone: the machine as it stands, in the game's own reply.
        /// </summary>
        private static void SeatVerify(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            Machine machine = SeatOf(me);
            string game = GameOf(me);
            Handler own;
            if (game != null && s_seatVerifies.TryGetValue(game, out own))
            {
                own(connection, message);
                return;
            }
            SeatVerifier verifier;
            if (game == null || !s_verifiers.TryGetValue(game, out verifier))
            {
                SlotGameDoSeatVerifyResponse refused = new SlotGameDoSeatVerifyResponse();
                refused.setErrorCode(Errors.SEAT_GAME_CLOSED);
                connection.Send(MessageTypeID.S_SLOT_DOSEAT_VERIFY_BACK, refused);
                return;
            }
            ISlotGameDoSeatVerifyResponse response = verifier(connection, machine);
            if (machine == null)
            {
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
            }
            else
            {
                response.setErrorCode(Errors.SUCCESS);
                response.setSeatId(machine.SeatId);
                response.setMachineid(machine.MachineId);
            }
            connection.Send(MessageTypeID.S_SLOT_DOSEAT_VERIFY_BACK, response);
        }

        /// <summary>
        /// Leaving the seat: given up, or kept for the character when it asks to keep it. The reply
        /// goes out as the game's leave reply (each game has its own id).
        /// </summary>
        public static void Leave(Connection connection, object message)
        {
            Handler own;
            string game = connection.Character == null ? null : GameOf(connection.Character);
            if (game != null && s_leaves.TryGetValue(game, out own))
            {
                own(connection, message);
                return;
            }
            Leave(connection, message, MessageTypeID.S_SLOT_GAMELEAVEBACK, new SlotGameLeaveResponse());
        }

        public static void Leave(Connection connection, object message, MessageTypeID reply, ISlotGameLeaveResponse response)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SlotBasicGameMessageRequest request = (SlotBasicGameMessageRequest)message;
            response.setHalltype(request.getHalltype());
            Machine machine = SeatOf(me);
            if (machine == null || request.getSeatid() != null && request.getSeatid() != machine.SeatId)
            {
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
                connection.Send(reply, response);
                return;
            }
            machine.AutoPlay = null;
            if (((IIsKeep)message).Iskeep())
            {
                machine.Kept = true;
                machine.KeepUntil = World.Now + KEEP_MINUTES * 60 * 1000L;
            }
            else
            {
                machine.Player = null;
            }
            response.setErrorCode(Errors.SUCCESS);
            connection.Send(reply, response);
            TellStat(connection, new List<Machine> { machine });
        }

        /// <summary>
        /// Who sits at a seat of the game that the asker looks at.
        /// </summary>
        private static void SeatPlayerInfo(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            SlotBasicDMMessageRequest request = (SlotBasicDMMessageRequest)message;
            Machine machine = null;
            foreach (List<Machine> machines in s_machines.Values)
                machine = machine ?? machines.Find(m => m.SeatId == request.getSeatid());
            ChatSearchResponse response;
            if (machine == null || machine.Player == null)
            {
                response = new ChatSearchResponse();
                response.errorCode = NO_PLAYER_DATA;
            }
            else
            {
                response = Social.SearchInfo(machine.Player);
            }
            connection.Send(MessageTypeID.S_SLOT_COMMON_DM_SEAT_PLAYER_INFO_RESULT, response);
        }

        /// <summary>
        /// Those who look at the game's seat list hear of the seats' new states.
        /// </summary>
        private static void TellStat(Connection from, List<Machine> machines)
        {
            string game = machines[0].Game;
            SDMFruitSeatStatUpdateResponse notice = new SDMFruitSeatStatUpdateResponse();
            notice.setErrorCode(Errors.SUCCESS);
            notice.setGameName(game);
            notice.setData(machines.ConvertAll(SeatInfo));
            foreach (Connection watcher in Watchers(game))
                watcher.Send(MessageTypeID.SDM_SLOT_SEATSTATUPDATE, notice, from);
        }

        /// <summary>
        /// Those who look at the game's seat list hear of the machine's spins since its bonus.
        /// </summary>
        public static void TellHistory(Connection from, Machine machine)
        {
            SFruitAsyncSimpeHistoryResponse notice = new SFruitAsyncSimpeHistoryResponse();
            notice.setErrorCode(Errors.SUCCESS);
            notice.setSeatList(new List<FruitSeatInfo> { SeatInfo(machine) });
            foreach (Connection watcher in Watchers(machine.Game))
                watcher.Send(MessageTypeID.SDM_SLOT_ASYNC_HISTORYDATA, notice, from);
        }

        private static List<Connection> Watchers(string game)
        {
            List<Connection> watchers = new List<Connection>();
            foreach (KeyValuePair<Connection, string> watcher in new List<KeyValuePair<Connection, string>>(s_watchers))
            {
                Character character = watcher.Key.Character;
                if (watcher.Key.IsClosed || character == null || character.Zone != Accounts.LOBBY_ZONE)
                    s_watchers.Remove(watcher.Key);
                else if (watcher.Value == game)
                    watchers.Add(watcher.Key);
            }
            return watchers;
        }

        /// <summary>
        /// The record of the game's machine that the character sits at, as the slot menus read it
        /// (SFruitHistoryDataResponse): its days, newest first, and its counts of spins between
        /// bonus games, the current one first.
        /// </summary>
        public static void SendRecord(Connection connection, string game, MessageTypeID reply)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SFruitHistoryDataResponse response = new SFruitHistoryDataResponse();
            Machine machine = SeatOf(me);
            if (machine == null || machine.Game != game)
            {
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
                connection.Send(reply, response);
                return;
            }
            response.setErrorCode(Errors.SUCCESS);
            response.setHistory(machine.Days.ConvertAll(SimpleDay));
            response.setUnopen(machine.Unopen());
            connection.Send(reply, response);
        }

        /// <summary>
        /// A day of a machine as the records of SimpleHistoryData show it: the day's start in
        /// seconds, its bonus games, spins, bet and payout.
        /// </summary>
        public static SimpleHistoryData SimpleDay(MachineDay day)
        {
            SimpleHistoryData data = new SimpleHistoryData();
            DateTime start = DateTime.ParseExact(day.Date, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            data.time = new DateTimeOffset(start, TimeSpan.Zero).ToUnixTimeSeconds();
            data.topUnopen = day.Bonus;
            data.totalSpin = day.Spins;
            data.totalbet = day.TotalBet;
            data.payout = day.Payout;
            return data;
        }

        /// <summary>
        /// A symbol drawn by the weights (the weight of symbol s at s), leaving out the symbol
        /// excluded (0 for none).
        /// </summary>
        public static int Draw(Random random, int[] weights, int excluded)
        {
            int total = 0;
            for (int s = 0; s < weights.Length; s++)
                total += s == excluded ? 0 : weights[s];
            int pick = random.Next(total);
            for (int s = 0; s < weights.Length; s++)
            {
                int weight = s == excluded ? 0 : weights[s];
                if (pick < weight)
                    return s;
                pick -= weight;
            }
            return weights.Length - 1;
        }

        /// <summary>
        /// The coins the character plays with.
        /// </summary>
        public static decimal Coins(Character character)
        {
            return character.PlaysTrialCoin ? character.TrialCoin : character.GoldCoin;
        }

        public static void AddCoins(Character character, decimal amount)
        {
            AddCoins(character, amount, character.PlaysTrialCoin);
        }

        public static void AddCoins(Character character, decimal amount, bool trial)
        {
            if (trial)
                character.TrialCoin += amount;
            else
                character.GoldCoin += amount;
        }

        public static void TellCoins(Connection connection, Character character)
        {
            Accounts.TellAttributes(character, connection, character.PlaysTrialCoin ? PlayerAttributeType.TRIAL_COIN : PlayerAttributeType.GOLD_COIN);
        }

        /// <summary>
        /// The checks that open a spin of the game: the character sits at one of its machines, the
        /// bet count is 1 to betMax (and the rest of the request is valid), and the coins cover the
        /// bet, which is then taken. The error code of the first check that fails, else SUCCESS.
        /// </summary>
        public static int StartSpin(Connection connection, Character character, string game, int betCount, int betMax, decimal bet, bool requestValid, out Machine machine)
        {
            machine = SeatOf(character);
            if (machine == null || machine.Game != game)
                return Errors.SEAT_NOT_SEATED;
            if (betCount <= 0 || betCount > betMax || !requestValid)
                return Errors.SPIN_BAD_BET;
            return TakeBet(connection, character, bet) ? Errors.SUCCESS : Errors.SPIN_NOT_ENOUGH_COINS;
        }

        /// <summary>
        /// Takes a spin's bet from the character's coins, adds it to the character's experience
        /// (Levels), and tells its client both in one notice; false (and nothing taken) when the
        /// bet is not positive or the coins do not cover it.
        /// </summary>
        public static bool TakeBet(Connection connection, Character character, decimal bet)
        {
            if (bet <= 0 || Coins(character) < bet)
                return false;
            List<int> told = new List<int> { character.PlaysTrialCoin ? PlayerAttributeType.TRIAL_COIN : PlayerAttributeType.GOLD_COIN };
            character.BetTrialCoin = character.PlaysTrialCoin;
            AddCoins(character, -bet);
            told.AddRange(Levels.AddExp(character, bet));
            Accounts.TellAttributes(character, connection, told.ToArray());
            return true;
        }

        /// <summary>
        /// Pays a spin's win into the coins its bet was taken from and tells its client (after the
        /// spin's reply, so that the client counts it up when the score is collected), and logs the round
        /// for the character's daily record.
        /// </summary>
        public static void PayWin(Connection connection, Character character, Machine machine, decimal bet, decimal win)
        {
            if (win > 0)
            {
                AddCoins(character, win, character.BetTrialCoin);
                Accounts.TellAttributes(character, connection, character.BetTrialCoin ? PlayerAttributeType.TRIAL_COIN : PlayerAttributeType.GOLD_COIN);
            }
            GameLogInfo log = new GameLogInfo();
            log.machineId = machine.MachineId;
            log.playerGUID = character.GuidString;
            log.playerName = character.Name;
            log.gameName = machine.Game;
            log.roundNumber = (character.GameLogs.Count + 1).ToString();
            log.time = World.Now;
            log.bet = Accounts.Coins(bet);
            log.luckyBet = "0";
            log.score = Accounts.Coins(win);
            log.luckyScore = "0";
            log.lastplayerMoney = Accounts.Coins(Coins(character));
            log.lastplayerluckyMoney = Accounts.Coins(character.LuckyCoin);
            log.gain = Accounts.Coins(win - bet);
            character.GameLogs.Add(log);
        }
    }
}
