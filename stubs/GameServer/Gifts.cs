// The stand-in for the game's server: gifts. A character of at least the gift level
// (CommonSettings.SEND_GIFT_LEVEL in Settings.json, the value the client checks too) sends gold
// coins and tradable items to another character by name; they move at once, both are told their
// new coins (and the receiver its items), and the gift is written in both records as given
// (NotifyData stage 11, "you gave him"). The answer to the request is its error code. The
// gift screen's lists come from C_GIFT_NOTIFY_DATA_REQUEST: nothing waits for an answer here, so
// the list under way is empty and the records hold the gifts of the last RECORD_DAYS days.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class Gifts
    {
        private const int STAGE_GIVEN = 11;
        private const int RECORD_DAYS = 3;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_GIFT_FIRST_SEND_REQUEST, SendGift);
            server.On(MessageTypeID.C_GIFT_NOTIFY_DATA_REQUEST, NotifyData);
        }

        private static void SendGift(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SendGiftRequest request = (SendGiftRequest)message;
            Character target = connection.World.FindCharacterByName(request.targetName ?? string.Empty);
            int level = Convert.ToInt32(UtilityConfig.GetSettingSection("CommonSettings").Value<string>(CommonSettingsType.SEND_GIFT_LEVEL.ToString()));
            Dictionary<string, int> items = request.items ?? new Dictionary<string, int>();

            int error = Errors.SUCCESS;
            if (target == null || target == me)
                error = Errors.GIFT_NO_TARGET;
            else if (me.Level < level || request.sendMoney < 0 || request.sendMoney > me.GoldCoin || (request.sendMoney == 0 && items.Count == 0))
                error = Errors.GIFT_NOT_ENOUGH;
            else
            {
                foreach (KeyValuePair<string, int> item in items)
                {
                    SSimpleItem held;
                    if (!me.HeldItems.TryGetValue(item.Key, out held) || held.getCount() < item.Value || item.Value <= 0)
                        error = Errors.GIFT_NOT_ENOUGH;
                }
            }
            if (error != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_GIFT_FIRST_SEND_RESPONSE, error);
                return;
            }

            me.GoldCoin -= request.sendMoney;
            target.GoldCoin += request.sendMoney;
            List<SSimpleItem> received = new List<SSimpleItem>();
            foreach (KeyValuePair<string, int> item in items)
            {
                SSimpleItem held = me.HeldItems[item.Key];
                string itemId = held.getItemId();
                List<object> values = held.getDynamicValues();
                Items.Take(me, item.Key, item.Value);
                SSimpleItem given = Items.Give(target, itemId, item.Value, values);
                SSimpleItem notice = new SSimpleItem(given);
                notice.setCount(item.Value);
                received.Add(notice);
            }

            NotifyData record = new NotifyData();
            record.stage = STAGE_GIVEN;
            record.senderName = me.Name;
            record.targerName = target.Name;
            record.createTime = World.Now;
            me.GiftRecords.Add(record);
            target.GiftRecords.Add(record);

            connection.Send(MessageTypeID.S_GIFT_FIRST_SEND_RESPONSE, Errors.SUCCESS);
            Accounts.TellAttributes(me, connection, PlayerAttributeType.GOLD_COIN);
            Accounts.TellAttributes(target, connection, PlayerAttributeType.GOLD_COIN);
            if (received.Count > 0 && target.IsOnline)
            {
                SpinRollItemDataResponse notice = new SpinRollItemDataResponse();
                notice.setErrorCode(Errors.SUCCESS);
                notice.setItemlist(received);
                target.Connection.Send(MessageTypeID.S_SPIN_ROLLITEM_RESPONSE, notice, connection);
            }
        }

        private static void NotifyData(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            long since = World.Now - RECORD_DAYS * 24L * 3600 * 1000;
            me.GiftRecords.RemoveAll(r => r.createTime < since);
            SGiftNotifyDataResponse response = new SGiftNotifyDataResponse();
            response.setErrorCode(Errors.SUCCESS);
            response.setNotifyList(new List<NotifyData>());
            response.setRecordList(new List<NotifyData>(me.GiftRecords));
            connection.Send(MessageTypeID.S_GIFT_NOTIFY_DATA_RESPONSE, response);
        }
    }
}
