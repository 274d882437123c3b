// The stand-in for the game's server: chat groups (channel ids 901 and up). A player creates a
// group, public (listed to everyone) or private, within the number that the game's level table
// allows it (the higher of its VIP row and the row its level reaches, as GroupsCreate checks),
// and invites friends; an invited player or, for a public group, anyone joins it. The owner may
// kick members; when the owner leaves, the group closes. Group lines go to the members online;
// the others find them when they next open the group (S_GET_OFFLINE_MESSAGE_LIST) and see their
// count in their group list.
using System;
using System.Collections.Generic;
using AMF;

namespace GameServer
{
    public static class Groups
    {
        private const int MAX_NAME_LENGTH = 10;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_CREATE_GROUP, CreateGroup);
            server.On(MessageTypeID.C_JOIN_GROUP, JoinGroup);
            server.On(MessageTypeID.C_LEAVE_GROUP, LeaveGroup);
            server.On(MessageTypeID.C_INVITE_GROUP, InviteGroup);
            server.On(MessageTypeID.C_CANCEL_INVITE_MESSAGE, CancelInvite);
            server.On(MessageTypeID.C_KICK_MEMBER, KickMembers);
            server.On(MessageTypeID.C_GROUP_PLAYER_LIST, GroupPlayerList);
            server.On(MessageTypeID.C_GET_PLAYER_GROUP_LIST, PlayerGroupList);
            server.On(MessageTypeID.C_GET_PLAYER_GROUP_LIST_ONLY, PlayerGroupListOnly);
            server.On(MessageTypeID.C_GET_PLAYER_INVITE_MESSAGE, PlayerInvites);
        }

        /// <summary>
        /// The other members online learn how many of each group are online now.
        /// </summary>
        public static void OnLoginOrLogout(Server server, Character character)
        {
            foreach (Group group in server.World.Groups.Values)
            {
                if (!group.Members.Contains(character))
                    continue;
                ChatStatusListNotify notice = new ChatStatusListNotify();
                notice.privateGroupMemberCount[group.Id] = group.Members.FindAll(m => m.IsOnline).Count;
                foreach (Character member in group.Members)
                {
                    if (member != character && member.IsOnline)
                        member.Connection.Send(MessageTypeID.S_PRIVATE_ONLINE_OFFLINE_NOTIFY, notice, character.Connection);
                }
            }
        }

        /// <summary>
        /// The group as a channel list shows it; its password only to its members.
        /// </summary>
        public static ChannelInfo Info(World world, Group group, bool forMember)
        {
            ChannelInfo info = new ChannelInfo(group.Name, group.Id);
            info.isPublic = group.IsPublic;
            info.length = group.Members.Count;
            info.maxMember = MaxMembers(world, group);
            info.ownerName = group.Owner.Name;
            info.hasPassword = !string.IsNullOrEmpty(group.Password);
            info.createTime = group.CreateTime;
            info.password = forMember ? group.Password : string.Empty;
            return info;
        }

        /// <summary>
        /// A limit of the level table as it counts for the character: the higher of its VIP
        /// row's and the value of the row its level reaches.
        /// </summary>
        private static int Limit(World world, Character character, Func<VipLevel, int> value)
        {
            VipLevel byLevel = world.VipLevels[0];
            foreach (VipLevel row in world.VipLevels)
            {
                if (character.Level >= row.playerlv)
                    byLevel = row;
            }
            return Math.Max(value(world.Vip(character.Vip)), value(byLevel));
        }

        private static int MaxMembers(World world, Group group)
        {
            if (group.IsPublic)
                return Limit(world, group.Owner, r => r.maxGroupMemberCount);
            return Limit(world, group.Owner, r => r.maxPrivateGroupMemberCount);
        }

        private static GroupMessage Answer(int channel, int errorCode)
        {
            GroupMessage answer = new GroupMessage(channel);
            answer.errorCode = errorCode;
            return answer;
        }

        private static Group Find(World world, int channel)
        {
            Group group;
            world.Groups.TryGetValue(channel, out group);
            return group;
        }

        private static void CreateGroup(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            GroupMessage request = (GroupMessage)message;
            World world = connection.World;
            string name = request.groupName ?? string.Empty;
            int owned = 0;
            foreach (Group existing in world.Groups.Values)
            {
                if (existing.Owner == me && existing.IsPublic == request.isPublic)
                    owned++;
            }
            int allowed = request.isPublic
                ? Limit(world, me, r => r.maxCreateGroupCount)
                : Limit(world, me, r => r.maxPrivateCreateGroupCount);

            if (name.Length == 0 || name.Length > MAX_NAME_LENGTH)
            {
                connection.Send(MessageTypeID.S_CREATE_GROUP, Answer(0, Errors.CHAT_GROUP_NAME));
                return;
            }
            if (owned >= allowed)
            {
                connection.Send(MessageTypeID.S_CREATE_GROUP, Answer(0, Errors.CHAT_GROUP_LIMIT));
                return;
            }

            Group group = new Group();
            group.Id = world.NextGroupId++;
            group.Name = name;
            group.Password = request.password ?? string.Empty;
            group.IsPublic = request.isPublic;
            group.Owner = me;
            group.CreateTime = World.Now;
            group.Members.Add(me);
            world.Groups[group.Id] = group;

            GroupMessage answer = Answer(group.Id, Errors.SUCCESS);
            answer.groupName = group.Name;
            answer.password = group.Password;
            answer.isPublic = group.IsPublic;
            answer.name = me.Name;
            connection.Send(MessageTypeID.S_CREATE_GROUP, answer);
            Invite(connection, me, group, request.members);
        }

        /// <summary>
        /// Invites the named players (friends of the inviter, not yet members); those online are
        /// told at once (S_INVITE_INFO), the others find the invitation in their invite list.
        /// </summary>
        private static void Invite(Connection connection, Character inviter, Group group, List<string> names)
        {
            if (names == null)
                return;
            foreach (string name in names)
            {
                Character invitee = connection.World.FindCharacterByName(name ?? string.Empty);
                if (invitee == null || group.Members.Contains(invitee) || group.Invites.ContainsKey(invitee))
                    continue;
                group.Invites[invitee] = inviter;
                if (invitee.IsOnline)
                    invitee.Connection.Send(MessageTypeID.S_INVITE_INFO, InviteNotice(group, inviter), connection);
            }
        }

        private static GroupMessage InviteNotice(Group group, Character inviter)
        {
            GroupMessage notice = Answer(group.Id, Errors.SUCCESS);
            notice.name = inviter.Name;
            notice.groupName = group.Name;
            notice.password = group.Password;
            notice.facephoto = inviter.FacePhoto;
            notice.isPublic = group.IsPublic;
            return notice;
        }

        private static void JoinGroup(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            GroupMessage request = (GroupMessage)message;
            Group group = Find(connection.World, request.channel);
            int error = Errors.SUCCESS;
            if (group == null)
                error = Errors.CHAT_GROUP_NOT_EXIST;
            else if (!group.Members.Contains(me))
            {
                bool invited = group.Invites.ContainsKey(me);
                if (!invited && !group.IsPublic)
                    error = Errors.CHAT_NOT_MEMBER;
                else if (!invited && !string.IsNullOrEmpty(group.Password) && group.Password != request.password)
                    error = Errors.CHAT_WRONG_PASSWORD;
                else if (group.Members.Count >= MaxMembers(connection.World, group))
                    error = Errors.CHAT_CHANNEL_FULL;
            }

            GroupMessage answer = Answer(request.channel, error);
            if (error != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_JOIN_GROUP, answer);
                return;
            }

            bool joined = !group.Members.Contains(me);
            if (joined)
            {
                group.Invites.Remove(me);
                group.Members.Add(me);
            }
            answer.groupName = group.Name;
            answer.password = group.Password;
            answer.isPublic = group.IsPublic;
            answer.name = me.Name;
            connection.Send(MessageTypeID.S_JOIN_GROUP, answer);
            if (joined)
                TellMembers(connection, group, me, PlayerChatStatusType.ONLINE);
        }

        /// <summary>
        /// The other members online learn that a player joined (ONLINE) or left (OFFLINE).
        /// </summary>
        private static void TellMembers(Connection connection, Group group, Character player, PlayerChatStatusType status)
        {
            ChatStatusNotify notice = new ChatStatusNotify();
            notice.playerName = player.Name;
            notice.groupID = group.Id;
            notice.playerStatus = (int)status;
            foreach (Character member in group.Members)
            {
                if (member != player && member.IsOnline)
                    member.Connection.Send(MessageTypeID.S_GROUP_JOIN_LEAVE_NOTIFY, notice, connection);
            }
        }

        private static void LeaveGroup(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            GroupMessage request = (GroupMessage)message;
            Group group = Find(connection.World, request.channel);
            if (group == null || !group.Members.Contains(me))
            {
                GroupMessage refused = Answer(request.channel, group == null ? Errors.CHAT_GROUP_NOT_EXIST : Errors.CHAT_NOT_MEMBER);
                refused.name = me.Name;
                connection.Send(MessageTypeID.S_LEAVE_GROUP, refused);
                return;
            }

            GroupMessage answer = Answer(group.Id, Errors.SUCCESS);
            answer.name = me.Name;
            connection.Send(MessageTypeID.S_LEAVE_GROUP, answer);
            if (group.Owner == me)
            {
                Close(connection, group);
                return;
            }
            group.Members.Remove(me);
            me.GroupOffline.Remove(group.Id);
            TellMembers(connection, group, me, PlayerChatStatusType.OFFLINE);
        }

        /// <summary>
        /// The group ends: its members online are told (S_GROUP_CLOSE_NOTIFY).
        /// </summary>
        private static void Close(Connection connection, Group group)
        {
            connection.World.Groups.Remove(group.Id);
            foreach (Character member in group.Members)
            {
                member.GroupOffline.Remove(group.Id);
                if (member != group.Owner && member.IsOnline)
                    member.Connection.Send(MessageTypeID.S_GROUP_CLOSE_NOTIFY, Answer(group.Id, Errors.SUCCESS), connection);
            }
        }

        private static void InviteGroup(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            GroupMessage request = (GroupMessage)message;
            Group group = Find(connection.World, request.channel);
            if (group == null || !group.Members.Contains(me))
            {
                connection.Send(MessageTypeID.S_INVITE_GROUP, Answer(request.channel, group == null ? Errors.CHAT_GROUP_NOT_EXIST : Errors.CHAT_NOT_MEMBER));
                return;
            }
            connection.Send(MessageTypeID.S_INVITE_GROUP, Answer(group.Id, Errors.SUCCESS));
            Invite(connection, me, group, request.members);
        }

        /// <summary>
        /// The invited player turns the invitation down.
        /// </summary>
        private static void CancelInvite(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            GroupMessage request = (GroupMessage)message;
            Group group = Find(connection.World, request.channel);
            bool removed = group != null && group.Invites.Remove(me);
            connection.Send(MessageTypeID.S_CANCEL_INVITE_MESSAGE, Answer(request.channel, removed ? Errors.SUCCESS : Errors.CHAT_GROUP_NOT_EXIST));
        }

        private static void KickMembers(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            GroupMessage request = (GroupMessage)message;
            Group group = Find(connection.World, request.channel);
            if (group == null || group.Owner != me)
            {
                connection.Send(MessageTypeID.S_KICK_MEMBER, Answer(request.channel, group == null ? Errors.CHAT_GROUP_NOT_EXIST : Errors.CHAT_NOT_OWNER));
                return;
            }
            foreach (string name in request.members ?? new List<string>())
            {
                Character kicked = connection.World.FindCharacterByName(name ?? string.Empty);
                if (kicked == null || kicked == me)
                    continue;
                if (group.Invites.Remove(kicked))
                    continue;
                if (!group.Members.Remove(kicked))
                    continue;
                kicked.GroupOffline.Remove(group.Id);
                if (kicked.IsOnline)
                    kicked.Connection.Send(MessageTypeID.S_KICK_LEAVE_GROUP, Answer(group.Id, Errors.SUCCESS), connection);
                TellMembers(connection, group, kicked, PlayerChatStatusType.OFFLINE);
            }
            connection.Send(MessageTypeID.S_KICK_MEMBER, Answer(group.Id, Errors.SUCCESS));
        }

        /// <summary>
        /// The members (online or offline, with when they were last online) and the invited
        /// players.
        /// </summary>
        private static void GroupPlayerList(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            GroupMessage request = (GroupMessage)message;
            Group group = Find(connection.World, request.channel);
            AMFObject response = new AMFObject(typeof(ChatPlayerListResponse).FullName);
            List<object> players = new List<object>();
            if (group != null && group.Members.Contains(me))
            {
                foreach (Character member in group.Members)
                    players.Add(Chat.PlayerData(member, group.Id, (int)(member.IsOnline ? PlayerChatStatusType.ONLINE : PlayerChatStatusType.OFFLINE)));
                foreach (Character invited in group.Invites.Keys)
                    players.Add(Chat.PlayerData(invited, group.Id, (int)PlayerChatStatusType.INVITED));
                response["ownerName"] = group.Owner.Name;
                response["errorCode"] = Errors.SUCCESS;
            }
            else
            {
                response["ownerName"] = string.Empty;
                response["errorCode"] = group == null ? Errors.CHAT_GROUP_NOT_EXIST : Errors.CHAT_NOT_MEMBER;
            }
            response["playerList"] = players;
            connection.Send(MessageTypeID.S_GROUP_PLAYER_LIST, response);
        }

        private static PlayerGroupResponse GroupsOf(World world, Character me, bool withOffline)
        {
            PlayerGroupResponse response = new PlayerGroupResponse();
            response.groupList = new List<ChannelInfo>();
            response.offlineList = new Dictionary<int, ChatOfflineInfo>();
            foreach (Group group in world.Groups.Values)
            {
                if (!group.Members.Contains(me))
                    continue;
                response.groupList.Add(Info(world, group, true));
                List<ChatMessage> waiting;
                if (withOffline && me.GroupOffline.TryGetValue(group.Id, out waiting) && waiting.Count > 0)
                {
                    ChatMessage last = waiting[waiting.Count - 1];
                    ChatOfflineInfo offline = new ChatOfflineInfo();
                    offline.count = waiting.Count;
                    offline.lastWord = last.words;
                    offline.facephoto = last.facephoto;
                    offline.password = group.Password;
                    response.offlineList[group.Id] = offline;
                }
            }
            return response;
        }

        private static void PlayerGroupList(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            connection.Send(MessageTypeID.S_GET_PLAYER_GROUP_LIST, GroupsOf(connection.World, connection.Character, true));
        }

        private static void PlayerGroupListOnly(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            connection.Send(MessageTypeID.S_GET_PLAYER_GROUP_LIST_ONLY, GroupsOf(connection.World, connection.Character, false));
        }

        private static void PlayerInvites(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            ChatInviteInfoResponse response = new ChatInviteInfoResponse();
            response.errorCode = Errors.SUCCESS;
            foreach (Group group in connection.World.Groups.Values)
            {
                Character inviter;
                if (!group.Invites.TryGetValue(me, out inviter))
                    continue;
                ChatInviteInfo info = new ChatInviteInfo();
                info.groupID = group.Id;
                info.sendInviteName = inviter.Name;
                info.groupName = group.Name;
                info.password = group.Password;
                response.inviteList.Add(info);
            }
            connection.Send(MessageTypeID.S_GET_PLAYER_INVITE_MESSAGE, response);
        }

        /// <summary>
        /// A line to a group: to its members online, kept for the others.
        /// </summary>
        public static void Say(Connection connection, Character me, int channel, ChatMessage line)
        {
            Group group = Find(connection.World, channel);
            ChatMessageResponse response = new ChatMessageResponse();
            if (group == null || !group.Members.Contains(me))
            {
                response.errorCode = group == null ? Errors.CHAT_GROUP_NOT_EXIST : Errors.CHAT_NOT_MEMBER;
                connection.Send(MessageTypeID.S_CHANNEL_CHAT, response);
                return;
            }
            line.listeners = group.Name;
            line.groupCreateTime = group.CreateTime;
            line.password = group.Password;
            response.errorCode = Errors.SUCCESS;
            response.chatMessageList.Add(line);
            foreach (Character member in group.Members)
            {
                if (member.IsOnline)
                {
                    member.Connection.Send(MessageTypeID.S_CHANNEL_CHAT, response, connection);
                    continue;
                }
                List<ChatMessage> waiting;
                if (!member.GroupOffline.TryGetValue(group.Id, out waiting))
                {
                    waiting = new List<ChatMessage>();
                    member.GroupOffline[group.Id] = waiting;
                }
                waiting.Add(line);
            }
        }

        /// <summary>
        /// The lines of the group that waited for the player.
        /// </summary>
        public static void SendOffline(Connection connection, Character me, int channel)
        {
            List<ChatMessage> waiting;
            if (!me.GroupOffline.TryGetValue(channel, out waiting) || waiting.Count == 0)
                return;
            ChatMessageResponse response = new ChatMessageResponse();
            response.errorCode = Errors.SUCCESS;
            response.chatMessageList.AddRange(waiting);
            me.GroupOffline.Remove(channel);
            connection.Send(MessageTypeID.S_GET_OFFLINE_MESSAGE_LIST, response);
        }
    }
}
