// The stand-in for the game's server: the characters' items. Each item a character holds has a
// serial number (SSimpleItem); what it does comes from the game's item table
// (StreamingAssets/ItemBoxBin.json): a gold coin card adds its value (its first dynamic value) to
// the gold coins, a silent card keeps its target from talking for its durationSec, an animation
// card is shown to its target, a change name card renames the character under the rules of a new
// name, a broadcast card sends its line to the chat of every player online (in the public
// channel that each is in). Using one takes one away. Other kinds are used where the games use
// them (slot cards with a spin), not from the item box. A new character starts holding one of
// each item card of the table (s_cardClasses), as it starts with its trial coins.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Items
    {
        /// <summary>
        /// The classes of the item cards: animation, broadcast, silent, slot and change name cards.
        /// </summary>
        private static readonly int[] s_cardClasses =
        {
            ItemClass.ANIMATION_CARD, ItemClass.CHANNEL_BROADCAST_CARD, ItemClass.SILENT_CARD, ItemClass.SLOT_CARD, ItemClass.CHANGE_NAME,
        };

        private static readonly JObject s_table = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath, "ItemBoxBin.json")))["itemMap"];
        private static int s_nextSerial = 1;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_ZONE_USE_ITEM_REQUEST, UseItem);
            server.On(MessageTypeID.C_ZONE_USE_CHANGE_NAME_CARD_REQUEST, UseChangeNameCard);
            server.On(MessageTypeID.C_ZONE_USE_BROADCAST_CARD_REQUEST, UseBroadcastCard);
        }

        /// <summary>
        /// The cards that a new character starts with: one of each item card of the table.
        /// </summary>
        public static void GiveStartingCards(Character character)
        {
            foreach (KeyValuePair<string, JToken> entry in s_table)
            {
                if (Array.IndexOf(s_cardClasses, entry.Value.Value<int>("classId")) >= 0)
                    Give(character, entry.Key, 1, new List<object>());
            }
        }

        private static JObject Entry(string itemId)
        {
            return itemId == null ? null : s_table[itemId] as JObject;
        }

        /// <summary>
        /// Gives the character new items of one kind (with the values that kind carries, a gold
        /// coin card's value first) and returns them as the client lists them.
        /// </summary>
        public static SSimpleItem Give(Character character, string itemId, int count, List<object> dynamicValues)
        {
            JObject entry = Entry(itemId);
            bool stackable = entry != null && entry.Value<bool>("stackable");
            if (stackable)
            {
                foreach (SSimpleItem held in character.HeldItems.Values)
                {
                    if (held.getItemId() == itemId)
                    {
                        held.setCount(held.getCount() + count);
                        CountItems(character);
                        return held;
                    }
                }
            }
            SSimpleItem item = new SSimpleItem();
            item.setSn("I" + (s_nextSerial++));
            item.setItemId(itemId);
            item.setCount(count);
            item.setDynamicValues(dynamicValues);
            character.HeldItems[item.getSn()] = item;
            CountItems(character);
            return item;
        }

        /// <summary>
        /// Takes count of the held item away; false when the character holds fewer.
        /// </summary>
        public static bool Take(Character character, string sn, int count)
        {
            SSimpleItem held;
            if (sn == null || !character.HeldItems.TryGetValue(sn, out held) || held.getCount() < count || count <= 0)
                return false;
            held.setCount(held.getCount() - count);
            if (held.getCount() == 0)
                character.HeldItems.Remove(sn);
            CountItems(character);
            return true;
        }

        /// <summary>
        /// The counts by item id that the login result carries.
        /// </summary>
        private static void CountItems(Character character)
        {
            character.Items.Clear();
            foreach (SSimpleItem held in character.HeldItems.Values)
            {
                int count;
                character.Items.TryGetValue(held.getItemId(), out count);
                character.Items[held.getItemId()] = count + held.getCount();
            }
        }

        private static void UseItem(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CUseItemRequest request = (CUseItemRequest)message;
            SSimpleItem item;
            if (request.getUseItemSn() == null || !me.HeldItems.TryGetValue(request.getUseItemSn(), out item))
            {
                connection.Send(MessageTypeID.S_ZONE_USE_ITEM_RESPONSE, Errors.ITEM_NOT_HELD);
                return;
            }
            JObject entry = Entry(item.getItemId());
            int classId = entry == null ? 0 : entry.Value<int>("classId");
            Character target = null;
            if (entry != null && entry.Value<bool>("needTarget"))
            {
                target = connection.World.FindCharacterByName(request.getTargetPlayerName() ?? string.Empty);
                if (target == null)
                {
                    connection.Send(MessageTypeID.S_ZONE_USE_ITEM_RESPONSE, Errors.CHAT_PLAYER_NOT_EXIST);
                    return;
                }
            }

            switch (classId)
            {
                case ItemClass.GOLD_COIN:
                    decimal value = item.getDynamicValues() != null && item.getDynamicValues().Count > 0 ? Convert.ToDecimal(item.getDynamicValues()[0]) : 0;
                    Take(me, item.getSn(), 1);
                    me.GoldCoin += value;
                    connection.Send(MessageTypeID.S_ZONE_USE_ITEM_RESPONSE, Errors.SUCCESS);
                    Accounts.TellAttributes(me, connection, PlayerAttributeType.GOLD_COIN);
                    break;

                case ItemClass.SILENT_CARD:
                    Take(me, item.getSn(), 1);
                    target.SilentExpireTime = Math.Max(target.SilentExpireTime, World.Now) + entry.Value<long>("durationSec") * 1000;
                    connection.Send(MessageTypeID.S_ZONE_USE_ITEM_RESPONSE, Errors.SUCCESS);
                    Accounts.TellAttributes(target, connection, PlayerAttributeType.SILENT_EXPIRE_TIME);
                    break;

                case ItemClass.ANIMATION_CARD:
                    Take(me, item.getSn(), 1);
                    connection.Send(MessageTypeID.S_ZONE_USE_ITEM_RESPONSE, Errors.SUCCESS);
                    break;

                default:
                    connection.Send(MessageTypeID.S_ZONE_USE_ITEM_RESPONSE, Errors.ITEM_CANNOT_USE);
                    break;
            }
        }

        /// <summary>
        /// A broadcast card's line goes to every player online, as a line of the card's user in
        /// each one's public channel; the answer is the error code. A character that may not talk
        /// (Chat.IsSilenced) may not broadcast either.
        /// </summary>
        private static void UseBroadcastCard(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CUseBroadcastCardRequest request = (CUseBroadcastCardRequest)message;
            SSimpleItem item;
            JObject entry = null;
            if (request.getCardSn() != null && me.HeldItems.TryGetValue(request.getCardSn(), out item))
                entry = Entry(item.getItemId());
            int error = Errors.SUCCESS;
            if (entry == null || entry.Value<int>("classId") != ItemClass.CHANNEL_BROADCAST_CARD)
                error = Errors.ITEM_NOT_HELD;
            else if (string.IsNullOrEmpty(request.getMessage()))
                error = Errors.ITEM_CANNOT_USE;
            else if (Chat.IsSilenced(me))
                error = Errors.CHAT_BANNED;
            connection.Send(MessageTypeID.S_ZONE_USE_BROADCAST_CARD_RESPONSE, error);
            if (error != Errors.SUCCESS)
                return;

            Take(me, request.getCardSn(), 1);
            foreach (Character player in connection.World.OnlineCharacters())
            {
                ChatMessageResponse line = new ChatMessageResponse();
                line.errorCode = Errors.SUCCESS;
                line.chatMessageList.Add(Chat.Line(me, player.ChannelId, request.getMessage(), Chat.ChannelName(player.ChannelId)));
                player.Connection.Send(MessageTypeID.S_CHANNEL_CHAT, line, connection);
            }
        }

        private static void UseChangeNameCard(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CUseChangeNameCardRequest request = (CUseChangeNameCardRequest)message;
            SUseChangeNameCardResponse response = new SUseChangeNameCardResponse();
            SSimpleItem item;
            JObject entry = null;
            if (request.getItemSn() != null && me.HeldItems.TryGetValue(request.getItemSn(), out item))
                entry = Entry(item.getItemId());
            string name = request.getName() ?? string.Empty;
            if (entry == null || entry.Value<int>("classId") != ItemClass.CHANGE_NAME)
                response.setErrorCode(Errors.ITEM_NOT_HELD);
            else
                response.setErrorCode((int)Accounts.CheckName(connection.World, name, me));

            if (response.getErrorCode() == Errors.SUCCESS)
            {
                Take(me, request.getItemSn(), 1);
                me.Name = name + World.NameCode(me.Name);
            }
            connection.Send(MessageTypeID.S_ZONE_USE_CHANGE_NAME_CARD_RESPONSE, response);
            if (response.getErrorCode() == Errors.SUCCESS)
                Accounts.TellAttributes(me, connection, PlayerAttributeType.NAME);
        }
    }
}
