// The stand-in for the game's server: friends, the block list and the player search. A player
// adds another as a friend; the other is told (S_SOCIAL_ADMITTED) and may accept, which makes
// them true friends (each in the other's list), or refuse. Friends are told when a player comes
// online or goes offline (S_SOCIAL_IS_ONLINE).
// SocialMessage: socialType 0 friend, 1 block list, 2 a request waiting for an answer;
// operationType 0 add (accept), 1 remove (refuse).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class Social
    {
        private const int TYPE_FRIEND = 0;
        private const int TYPE_BLOCK = 1;
        private const int TYPE_REQUEST = 2;
        private const int OP_ADD = 0;
        private const int OP_REMOVE = 1;
        private const int SEARCH_LIMIT = 20;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_GET_SOCIAL_LIST, SocialList);
            server.On(MessageTypeID.C_SOCIAL_CHANGE, SocialChange);
            server.On(MessageTypeID.C_SEARCH_PLAYER_INFO, SearchPlayerInfo);
            server.On(MessageTypeID.C_SEARCH_PLAYER_LIST, SearchPlayerList);
        }

        public static void OnLogin(Server server, Character character)
        {
            TellFriends(server, character, true);
        }

        public static void OnLogout(Server server, Character character)
        {
            TellFriends(server, character, false);
        }

        /// <summary>
        /// The players who list the character as a friend learn whether it is online.
        /// </summary>
        private static void TellFriends(Server server, Character character, bool online)
        {
            foreach (Character other in server.World.OnlineCharacters())
            {
                if (other != character && other.Friends.Contains(character))
                    other.Connection.Send(MessageTypeID.S_SOCIAL_IS_ONLINE, Data(other, character, online), character.Connection);
            }
        }

        /// <summary>
        /// How the viewer sees the player in its lists.
        /// </summary>
        private static PlayerSocialData Data(Character viewer, Character player, bool online)
        {
            return new PlayerSocialData(player.Name, online, IsTrueFriend(viewer, player), player.FacePhoto);
        }

        private static bool IsTrueFriend(Character a, Character b)
        {
            return a.Friends.Contains(b) && b.Friends.Contains(a);
        }

        private static void SocialList(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SocialDataListResponse response = new SocialDataListResponse();
            response.friendList = me.Friends.ConvertAll(c => Data(me, c, c.IsOnline));
            response.ignoreList = me.Ignores.ConvertAll(c => Data(me, c, c.IsOnline));
            response.admittedList = me.Admitted.ConvertAll(c => Data(me, c, c.IsOnline));
            connection.Send(MessageTypeID.S_GET_SOCIAL_LIST, response);
        }

        private static void SocialChange(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            SocialMessage request = (SocialMessage)message;
            SocialMessage response = new SocialMessage(request.socialType, request.operationType, request.targetName, string.Empty);
            Character target = connection.World.FindCharacterByName(request.targetName ?? string.Empty);
            response.errorCode = Change(connection, me, target, request.socialType, request.operationType);
            if (target != null)
            {
                response.targetName = target.Name;
                response.facephoto = target.FacePhoto;
                response.isTargetOnline = target.IsOnline;
                response.isTureFriend = IsTrueFriend(me, target);
            }
            connection.Send(MessageTypeID.S_SOCIAL_CHANGE, response);
        }

        private static int Change(Connection connection, Character me, Character target, int type, int operation)
        {
            if (target == null)
                return Errors.SOCIAL_PLAYER_NOT_EXIST;
            if (target == me)
                return Errors.SOCIAL_SELF;

            switch (type * 10 + operation)
            {
                case TYPE_FRIEND * 10 + OP_ADD:
                    if (me.Friends.Contains(target))
                        return Errors.SOCIAL_ALREADY;
                    me.Friends.Add(target);
                    me.Admitted.Remove(target);
                    if (!target.Friends.Contains(me) && !target.Admitted.Contains(me) && !target.Ignores.Contains(me))
                    {
                        target.Admitted.Add(me);
                        if (target.IsOnline)
                            target.Connection.Send(MessageTypeID.S_SOCIAL_ADMITTED, Data(target, me, true), connection);
                    }
                    else if (target.Friends.Contains(me) && target.IsOnline)
                    {
                        TellBecameTrueFriends(connection, target, me);
                    }
                    return Errors.SUCCESS;

                case TYPE_FRIEND * 10 + OP_REMOVE:
                    if (!me.Friends.Remove(target))
                        return Errors.SOCIAL_NOT_LISTED;
                    target.Admitted.Remove(me);
                    return Errors.SUCCESS;

                case TYPE_BLOCK * 10 + OP_ADD:
                    if (me.Ignores.Contains(target))
                        return Errors.SOCIAL_ALREADY;
                    if (me.Friends.Contains(target))
                        return Errors.SOCIAL_ALREADY;
                    me.Ignores.Add(target);
                    me.Admitted.Remove(target);
                    return Errors.SUCCESS;

                case TYPE_BLOCK * 10 + OP_REMOVE:
                    return me.Ignores.Remove(target) ? Errors.SUCCESS : Errors.SOCIAL_NOT_LISTED;

                case TYPE_REQUEST * 10 + OP_ADD:
                    if (!me.Admitted.Remove(target))
                        return Errors.SOCIAL_NOT_LISTED;
                    if (!me.Friends.Contains(target))
                        me.Friends.Add(target);
                    if (target.IsOnline && target.Friends.Contains(me))
                        TellBecameTrueFriends(connection, target, me);
                    return Errors.SUCCESS;

                case TYPE_REQUEST * 10 + OP_REMOVE:
                    return me.Admitted.Remove(target) ? Errors.SUCCESS : Errors.SOCIAL_NOT_LISTED;
            }
            return Errors.SOCIAL_NOT_LISTED;
        }

        /// <summary>
        /// The player who asked first learns that the other now lists it too.
        /// </summary>
        private static void TellBecameTrueFriends(Connection from, Character asker, Character other)
        {
            SocialMessage notice = new SocialMessage(TYPE_FRIEND, OP_ADD, other.Name, other.FacePhoto);
            notice.isTargetOnline = other.IsOnline;
            notice.isTureFriend = true;
            notice.errorCode = Errors.SUCCESS;
            asker.Connection.Send(MessageTypeID.S_SOCIAL_CHANGE, notice, from);
        }

        public static ChatSearchResponse SearchInfo(Character player)
        {
            ChatSearchResponse info = new ChatSearchResponse();
            info.name = player.Name;
            info.level = player.Level;
            info.vip = player.Vip;
            info.goldCoin = Accounts.Coins(player.PlaysTrialCoin ? player.TrialCoin : player.GoldCoin);
            info.facePhoto = player.FacePhoto;
            info.errorCode = Errors.SUCCESS;
            return info;
        }

        private static void SearchPlayerInfo(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            ChatSearchRequest request = (ChatSearchRequest)message;
            Character player = connection.World.FindCharacterByName(request.name ?? string.Empty);
            ChatSearchResponse response;
            if (player == null)
            {
                response = new ChatSearchResponse();
                response.name = request.name;
                response.errorCode = Errors.SOCIAL_PLAYER_NOT_EXIST;
            }
            else
            {
                response = SearchInfo(player);
            }
            connection.Send(MessageTypeID.S_SEARCH_PLAYER_INFO, response);
        }

        /// <summary>
        /// The players whose name holds the text, at most SEARCH_LIMIT, the asker left out.
        /// </summary>
        private static void SearchPlayerList(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            string text = Convert.ToString(message) ?? string.Empty;
            SearchPlayerListResponse response = new SearchPlayerListResponse();
            response.errorCode = Errors.SUCCESS;
            response.playerInfolist = new List<ChatSearchResponse>();
            foreach (Character player in connection.World.Characters)
            {
                if (response.playerInfolist.Count >= SEARCH_LIMIT)
                    break;
                if (player != me && text.Length > 0 && player.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    response.playerInfolist.Add(SearchInfo(player));
            }
            connection.Send(MessageTypeID.S_SEARCH_PLAYER_LIST, response);
        }
    }
}
