// The stand-in for the game's server: the lobby's requests. The hall list (the games this server
// knows, each open or under maintenance), the heartbeat, the open id, the bulletins and their new
// count, the suspended accounts, the player's info of a day with its game records, the recharge
// page and the certification, all answered from the world's state.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class Lobby
    {
        /// <summary>
        /// Bulletin types as the lobby's badges name them (MainStageUI.Notifytype).
        /// </summary>
        public const int BULLETIN_EVENT = 2;
        public const int BULLETIN_SYSTEM = 3;

        /// <summary>
        /// The games of the hall, in the lobby's order; the client's data names the same games.
        /// </summary>
        private static readonly string[] s_games =
        {
            "MGDH", "SGJS", "HALLOWEEN", "FRUIT", "BACR", "KOWC", "LNSN", "ZCJB", "YZWZ", "MAGIC",
            "BALL", "QUANOTRA", "FARM", "BOXING", "WARSHIP", "HUNTER", "HOLMES", "DOGGY", "ELF",
        };

        /// <summary>
        /// The games whose play this server runs; the others are shown under maintenance.
        /// </summary>
        public static readonly HashSet<string> RunningGames = new HashSet<string>();

        /// <summary>
        /// Hall icons as LobbyGameControl reads them.
        /// </summary>
        private const int ICON_MAINTAIN = 1;
        private const int ICON_OPEN = 2;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_PERIOD_SYNC_REQUEST, PeriodSync);
            server.On(MessageTypeID.C_CHANGE_DEVICE_FRONT_OR_BACKGROUND_MODE, BackgroundMode);
            server.On(MessageTypeID.C_LOBBY_HALLTYPELIST_REQUEST, HallList);
            server.On(MessageTypeID.C_GET_OP_ID_REQUEST, OpenId);
            server.On(MessageTypeID.C_BULLETIN_GET_NEW_COUNT_REQUEST, BulletinNewCount);
            server.On(MessageTypeID.C_BULLETIN_GET_LIST_REQUEST, BulletinList);
            server.On(MessageTypeID.C_TERMINATED_ACCOUNT_LIST_REQUEST, TerminatedAccounts);
            server.On(MessageTypeID.C_CHARACTER_INFO_REQUEST, CharacterInfo);
            server.On(MessageTypeID.C_ZONE_OPEN_RECHAREGE_PAGE_REQUEST, RechargePage);
            server.On(MessageTypeID.C_REFRESH_IMMEDICATE_AUTH_DATA_REQUEST, RefreshAuthData);
        }

        /// <summary>
        /// The heartbeat carries the client's clock in milliseconds; the answer is the period since
        /// its previous heartbeat, as the client's clock tells it (0 for the first).
        /// </summary>
        private static void PeriodSync(Connection connection, object message)
        {
            long stamp = Convert.ToInt64(message);
            long period = connection.LastHeartbeat == 0 ? 0 : stamp - connection.LastHeartbeat;
            connection.LastHeartbeat = stamp;
            connection.Send(MessageTypeID.S_PERIOD_SYNC_INFO, (int)Math.Max(0, Math.Min(int.MaxValue, period)));
        }

        /// <summary>
        /// The client tells when it goes to the background and comes back; no answer.
        /// </summary>
        private static void BackgroundMode(Connection connection, object message)
        {
            connection.InBackground = Convert.ToBoolean(message);
        }

        private static void HallList(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            SLobbyHallListResponse response = new SLobbyHallListResponse();
            response.setErrorCode((int)MessageErrorCode.SUCCESS);
            List<SHallTypeData> halls = new List<SHallTypeData>();
            foreach (string game in s_games)
            {
                SHallTypeData hall = new SHallTypeData();
                hall.setGameType(game);
                hall.setOpen(true);
                hall.setIcon(RunningGames.Contains(game) ? ICON_OPEN : ICON_MAINTAIN);
                hall.setTip(0);
                hall.setOpenTime(connection.World.StartTime);
                halls.Add(hall);
            }
            response.setDataList(halls);
            response.setGameActivitySettings(new Dictionary<string, Dictionary<string, GameActivitySettings>>());
            connection.Send(MessageTypeID.S_LOBBY_HALLTYPELIST_RESPONSE, response);
        }

        private static void OpenId(Connection connection, object message)
        {
            if (connection.Account == null)
                return;
            SOPIDResponse response = new SOPIDResponse();
            response.setErrorCode((int)MessageErrorCode.SUCCESS);
            response.setOpID(connection.Account.OpenId);
            connection.Send(MessageTypeID.S_GET_OP_ID_RESPONSE, response);
        }

        /// <summary>
        /// The bulletins of each type newer than the time the client asks from (milliseconds).
        /// </summary>
        private static void BulletinNewCount(Connection connection, object message)
        {
            long since = Convert.ToInt64(message);
            Dictionary<string, string> counts = new Dictionary<string, string>();
            foreach (Bulletin bulletin in connection.World.Bulletins)
            {
                if (bulletin.Time <= since)
                    continue;
                string type = bulletin.Type.ToString();
                string count;
                counts.TryGetValue(type, out count);
                counts[type] = (count == null ? 1 : int.Parse(count) + 1).ToString();
            }
            SRedPointUpdateMessage response = new SRedPointUpdateMessage();
            response.SetRedPointData(counts);
            connection.Send(MessageTypeID.S_BULLETIN_GET_NEW_COUNT_RESPONSE, response);
        }

        /// <summary>
        /// The bulletins in force; a bulletin's time goes out in seconds, as the announcement
        /// screen reads it.
        /// </summary>
        private static void BulletinList(Connection connection, object message)
        {
            SBulletinListResponse response = new SBulletinListResponse();
            response.setErrorCode((int)MessageErrorCode.SUCCESS);
            List<BulletinTitleInfo> list = new List<BulletinTitleInfo>();
            foreach (Bulletin bulletin in connection.World.Bulletins)
            {
                BulletinTitleInfo info = new BulletinTitleInfo();
                info.id = bulletin.Id;
                info.type = bulletin.Type;
                info.title = bulletin.Title;
                info.time = bulletin.Time / 1000;
                info.content = bulletin.Content;
                list.Add(info);
            }
            response.setBulletins(list);
            connection.Send(MessageTypeID.S_BULLETIN_GET_LIST_RESPONSE, response);
        }

        /// <summary>
        /// One page (from 1) of the suspended accounts. This server suspends no one, so every page
        /// is empty.
        /// </summary>
        private static void TerminatedAccounts(Connection connection, object message)
        {
            const int PAGE_SIZE = 20;
            int page = Math.Max(1, Convert.ToInt32(message));
            List<TerminatedAccountData> all = connection.World.TerminatedAccounts;
            STerminatedAccountListResponse response = new STerminatedAccountListResponse();
            response.setErrorCode((int)MessageErrorCode.SUCCESS);
            int first = (page - 1) * PAGE_SIZE;
            response.setAccounts(first < all.Count ? all.GetRange(first, Math.Min(PAGE_SIZE, all.Count - first)) : new List<TerminatedAccountData>());
            response.setTotalCount(all.Count);
            connection.Send(MessageTypeID.S_TERMINATED_ACCOUNT_LIST_RESPONSE, response);
        }

        /// <summary>
        /// The player's info and the game records of the day of the request's date (milliseconds).
        /// </summary>
        private static void CharacterInfo(Connection connection, object message)
        {
            Character character = connection.Character;
            if (character == null)
                return;
            CharacterInfoRequest request = (CharacterInfoRequest)message;
            DateTime day = DateTimeOffset.FromUnixTimeMilliseconds(request.date).UtcDateTime.Date;

            CharacterInfoResponse response = new CharacterInfoResponse();
            response.errorCode = (int)MessageErrorCode.SUCCESS;
            response.facePhoto = character.FacePhoto;
            response.level = character.Level;
            response.name = character.Name;
            response.cash = (long)character.BankCoin;
            response.goldCoin = Accounts.Coins(character.GoldCoin);
            response.luckyCoin = Accounts.Coins(character.LuckyCoin);
            response.gameInfoLog = new List<GameLogInfo>();
            decimal bet = 0;
            decimal score = 0;
            foreach (GameLogInfo log in character.GameLogs)
            {
                if (DateTimeOffset.FromUnixTimeMilliseconds(log.time).UtcDateTime.Date != day)
                    continue;
                if (!string.IsNullOrEmpty(request.gameType) && log.gameName != request.gameType)
                    continue;
                response.gameInfoLog.Add(log);
                bet += decimal.Parse(log.bet, System.Globalization.CultureInfo.InvariantCulture);
                score += decimal.Parse(log.score, System.Globalization.CultureInfo.InvariantCulture);
            }
            response.todayBet = Accounts.Coins(bet);
            response.todayScore = Accounts.Coins(score);
            connection.Send(MessageTypeID.S_CHARACTER_INFO_RESPONSE, response);
        }

        /// <summary>
        /// The recharge page: the cash points waiting to be collected and the ends of the bank's
        /// monthly and weekly fees.
        /// </summary>
        private static void RechargePage(Connection connection, object message)
        {
            Character character = connection.Character;
            if (character == null)
                return;
            SRechargePageResponse response = new SRechargePageResponse();
            response.errorCode = (int)MessageErrorCode.SUCCESS;
            response.cashPoint = character.Account.CashPoint;
            response.monthlyFeeEndTime = character.MonthlyFeeEndTime;
            response.weeklyFeeEndTime = character.WeeklyFeeEndTime;
            connection.Send(MessageTypeID.S_ZONE_OPEN_RECHAREGE_PAGE_RESPONSE, response);
        }

        /// <summary>
        /// The account's certification as the platform holds it (its certification page sets it).
        /// </summary>
        private static void RefreshAuthData(Connection connection, object message)
        {
            Account account = connection.Account;
            if (account == null)
                return;
            CRefreshImmedicateAuthDataResponse response = new CRefreshImmedicateAuthDataResponse();
            response.setHttpErrCode(200);
            if (account.Verified)
            {
                response.setErrorCode((int)MessageErrorCode.SUCCESS);
            }
            else
            {
                response.setErrorCode(0);
                response.setApiErrCode(1);
                response.setApiErrMsg("The account is not certified yet: open the certification page first.");
            }
            connection.Send(MessageTypeID.S_REFRESH_IMMEDICATE_AUTH_DATA_RESPONSE, response);
        }
    }
}
