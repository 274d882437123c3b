// The stand-in for the game's server: red envelopes in chat groups. A member packs envelopes for
// its group from its bank, with the bank password: a number of envelopes of the same sum each; the
// group's members online see them (S_BUILDHOBOGIFT_RESPONSE) and each member may open one of
// them once, its sum going into the member's bank, while the envelopes last (HONBO_HOURS). What
// no one opened goes back into the packer's bank when they run out of time. This server hands
// out no official envelopes, so an official draw finds none.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Envelope
    {
        public string Id;
        public int GroupId;
        public Character Packer;
        public int Count;
        public int Sum;
        public long StartTime;
        public long EndTime;
        public readonly List<Character> Opened = new List<Character>();

        public int Left
        {
            get { return Count - Opened.Count; }
        }
    }

    public static class Honbo
    {
        private const int HONBO_HOURS = 24;
        private static int s_nextId = 1;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_BUILDHONBOGIFT_REQUEST, Build);
            server.On(MessageTypeID.C_CUSTOM_HONBODATA_GROUPID, GroupEnvelopes);
            server.On(MessageTypeID.C_CUSTOMLUCKDRAW_REQUEST, Open);
            server.On(MessageTypeID.C_OFFICIALDRAW_REQUEST, OfficialDraw);
        }

        /// <summary>
        /// Envelopes past their time give what is left back to their packers.
        /// </summary>
        private static void Expire(World world)
        {
            foreach (Envelope envelope in world.Envelopes.FindAll(e => e.EndTime <= World.Now))
            {
                world.Envelopes.Remove(envelope);
                if (envelope.Left <= 0)
                    continue;
                decimal back = (decimal)envelope.Left * envelope.Sum;
                envelope.Packer.BankCoin += back;
                Bank.Log(envelope.Packer, BankMoneyChangeWayType.ADD_UNDRAW_HONBOMONEY, back);
            }
        }

        private static Group MemberGroup(World world, Character me, int groupId)
        {
            Group group;
            if (!world.Groups.TryGetValue(groupId, out group) || !group.Members.Contains(me))
                return null;
            return group;
        }

        private static void Build(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            World world = connection.World;
            Expire(world);
            HonboBuildRequest request = (HonboBuildRequest)message;
            Group group = MemberGroup(world, me, request.getGroupid());
            HonboBuildResponse response = new HonboBuildResponse();
            int error = group == null ? Errors.CHAT_NOT_MEMBER : Bank.CheckPassword(me.Account, request.getPassword());
            decimal total = (decimal)request.getHonbosize() * request.getMoney();
            if (error == Errors.SUCCESS && (request.getHonbosize() <= 0 || request.getMoney() <= 0 || total > me.BankCoin))
                error = Errors.BANK_NOT_ENOUGH_GOLD;
            response.setErrorCode(error);
            if (error != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_BUILDHOBOGIFT_RESPONSE, response);
                return;
            }

            me.BankCoin -= total;
            Envelope envelope = new Envelope();
            envelope.Id = "H" + (s_nextId++);
            envelope.GroupId = group.Id;
            envelope.Packer = me;
            envelope.Count = request.getHonbosize();
            envelope.Sum = request.getMoney();
            envelope.StartTime = World.Now;
            envelope.EndTime = envelope.StartTime + HONBO_HOURS * 3600 * 1000L;
            world.Envelopes.Add(envelope);

            response.setNickname(me.Name);
            response.setHonboid(envelope.Id);
            response.setStarttime(envelope.StartTime);
            response.setExpiretime(envelope.EndTime);
            response.setHonbosize(envelope.Count);
            response.setTotalmoney((int)total);
            foreach (Character member in group.Members)
            {
                if (member.IsOnline)
                    member.Connection.Send(MessageTypeID.S_BUILDHOBOGIFT_RESPONSE, response, connection);
            }
        }

        private static void GroupEnvelopes(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            World world = connection.World;
            Expire(world);
            HonboCustomHonboByGroupidRequest request = (HonboCustomHonboByGroupidRequest)message;
            HonboCustomHonboByGroupidResponse response = new HonboCustomHonboByGroupidResponse();
            List<CustomSimpleData> list = new List<CustomSimpleData>();
            if (MemberGroup(world, me, request.getGroupid()) != null)
            {
                foreach (Envelope envelope in world.Envelopes)
                {
                    if (envelope.GroupId != request.getGroupid() || envelope.Left <= 0 || envelope.Opened.Contains(me))
                        continue;
                    CustomSimpleData data = new CustomSimpleData();
                    data.setHonboid(envelope.Id);
                    data.setStarttime(envelope.StartTime);
                    data.setEndtime(envelope.EndTime);
                    data.setCount(envelope.Left);
                    data.setTotalcount(envelope.Count);
                    data.setNickname(envelope.Packer.Name);
                    data.setMoney(envelope.Count * envelope.Sum);
                    list.Add(data);
                }
                response.setErrorCode(Errors.SUCCESS);
            }
            else
            {
                response.setErrorCode(Errors.CHAT_NOT_MEMBER);
            }
            response.setData(list);
            connection.Send(MessageTypeID.S_CUSTOM_HONBODATA_GROUPID, response);
        }

        private static void Open(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            World world = connection.World;
            Expire(world);
            HonboCustomLuckyDrawRequest request = (HonboCustomLuckyDrawRequest)message;
            Group group = MemberGroup(world, me, request.getGroupid());
            Envelope envelope = world.Envelopes.Find(e => e.Id == request.getHonboid() && e.GroupId == request.getGroupid());
            HonboCustomLuckyDrawResponse response = new HonboCustomLuckyDrawResponse();
            response.setGroupid(request.getGroupid());
            response.setHonboid(request.getHonboid());
            response.setNickname(me.Name);
            if (group == null)
                response.setErrorCode(Errors.CHAT_NOT_MEMBER);
            else if (envelope == null || envelope.Left <= 0 || envelope.Opened.Contains(me))
                response.setErrorCode(Errors.REWARD_NOT_AVAILABLE);
            else
                response.setErrorCode(Errors.SUCCESS);
            if (response.getErrorCode() != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_CUSTOMLUCKDRAW_RESPONSE, response);
                return;
            }

            envelope.Opened.Add(me);
            me.BankCoin += envelope.Sum;
            Bank.Log(me, BankMoneyChangeWayType.ADD_CUSTOM_HONBO, envelope.Sum);
            response.setHonbocount(envelope.Left);
            response.setMoney(envelope.Sum);
            foreach (Character member in group.Members)
            {
                if (member.IsOnline)
                    member.Connection.Send(MessageTypeID.S_CUSTOMLUCKDRAW_RESPONSE, response, connection);
            }
        }

        private static void OfficialDraw(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            HonboOfficialDrawResponse response = new HonboOfficialDrawResponse();
            response.setErrorCode(Errors.REWARD_NOT_AVAILABLE);
            connection.Send(MessageTypeID.S_OFFICIALDRAW_RESPONSE, response);
        }
    }
}
