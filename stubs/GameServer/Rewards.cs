// The stand-in for the game's server: the daily wheel and the continuous rewards. Rewards are paid
// in the coin the character plays with (trial coins until it has a level or VIP, gold coins
// after), and the client is told its new balance.
// The daily wheel: each day a character gets one turn; the slot it lands on is drawn with
// System.Random when the day's turn is first asked for (the client turns the wheel to the slot
// that the state names), the spin request takes the turn and the claim pays the slot's prize.
// The continuous rewards: the verification reward is paid once to a character of a certified
// account; the purchase rewards follow purchases, which this server does not sell, so there are
// none.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class Rewards
    {
        /// <summary>
        /// The wheel's prizes, slot by slot.
        /// </summary>
        private static readonly decimal[] s_wheel = { 100m, 500m, 200m, 1000m, 300m, 2000m, 800m, 5000m };

        private const decimal VERIFY_REWARD = 5000m;

        private const int WHEEL_STATE = 0;
        private const int WHEEL_SPIN = 1;
        private const int WHEEL_CLAIM = 2;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_REWARD_DAILY_ROULETTE_REQUEST, DailyWheel);
            server.On(MessageTypeID.C_GET_CONTINUE_REWARD, ContinueReward);
        }

        /// <summary>
        /// Pays coins in the coin the character plays with and tells its client.
        /// </summary>
        public static void Pay(Character character, Connection from, decimal coins)
        {
            if (character.PlaysTrialCoin)
            {
                character.TrialCoin += coins;
                Accounts.TellAttributes(character, from, PlayerAttributeType.TRIAL_COIN);
            }
            else
            {
                character.GoldCoin += coins;
                Accounts.TellAttributes(character, from, PlayerAttributeType.GOLD_COIN);
            }
        }

        private static void DailyWheel(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CRewardDailyRouletteRequest request = (CRewardDailyRouletteRequest)message;
            DateTime today = DateTime.UtcNow.Date;
            if (me.WheelDay != today)
            {
                me.WheelDay = today;
                me.WheelOrder = Guid.NewGuid().ToString("N");
                me.WheelSlot = connection.World.Random.Next(s_wheel.Length);
                me.WheelSpun = false;
                me.WheelClaimed = false;
            }

            int error = Errors.SUCCESS;
            switch (request.getType())
            {
                case WHEEL_STATE:
                    break;
                case WHEEL_SPIN:
                    if (request.getOrderID() != me.WheelOrder || me.WheelSpun)
                        error = Errors.REWARD_NOT_AVAILABLE;
                    else
                        me.WheelSpun = true;
                    break;
                case WHEEL_CLAIM:
                    if (request.getOrderID() != me.WheelOrder || !me.WheelSpun || me.WheelClaimed)
                        error = Errors.REWARD_NOT_AVAILABLE;
                    else
                        me.WheelClaimed = true;
                    break;
                default:
                    error = Errors.REWARD_NOT_AVAILABLE;
                    break;
            }

            SRewardDailyRouletteResponse response = new SRewardDailyRouletteResponse();
            response.setErrorCode(error);
            List<string> labels = new List<string>();
            foreach (decimal prize in s_wheel)
                labels.Add(prize.ToString("N0"));
            response.setRoulette(labels);
            response.setBingoIDX(me.WheelSlot);
            response.setRewardLevel(RewardLevel(s_wheel[me.WheelSlot]));
            response.setisCanSpin(!me.WheelSpun);
            response.setisCanGetReward(me.WheelSpun && !me.WheelClaimed);
            response.setOrderID(me.WheelOrder);
            connection.Send(MessageTypeID.S_REWARD_DAILY_ROULETTE_RESPONSE, response);

            if (error == Errors.SUCCESS && request.getType() == WHEEL_CLAIM)
                Pay(me, connection, s_wheel[me.WheelSlot]);
        }

        /// <summary>
        /// How the client shows the prize: 2 for the wheel's biggest, 1 for the others.
        /// </summary>
        private static int RewardLevel(decimal prize)
        {
            decimal top = 0;
            foreach (decimal p in s_wheel)
                top = Math.Max(top, p);
            return prize == top ? 2 : 1;
        }

        private static void ContinueReward(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CGetContinueRewardRequest request = (CGetContinueRewardRequest)message;
            int error = Errors.SUCCESS;
            bool payVerify = false;
            switch (request.getType())
            {
                case UI.DailyReward.DailyRewardUIController.TYPE_QUERY:
                    break;
                case UI.DailyReward.DailyRewardUIController.TYPE_VERIFY_REWARD:
                    if (!me.Account.Verified || me.VerifyRewardReceived)
                        error = Errors.REWARD_NOT_AVAILABLE;
                    else
                        payVerify = true;
                    break;
                default:
                    error = Errors.REWARD_NOT_AVAILABLE;
                    break;
            }
            if (payVerify)
                me.VerifyRewardReceived = true;

            ContinuiusRewardInfo info = new ContinuiusRewardInfo();
            info.verifyReward = (int)VERIFY_REWARD;
            info.verifyRewardIsReceive = me.VerifyRewardReceived ? 1 : 0;
            info.purchaseReward = 0;
            info.purchaseRewardIsReceive = 0;
            SGetContinueRewardResponse response = new SGetContinueRewardResponse();
            response.setErrorCode(error);
            response.setRewardInfo(info);
            connection.Send(MessageTypeID.S_GET_CONTINUE_REWARD, response);
            if (payVerify)
                Pay(me, connection, VERIFY_REWARD);
        }
    }
}
