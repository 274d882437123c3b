// The stand-in for the game's server: public chat channels, private lines and the customer
// service. A character that logs into the lobby joins the first public channel with room
// (S_CHANNEL_JOIN) and gets the channels' state (S_TIMER_UPDATE_CHANNEL_ALL_INFO), which everyone
// gets again when a channel's count changes; the players of a channel are told who comes and goes
// (S_TIMER_UPDATE_PLAYER_INFO). A channel line goes to everyone in the channel, the writer too,
// and the channel keeps its last LATEST lines. Private lines use channel 0: the writer and the
// listener get the line; a listener who is offline finds it when it next opens its chat
// (C_CHANNEL_OPEN_STATUS answers with S_GET_OFFLINE_MESSAGE_LIST). Opening a private room tells the
// other player when its lines were read (S_CHAT_READ_TIME). This server has no customer service
// staff: lines to it are kept and printed on the console, and no answer comes. Groups are in
// Groups.cs.
using System;
using System.Collections.Generic;
using AMF;

namespace GameServer
{
    public static class Chat
    {
        public const int PRIVATE_CHANNEL = 0;
        private const int LATEST = 30;
        private const string SERVICE_LISTENER = "CUSTOMER_SERVICE";

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_CHANNEL_ALL_INFO, ChannelAllInfo);
            server.On(MessageTypeID.C_CHANNEL_JOIN, JoinChannel);
            server.On(MessageTypeID.C_CHANNEL_CHANGE, ChangeChannel);
            server.On(MessageTypeID.C_CHANNEL_CHAT, ChannelChat);
            server.On(MessageTypeID.C_CHANNEL_PLAYER_LIST, ChannelPlayerList);
            server.On(MessageTypeID.C_CHANNEL_OPEN_STATUS, OpenStatus);
            server.On(MessageTypeID.C_PRIVATE_CHAT, PrivateChat);
            server.On(MessageTypeID.C_GET_PUBLIC_LATEST_MESSAGES_REQUEST, LatestMessages);
            server.On(MessageTypeID.C_SERVICE_SYS_REQUEST, ServiceLine);
            server.On(MessageTypeID.C_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE, ServiceAnswers);
            Groups.Register(server);
        }

        public static void OnLogin(Server server, Character character)
        {
            int channel = FreeChannel(server.World);
            if (channel != 0)
            {
                // The channels' state first, so that the client knows the channel that it joins.
                EnterChannel(server, character, channel, character.Connection);
                ChatMessage join = new ChatMessage(channel, string.Empty);
                join.errorCode = Errors.SUCCESS;
                character.Connection.Send(MessageTypeID.S_CHANNEL_JOIN, join);
            }
            Groups.OnLoginOrLogout(server, character);
        }

        public static void OnLogout(Server server, Character character)
        {
            int channel = character.ChannelId;
            character.ChannelId = 0;
            character.LastOnline = World.Now;
            if (channel != 0)
            {
                TellChannel(server, channel, character, PlayerStatus.Disconnect, null);
                BroadcastChannels(server, null);
            }
            Groups.OnLoginOrLogout(server, character);
        }

        private static int FreeChannel(World world)
        {
            for (int id = 1; id <= World.PUBLIC_CHANNELS; id++)
            {
                if (Members(world, id).Count < World.PUBLIC_CHANNEL_MAX_MEMBERS)
                    return id;
            }
            return 0;
        }

        public static List<Character> Members(World world, int channel)
        {
            return world.Characters.FindAll(c => c.IsOnline && c.ChannelId == channel);
        }

        /// <summary>
        /// Puts the character in the channel, tells the channel's players, and sends everyone the
        /// channels' new state.
        /// </summary>
        private static void EnterChannel(Server server, Character character, int channel, Connection from)
        {
            int old = character.ChannelId;
            if (old != 0)
                TellChannel(server, old, character, PlayerStatus.LeaveTheRoom, from);
            character.ChannelId = channel;
            TellChannel(server, channel, character, PlayerStatus.enterTheRoom, from);
            BroadcastChannels(server, from);
        }

        /// <summary>
        /// The players of the channel (the one who came or went left out) learn what it did.
        /// </summary>
        private static void TellChannel(Server server, int channel, Character player, PlayerStatus status, Connection from)
        {
            AMFObject notice = new AMFObject(typeof(ChatChannelDataMessage).FullName);
            notice["playerList"] = new List<object> { PlayerData(player, channel, (int)status) };
            notice["channelData"] = new Dictionary<int, ChannelInfo>();
            foreach (Character other in Members(server.World, channel))
            {
                if (other != player)
                    other.Connection.Send(MessageTypeID.S_TIMER_UPDATE_PLAYER_INFO, notice, from);
            }
        }

        /// <summary>
        /// A player as a chat player list shows it.
        /// </summary>
        public static AMFObject PlayerData(Character player, int channel, int status)
        {
            AMFObject data = new AMFObject(typeof(PlayerChatData).FullName);
            data["name"] = player.Name;
            data["facephoto"] = player.FacePhoto;
            data["channelID"] = channel;
            data["playerStatus"] = status;
            data["level"] = player.Level;
            data["vip"] = player.Vip;
            data["goldCoin"] = Accounts.Coins(player.PlaysTrialCoin ? player.TrialCoin : player.GoldCoin);
            data["isOnline"] = player.IsOnline;
            data["time"] = player.IsOnline ? World.Now : player.LastOnline;
            return data;
        }

        /// <summary>
        /// The public channels and the public groups, with their counts.
        /// </summary>
        private static ChatChannelDataMessage ChannelData(World world, Character viewer)
        {
            ChatChannelDataMessage message = new ChatChannelDataMessage();
            message.playerList = new List<PlayerChatData>();
            message.channelData = new Dictionary<int, ChannelInfo>();
            for (int id = 1; id <= World.PUBLIC_CHANNELS; id++)
            {
                ChannelInfo info = new ChannelInfo(ChannelName(id), id);
                info.length = Members(world, id).Count;
                info.maxMember = World.PUBLIC_CHANNEL_MAX_MEMBERS;
                message.channelData[id] = info;
            }
            foreach (Group group in world.Groups.Values)
            {
                if (group.IsPublic || group.Members.Contains(viewer))
                    message.channelData[group.Id] = Groups.Info(world, group, group.Members.Contains(viewer));
            }
            return message;
        }

        private static void BroadcastChannels(Server server, Connection from)
        {
            foreach (Character other in server.World.OnlineCharacters())
                other.Connection.Send(MessageTypeID.S_TIMER_UPDATE_CHANNEL_ALL_INFO, ChannelData(server.World, other), from);
        }

        private static void ChannelAllInfo(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            connection.Send(MessageTypeID.S_TIMER_UPDATE_CHANNEL_ALL_INFO, ChannelData(connection.World, connection.Character));
        }

        /// <summary>
        /// Back to a public channel: the first with room.
        /// </summary>
        private static void JoinChannel(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            int channel = FreeChannel(connection.World);
            ChatMessage response = new ChatMessage(channel, string.Empty);
            if (channel == 0)
            {
                response.errorCode = Errors.CHAT_CHANNEL_FULL;
                connection.Send(MessageTypeID.S_CHANNEL_JOIN, response);
                return;
            }
            response.errorCode = Errors.SUCCESS;
            connection.Send(MessageTypeID.S_CHANNEL_JOIN, response);
            if (me.ChannelId != channel)
                EnterChannel(connection.Server, me, channel, connection);
        }

        private static void ChangeChannel(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            ChatMessage request = (ChatMessage)message;
            ChatMessage response = new ChatMessage(request.channel, string.Empty);
            if (request.channel < 1 || request.channel > World.PUBLIC_CHANNELS)
                response.errorCode = Errors.CHAT_CHANNEL_NOT_EXIST;
            else if (request.channel != me.ChannelId && Members(connection.World, request.channel).Count >= World.PUBLIC_CHANNEL_MAX_MEMBERS)
                response.errorCode = Errors.CHAT_CHANNEL_FULL;
            else
                response.errorCode = Errors.SUCCESS;
            if (response.errorCode != Errors.SUCCESS)
                response.channel = me.ChannelId;
            connection.Send(MessageTypeID.S_CHANNEL_CHANGE, response);
            if (response.errorCode == Errors.SUCCESS && request.channel != me.ChannelId)
                EnterChannel(connection.Server, me, request.channel, connection);
        }

        /// <summary>
        /// The name of a public channel.
        /// </summary>
        public static string ChannelName(int id)
        {
            return "Channel " + id;
        }

        /// <summary>
        /// A line to the writer's public channel, or to one of its groups (id 901 and up); the line
        /// names the channel or group it went to.
        /// </summary>
        private static void ChannelChat(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            ChatMessage request = (ChatMessage)message;
            ChatMessageResponse response = new ChatMessageResponse();
            if (IsSilenced(me))
            {
                response.errorCode = Errors.CHAT_BANNED;
                connection.Send(MessageTypeID.S_CHANNEL_CHAT, response);
                return;
            }

            ChatMessage line = Line(me, request.channel, request.words, ChannelName(request.channel));
            if (request.channel >= World.FIRST_GROUP_ID)
            {
                Groups.Say(connection, me, request.channel, line);
                return;
            }
            if (request.channel != me.ChannelId)
            {
                response.errorCode = Errors.CHAT_NOT_IN_CHANNEL;
                connection.Send(MessageTypeID.S_CHANNEL_CHAT, response);
                return;
            }

            List<ChatMessage> history;
            if (!connection.World.ChannelHistory.TryGetValue(request.channel, out history))
            {
                history = new List<ChatMessage>();
                connection.World.ChannelHistory[request.channel] = history;
            }
            history.Add(line);
            if (history.Count > LATEST)
                history.RemoveAt(0);

            response.errorCode = Errors.SUCCESS;
            response.chatMessageList.Add(line);
            foreach (Character other in Members(connection.World, request.channel))
            {
                if (other == me || !other.Ignores.Contains(me))
                    other.Connection.Send(MessageTypeID.S_CHANNEL_CHAT, response, connection);
            }
        }

        /// <summary>
        /// Whether the character may not talk: banned (-1 for good, else until a time) or under a
        /// silent card, as ChatRoomUI reads the two times (milliseconds).
        /// </summary>
        public static bool IsSilenced(Character character)
        {
            return character.BanTalkTime == -1 || World.Now < character.BanTalkTime || World.Now < character.SilentExpireTime;
        }

        /// <summary>
        /// A line as the server hands it on: who wrote it, with the writer's face and the time.
        /// </summary>
        public static ChatMessage Line(Character writer, int channel, string words, string listener)
        {
            ChatMessage line = new ChatMessage(writer.Name, words ?? string.Empty, listener, channel, writer.FacePhoto);
            line.nowTime = World.Now;
            line.errorCode = Errors.SUCCESS;
            return line;
        }

        private static void ChannelPlayerList(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            ChatMessage request = (ChatMessage)message;
            AMFObject response = new AMFObject(typeof(ChatPlayerListResponse).FullName);
            List<object> players = new List<object>();
            foreach (Character player in Members(connection.World, request.channel))
                players.Add(PlayerData(player, request.channel, (int)PlayerStatus.enterTheRoom));
            response["playerList"] = players;
            response["ownerName"] = string.Empty;
            response["errorCode"] = request.channel >= 1 && request.channel <= World.PUBLIC_CHANNELS ? Errors.SUCCESS : Errors.CHAT_CHANNEL_NOT_EXIST;
            connection.Send(MessageTypeID.S_CHANNEL_PLAYER_LIST, response);
        }

        private static void PrivateChat(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            ChatMessage request = (ChatMessage)message;
            Character target = connection.World.FindCharacterByName(request.listeners ?? string.Empty);
            ChatMessage line = Line(me, PRIVATE_CHANNEL, request.words, target != null ? target.Name : request.listeners);
            if (target == null || target == me)
                line.errorCode = Errors.CHAT_PLAYER_NOT_EXIST;
            else if (IsSilenced(me))
                line.errorCode = Errors.CHAT_BANNED;
            else if (target.Ignores.Contains(me))
                line.errorCode = Errors.CHAT_BLOCKED;
            connection.Send(MessageTypeID.S_PRIVATE_CHAT, line);
            if (line.errorCode != Errors.SUCCESS)
                return;

            if (target.IsOnline)
                target.Connection.Send(MessageTypeID.S_PRIVATE_CHAT, line, connection);
            else
                target.PrivateOffline.Add(line);
        }

        /// <summary>
        /// The client opens or closes a room: a private room (channel 0 with the other player's
        /// name), a group (its id) or the customer service. Opening hands over the lines that
        /// waited for the player and tells a private partner that its lines were read.
        /// </summary>
        private static void OpenStatus(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            ChannelStatusMessage status = (ChannelStatusMessage)message;
            if (!status.isOpen)
                return;

            if (status.channelId >= World.FIRST_GROUP_ID)
            {
                Groups.SendOffline(connection, me, status.channelId);
                return;
            }
            if (status.listener == SERVICE_LISTENER)
                return;

            if (me.PrivateOffline.Count > 0)
            {
                ChatMessageResponse waiting = new ChatMessageResponse();
                waiting.errorCode = Errors.SUCCESS;
                waiting.chatMessageList.AddRange(me.PrivateOffline);
                me.PrivateOffline.Clear();
                connection.Send(MessageTypeID.S_GET_OFFLINE_MESSAGE_LIST, waiting);
            }

            Character partner = connection.World.FindCharacterByName(status.listener ?? string.Empty);
            if (partner != null && partner != me && partner.IsOnline)
            {
                ChatReadTimeInfo read = new ChatReadTimeInfo();
                read.nickName = me.Name;
                read.readTime = World.Now;
                read.errorCode = Errors.SUCCESS;
                partner.Connection.Send(MessageTypeID.S_CHAT_READ_TIME, read, connection);
            }
        }

        /// <summary>
        /// The last lines of a public channel.
        /// </summary>
        private static void LatestMessages(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            CGetPublicLatestMessagesRequest request = (CGetPublicLatestMessagesRequest)message;
            SGetPublicLatestMessagesResponse response = new SGetPublicLatestMessagesResponse();
            // No public channel yet (the chat window asks as it is made, before the channel join).
            if (request.getChannelID() < 1 || request.getChannelID() > World.PUBLIC_CHANNELS)
            {
                response.setErrorCode(Errors.CHAT_CHANNEL_NOT_EXIST);
                connection.Send(MessageTypeID.S_GET_PUBLIC_LATEST_MESSAGES_RESPONSE, response);
                return;
            }
            List<ChatMessage> history;
            connection.World.ChannelHistory.TryGetValue(request.getChannelID(), out history);
            response.setErrorCode(Errors.SUCCESS);
            response.setLatestMessages(history != null ? new List<ChatMessage>(history) : new List<ChatMessage>());
            connection.Send(MessageTypeID.S_GET_PUBLIC_LATEST_MESSAGES_RESPONSE, response);
        }

        /// <summary>
        /// A line to the customer service: kept and printed; no one here answers it.
        /// </summary>
        private static void ServiceLine(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            ChatServiceRequest request = (ChatServiceRequest)message;
            Server.Log("customer service line from " + me.Name + ": " + request.getMsg());
        }

        /// <summary>
        /// The customer service's answers that waited for the player: with no staff here there
        /// are none.
        /// </summary>
        private static void ServiceAnswers(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            connection.Send(MessageTypeID.S_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE, new CustomerSerivceOfflineMessage());
        }
    }
}
