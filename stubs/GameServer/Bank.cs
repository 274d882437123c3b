// The stand-in for the game's server: the bank. A character keeps gold coins in its bank: it
// deposits from and withdraws to the gold coins it carries, with the account's bank password
// (five wrong tries lock the bank for BANK_LOCK_MINUTES). Every change is written in the
// bankbook. The account's cash points (bought on the account platform, which this server does not
// sell) pay the bank's monthly and weekly fees and change into gold coins; a fee running gives a
// daily award into the bank, collected from the bank's reward list.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class Bank
    {
        private const int MAX_WRONG_PASSWORDS = 5;
        private const int BANK_LOCK_MINUTES = 30;
        private const int BANKBOOK_PAGE = 20;

        /// <summary>
        /// The fees in cash points, how long they run, and their daily award in gold coins.
        /// </summary>
        public const long MONTHLY_FEE_POINTS = 300;
        public const long WEEKLY_FEE_POINTS = 100;
        public const int MONTHLY_FEE_DAYS = 30;
        public const int WEEKLY_FEE_DAYS = 7;
        public const decimal MONTHLY_FEE_DAILY_AWARD = 1000m;
        public const decimal WEEKLY_FEE_DAILY_AWARD = 1000m;

        /// <summary>
        /// BankBuyFeeRequest.type of the weekly fee (ExchangePage sends it).
        /// </summary>
        private const int FEE_TYPE_WEEK = 4;

        /// <summary>
        /// Gold coins a cash point changes into.
        /// </summary>
        public const decimal GOLD_PER_POINT = 1m;

        /// <summary>
        /// How long the client waits before it asks for the reward list again.
        /// </summary>
        private const long REWARD_CHECK_INTERVAL = 60 * 1000;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_BANK_INFO_REQUEST, Info);
            server.On(MessageTypeID.C_BANK_DEPOSIT_REQUEST, Deposit);
            server.On(MessageTypeID.C_BANK_GET_CASH_REQUEST, Withdraw);
            server.On(MessageTypeID.C_BANK_CREATE_PASSWORD_REQUEST, (c, m) => CreatePassword(c, m, MessageTypeID.S_BANK_CREATE_PASSWORD_RESPONSE));
            server.On(MessageTypeID.C_BANK_CREATE_PASSWORD_INLOBBY_REQUEST, (c, m) => CreatePassword(c, m, MessageTypeID.S_BANK_CREATE_PASSWORD_INLOBBY_RESPONSE));
            server.On(MessageTypeID.C_BANK_CHANGE_PASSWORD_INLOBBY_REQUEST, ChangePassword);
            server.On(MessageTypeID.C_BANK_GET_BANKBOOK_DETAILS_REQUEST, Bankbook);
            server.On(MessageTypeID.C_BANK_MONTHLY_FEE_REQUEST, (c, m) => BuyFee(c, false, MessageTypeID.S_BANK_MONTHLY_FEE_RESPONSE));
            server.On(MessageTypeID.C_BANK_BUY_FEE_REQUEST, (c, m) => BuyFee(c, ((BankBuyFeeRequest)m).type == FEE_TYPE_WEEK, MessageTypeID.S_BANK_BUY_FEE_RESPONSE));
            server.On(MessageTypeID.C_BANK_CHANGE_POINT_TO_GOLD_REQUEST, PointToGold);
            server.On(MessageTypeID.C_CHECK_HAS_REBATE_REQUEST, RewardList);
            server.On(MessageTypeID.C_GET_MONTHLY_DAILY_AWARD_REBATE_REQUEST, (c, m) => Collect(c, MessageTypeID.S_GET_MONTHLY_DAILY_AWARD_REBATE_RESPONSE, true, false));
            server.On(MessageTypeID.C_GET_WEEKLY_DAILY_AWARD_REBATE_REQUEST, (c, m) => Collect(c, MessageTypeID.S_GET_WEEKLY_DAILY_AWARD_REBATE_RESPONSE, false, true));
            server.On(MessageTypeID.C_GET_ALL_REBATE_REQUEST, (c, m) => Collect(c, MessageTypeID.S_GET_ALL_REBATE_RESPONS, true, true));
            server.On(MessageTypeID.C_GET_COMMISON_REBATE_REQUEST, (c, m) => NothingToCollect(c, MessageTypeID.S_GET_COMMISON_REBATE_RESPONSE));
            server.On(MessageTypeID.C_GET_UPLINE_INVITE_REWARD_REQUEST, CollectInviteReward);
        }

        private static void Info(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SBankPageResponse response = new SBankPageResponse();
            response.errorCode = Errors.SUCCESS;
            response.bankGold = Accounts.Coins(me.BankCoin);
            connection.Send(MessageTypeID.S_BANK_INFO_RESPONSE, response);
        }

        private static BankResponse Response(Character me, int errorCode)
        {
            BankResponse response = new BankResponse();
            response.errorCode = errorCode;
            response.bankGold = Accounts.Coins(me.BankCoin);
            response.vip = me.Vip;
            response.vipExp = me.VipExp;
            response.accountCashPoint = me.Account.CashPoint;
            response.disableTime = me.Account.BankLockedUntil > World.Now ? me.Account.BankLockedUntil : 0;
            return response;
        }

        /// <summary>
        /// Checks the bank password: success, not set yet, locked, or wrong (the fifth wrong try
        /// in a row locks the bank).
        /// </summary>
        public static int CheckPassword(Account account, string password)
        {
            if (account.BankPassword == null)
                return (int)MessageErrorCode.PASSWORD_CREATE_NOT_YET;
            if (account.BankLockedUntil > World.Now)
                return (int)MessageErrorCode.PASSWORD_ERROR_DISABLE_TIME;
            if (account.BankPassword == (password ?? string.Empty).ToUpperInvariant())
            {
                account.BankPasswordErrors = 0;
                return Errors.SUCCESS;
            }
            account.BankPasswordErrors++;
            if (account.BankPasswordErrors >= MAX_WRONG_PASSWORDS)
            {
                account.BankPasswordErrors = 0;
                account.BankLockedUntil = World.Now + BANK_LOCK_MINUTES * 60 * 1000L;
                return (int)MessageErrorCode.PASSWORD_ERROR_DISABLE_TIME;
            }
            return Errors.BANK_PASSWORD_WRONG;
        }

        private static void Deposit(Connection connection, object message)
        {
            Move(connection, (BankRequest)message, true);
        }

        private static void Withdraw(Connection connection, object message)
        {
            Move(connection, (BankRequest)message, false);
        }

        /// <summary>
        /// Gold coins from the character into its bank (deposit) or back.
        /// </summary>
        private static void Move(Connection connection, BankRequest request, bool deposit)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            MessageTypeID reply = deposit ? MessageTypeID.S_BANK_DEPOSIT_RESPONSE : MessageTypeID.S_BANK_GET_CASH_RESPONSE;
            int error = CheckPassword(me.Account, request.password);
            decimal amount = request.gold;
            if (error == Errors.SUCCESS && (amount <= 0 || amount > (deposit ? me.GoldCoin : me.BankCoin)))
                error = Errors.BANK_NOT_ENOUGH_GOLD;
            if (error != Errors.SUCCESS)
            {
                connection.Send(reply, Response(me, error));
                return;
            }

            if (deposit)
            {
                me.GoldCoin -= amount;
                me.BankCoin += amount;
                Log(me, BankMoneyChangeWayType.ADD_BANK_DEPOSIT, amount);
            }
            else
            {
                me.BankCoin -= amount;
                me.GoldCoin += amount;
                Log(me, BankMoneyChangeWayType.SUB_BANK_GET_CASH, -amount);
            }
            connection.Send(reply, Response(me, Errors.SUCCESS));
            Accounts.TellAttributes(me, connection, PlayerAttributeType.GOLD_COIN);
        }

        /// <summary>
        /// Writes a change of the bank in the bankbook.
        /// </summary>
        public static void Log(Character character, BankMoneyChangeWayType way, decimal change)
        {
            SSimpleBankLog log = new SSimpleBankLog();
            log.eventDate = World.Now;
            log.changeWay = (int)way;
            log.belongsDate = log.eventDate;
            log.downlineName = string.Empty;
            log.bankGoldAfterChange = Accounts.Coins(character.BankCoin);
            log.bankGoldChangeValue = Accounts.Coins(change);
            character.Bankbook.Add(log);
        }

        private static void CreatePassword(Connection connection, object message, MessageTypeID reply)
        {
            Account account = connection.Account;
            if (account == null)
                return;
            BankRequest request = (BankRequest)message;
            int error = Errors.SUCCESS;
            if (account.BankPassword != null)
                error = Errors.BANK_PASSWORD_ALREADY_SET;
            else if (string.IsNullOrEmpty(request.password) || request.password != request.rePassword)
                error = Errors.BANK_PASSWORDS_DIFFER;
            if (error == Errors.SUCCESS)
                account.BankPassword = request.password.ToUpperInvariant();

            BankResponse response = connection.Character != null ? Response(connection.Character, error) : new BankResponse { errorCode = error };
            connection.Send(reply, response);
        }

        private static void ChangePassword(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            BankRequest request = (BankRequest)message;
            int error = CheckPassword(me.Account, request.oldPassword);
            if (error == Errors.SUCCESS && (string.IsNullOrEmpty(request.password) || request.password != request.rePassword))
                error = Errors.BANK_PASSWORDS_DIFFER;
            if (error == Errors.SUCCESS)
                me.Account.BankPassword = request.password.ToUpperInvariant();
            connection.Send(MessageTypeID.S_BANK_CHANGE_PASSWORD_INLOBBY_RESPONSE, Response(me, error));
        }

        /// <summary>
        /// The bankbook's entries between the two times (milliseconds, either order, both left
        /// out), newest first, a page at a time; none found is no list (the client then shows the
        /// entries it keeps).
        /// </summary>
        private static void Bankbook(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CBankBookDetailsRequest request = (CBankBookDetailsRequest)message;
            long from = Math.Min(request.getStartTime(), request.getEndTime());
            long to = Math.Max(request.getStartTime(), request.getEndTime());
            List<SSimpleBankLog> found = me.Bankbook.FindAll(l => l.eventDate > from && l.eventDate < to);
            found.Sort((x, y) => y.eventDate.CompareTo(x.eventDate));

            SBankBookDetailsResponse response = new SBankBookDetailsResponse();
            response.errorCode = Errors.SUCCESS;
            response.hasDetailLeft = found.Count > BANKBOOK_PAGE;
            response.bankBookDetails = found.Count > 0 ? found.GetRange(0, Math.Min(BANKBOOK_PAGE, found.Count)) : null;
            connection.Send(MessageTypeID.S_BANK_GET_BANKBOOK_DETAILS_RESPONSE, response);
        }

        /// <summary>
        /// Pays a fee with cash points; it runs on from its end, or from now.
        /// </summary>
        private static void BuyFee(Connection connection, bool weekly, MessageTypeID reply)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            long price = weekly ? WEEKLY_FEE_POINTS : MONTHLY_FEE_POINTS;
            if (me.Account.CashPoint < price)
            {
                connection.Send(reply, Response(me, Errors.BANK_NOT_ENOUGH_POINTS));
                return;
            }
            me.Account.CashPoint -= price;
            long days = (weekly ? WEEKLY_FEE_DAYS : MONTHLY_FEE_DAYS) * 24L * 3600 * 1000;
            BankResponse response;
            if (weekly)
            {
                me.WeeklyFeeEndTime = Math.Max(me.WeeklyFeeEndTime, World.Now) + days;
                response = Response(me, Errors.SUCCESS);
                response.endTime = me.WeeklyFeeEndTime;
            }
            else
            {
                me.MonthlyFeeEndTime = Math.Max(me.MonthlyFeeEndTime, World.Now) + days;
                response = Response(me, Errors.SUCCESS);
                response.endTime = me.MonthlyFeeEndTime;
            }
            connection.Send(reply, response);
        }

        private static void PointToGold(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            BankRequest request = (BankRequest)message;
            if (request.point <= 0 || me.Account.CashPoint < request.point)
            {
                connection.Send(MessageTypeID.S_BANK_CHANGE_POINT_TO_GOLD_RESPONSE, Response(me, Errors.BANK_NOT_ENOUGH_POINTS));
                return;
            }
            me.Account.CashPoint -= request.point;
            me.GoldCoin += request.point * GOLD_PER_POINT;
            connection.Send(MessageTypeID.S_BANK_CHANGE_POINT_TO_GOLD_RESPONSE, Response(me, Errors.SUCCESS));
            Accounts.TellAttributes(me, connection, PlayerAttributeType.GOLD_COIN);
        }

        /// <summary>
        /// Whether a fee that runs now has today's award still to collect.
        /// </summary>
        private static bool AwardWaiting(long feeEnd, DateTime lastCollected)
        {
            return feeEnd > World.Now && lastCollected < DateTime.UtcNow.Date;
        }

        private static SRebateData Award(RebateType type, decimal coins)
        {
            SRebateData data = new SRebateData();
            data.type = (int)type;
            data.belongsDate = new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeMilliseconds();
            data.downloadId = string.Empty;
            data.rebateCoins = Accounts.Coins(coins);
            return data;
        }

        /// <summary>
        /// The rewards waiting in the bank: the fees' daily awards, and what each character made
        /// with the asker's invite code has earned it. This server keeps no commissions.
        /// </summary>
        private static void RewardList(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SRebateCoinDataMessage response = new SRebateCoinDataMessage();
            response.errorCode = Errors.SUCCESS;
            response.nextCheckTime = World.Now + REWARD_CHECK_INTERVAL;
            if (AwardWaiting(me.MonthlyFeeEndTime, me.MonthlyAwardCollected))
                response.monthlyFeeDailyAwardRebate = Award(RebateType.MONTHLY_FEE_DAILY_PAY, MONTHLY_FEE_DAILY_AWARD);
            if (AwardWaiting(me.WeeklyFeeEndTime, me.WeeklyAwardCollected))
                response.weeklyFeeDailyAwardRebate = Award(RebateType.WEEKLY_FEE_DAILY_PAY, WEEKLY_FEE_DAILY_AWARD);
            response.commisonRebates = new List<SRebateData>();
            response.uplineInviteRewardRebate = new List<SRebateData>();
            foreach (Character invitee in me.Invitees.FindAll(c => c.InviteReward > 0))
            {
                SRebateData reward = Award(RebateType.UPLINE_INVITE_AWARD, invitee.InviteReward);
                reward.downloadId = invitee.GuidString;
                response.uplineInviteRewardRebate.Add(reward);
            }
            connection.Send(MessageTypeID.S_CHECK_HAS_REBATE_RESPONSE, response);
        }

        /// <summary>
        /// Collects the monthly and/or weekly fee's award of today into the bank.
        /// </summary>
        private static void Collect(Connection connection, MessageTypeID reply, bool monthly, bool weekly)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            decimal collected = 0;
            if (monthly && AwardWaiting(me.MonthlyFeeEndTime, me.MonthlyAwardCollected))
            {
                me.MonthlyAwardCollected = DateTime.UtcNow.Date;
                me.BankCoin += MONTHLY_FEE_DAILY_AWARD;
                collected += MONTHLY_FEE_DAILY_AWARD;
                Log(me, BankMoneyChangeWayType.ADD_MONTHLY_FEE_DAILY_PAY, MONTHLY_FEE_DAILY_AWARD);
            }
            if (weekly && AwardWaiting(me.WeeklyFeeEndTime, me.WeeklyAwardCollected))
            {
                me.WeeklyAwardCollected = DateTime.UtcNow.Date;
                me.BankCoin += WEEKLY_FEE_DAILY_AWARD;
                collected += WEEKLY_FEE_DAILY_AWARD;
                Log(me, BankMoneyChangeWayType.ADD_WEEKLY_FEE_DAILY_PAY, WEEKLY_FEE_DAILY_AWARD);
            }
            SGetRebateCoinResponse response = new SGetRebateCoinResponse();
            response.errorCode = collected > 0 ? Errors.SUCCESS : Errors.BANK_NOTHING_TO_COLLECT;
            response.bankGold = Accounts.Coins(me.BankCoin);
            connection.Send(reply, response);
        }

        /// <summary>
        /// The reward that the invited character named (by its guid) has earned, into the bank,
        /// once.
        /// </summary>
        private static void CollectInviteReward(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            Character invitee = me.Invitees.Find(c => c.GuidString == message as string);
            if (invitee == null || invitee.InviteReward <= 0)
            {
                NothingToCollect(connection, MessageTypeID.S_GET_UPLINE_INVITE_REWARD_RESPONSE);
                return;
            }
            me.BankCoin += invitee.InviteReward;
            Log(me, BankMoneyChangeWayType.ADD_UPLINE_INVITE_REWARD, invitee.InviteReward);
            invitee.InviteReward = 0;
            SGetRebateCoinResponse response = new SGetRebateCoinResponse();
            response.errorCode = Errors.SUCCESS;
            response.bankGold = Accounts.Coins(me.BankCoin);
            connection.Send(MessageTypeID.S_GET_UPLINE_INVITE_REWARD_RESPONSE, response);
        }

        /// <summary>
        /// Commissions: this server keeps none.
        /// </summary>
        private static void NothingToCollect(Connection connection, MessageTypeID reply)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SGetRebateCoinResponse response = new SGetRebateCoinResponse();
            response.errorCode = Errors.BANK_NOTHING_TO_COLLECT;
            response.bankGold = Accounts.Coins(me.BankCoin);
            connection.Send(reply, response);
        }
    }
}
