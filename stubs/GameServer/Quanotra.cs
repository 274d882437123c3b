// The stand-in for the game's server: the Quanotra halls, where cards are drawn with vouchers. The
// lobby's hall list asks with C_LOBBY_HALL_MACHINEDATA_REQUEST and hears S_QUANOTRA_DOORMAN_HALL_LIST
// (the halls HALL_<price>, each with its voucher, QUANOTRA_VOUCHER_<price> of the item table, and its
// biggest prize); the doorman seats a character in the hall it names (SDM_QUANOTRA_DOSEAT_BACK, with
// the game's module), the seat check in the game's zone answers with the hall's pool
// (S_SLOT_DOSEAT_VERIFY_BACK), and leaving gives the seat up. A voucher (C_QUANOTRA_BUY_VOUCHER_REQUEST)
// costs its price in the coins the character plays with and goes to the character's items, of which
// the client hears (S_SPIN_ROLLITEM_RESPONSE, as of any item got). A draw
// (C_QUANOTRA_DRAW_REQUEST) takes a voucher a card and picks each card's prize at random
// (System.Random) from the hall's pool of POOL cards: a gold coin prize of PRIZES times the voucher's
// price, or a blank; the coins won are paid in at once. When fewer cards than the table's CARDS are
// left, the pool is dealt anew. The prizes won are the hall's records, told to those in the hall
// (S_QUANOTRA_BROADCAST_HALL_RECORD).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class QuanotraHall
    {
        public string HallType;
        public int Price;
        public string VoucherId;
        public Machine Machine;

        /// <summary>
        /// The prizes left in the pool (null for a blank card) and the draws since it was dealt.
        /// </summary>
        public readonly List<SSimpleItem> Pool = new List<SSimpleItem>();
        public int DrawCount;

        public readonly List<Character> Players = new List<Character>();
        public readonly List<MarqueeTextContainer> Records = new List<MarqueeTextContainer>();
    }

    public static class Quanotra
    {
        public const string GAME = "QUANOTRA";

        /// <summary>
        /// The cards on the table and in a pool, the prizes of a pool (in vouchers' prices, the rest
        /// of the pool blank) and the records a hall keeps.
        /// </summary>
        public const int CARDS = 9;
        public const int POOL = 20;
        private static readonly int[] PRIZES = { 8, 3, 3, 1, 1, 1, 1 };
        public const int RECORDS = 50;

        private static readonly int[] s_prices = { 100, 500, 1000, 2000, 5000 };
        private static readonly List<QuanotraHall> s_halls = new List<QuanotraHall>();
        private static World s_world;

        public static void Register(Server server)
        {
            s_world = server.World;
            s_halls.Clear();
            foreach (int price in s_prices)
            {
                QuanotraHall hall = new QuanotraHall();
                hall.HallType = "HALL_" + price;
                hall.Price = price;
                hall.VoucherId = "QUANOTRA_VOUCHER_" + price;
                hall.Machine = new Machine();
                hall.Machine.Game = GAME;
                hall.Machine.MachineId = s_halls.Count + 1;
                hall.Machine.SeatId = hall.HallType;
                Deal(hall);
                s_halls.Add(hall);
            }
            Lobby.RunningGames.Add(GAME);
            Seats.AddHall(GAME, HallList, DoSeat, SeatVerify, Leave);
            server.On(MessageTypeID.C_QUANOTRA_BUY_VOUCHER_REQUEST, BuyVoucher);
            server.On(MessageTypeID.C_QUANOTRA_DRAW_REQUEST, Draw);
        }

        /// <summary>
        /// A new pool: POOL cards in random order.
        /// </summary>
        private static void Deal(QuanotraHall hall)
        {
            List<SSimpleItem> cards = new List<SSimpleItem>();
            foreach (int times in PRIZES)
            {
                SSimpleItem prize = new SSimpleItem();
                prize.setItemId("GOLD_COIN");
                prize.setCount(1);
                prize.setDynamicValues(new List<object> { times * hall.Price });
                cards.Add(prize);
            }
            while (cards.Count < POOL)
                cards.Add(null);
            hall.Pool.Clear();
            while (cards.Count > 0)
            {
                int pick = s_world.Random.Next(cards.Count);
                hall.Pool.Add(cards[pick]);
                cards.RemoveAt(pick);
            }
            hall.DrawCount = 0;
        }

        private static QuanotraHall HallOf(Character character)
        {
            return s_halls.Find(h => h.Players.Contains(character));
        }

        private static void HallList(Connection connection, object message)
        {
            SQuanotraHallListResponse response = new SQuanotraHallListResponse();
            response.setErrorCode(Errors.SUCCESS);
            List<QuanotraHallOption> options = new List<QuanotraHallOption>();
            foreach (QuanotraHall hall in s_halls)
            {
                QuanotraHallOption option = new QuanotraHallOption();
                option.setHalltype(hall.HallType);
                option.setQuanotraVoucherId(hall.VoucherId);
                option.setQuanotraVoucherNeedGoldCoin(hall.Price);
                option.setBiggestPrizeGoldCoin(PRIZES[0] * hall.Price);
                options.Add(option);
            }
            response.setHallOptions(options);
            connection.Send(MessageTypeID.S_QUANOTRA_DOORMAN_HALL_LIST, response);
        }

        private static void DoSeat(Connection connection, object message)
        {
            Character me = connection.Character;
            ISlotBasicDMMessageRequest request = (ISlotBasicDMMessageRequest)message;
            SDMFNBODoSeatResponse response = new SDMFNBODoSeatResponse();
            QuanotraHall hall = s_halls.Find(h => h.HallType == request.getHalltype());
            if (hall == null)
            {
                response.setErrorCode(Errors.SEAT_NOT_EXIST);
            }
            else
            {
                QuanotraHall other = HallOf(me);
                if (other != null)
                    other.Players.Remove(me);
                hall.Players.Add(me);
                response.setErrorCode(Errors.SUCCESS);
                response.setTargeModuleID(Seats.ModuleOf(GAME));
                response.setHalltype(hall.HallType);
                response.setSeatID(hall.HallType);
                response.setMachineid(hall.Machine.MachineId);
            }
            connection.Send(MessageTypeID.SDM_QUANOTRA_DOSEAT_BACK, response);
        }

        /// <summary>
        /// The seat check in the game's zone: the pool as it stands and the hall's records.
        /// </summary>
        private static void SeatVerify(Connection connection, object message)
        {
            QuanotraHall hall = HallOf(connection.Character);
            SQuanotraDoSeatVerifyResponse response = new SQuanotraDoSeatVerifyResponse();
            if (hall == null)
            {
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
            }
            else
            {
                response.setErrorCode(Errors.SUCCESS);
                response.setSeatId(hall.HallType);
                response.setMachineid(hall.Machine.MachineId);
                response.setRestOfItems(Results(hall.Pool));
                response.setDrawCount(hall.DrawCount);
                response.setHallRecords(new List<MarqueeTextContainer>(hall.Records));
            }
            connection.Send(MessageTypeID.S_SLOT_DOSEAT_VERIFY_BACK, response);
        }

        private static void Leave(Connection connection, object message)
        {
            SlotGameLeaveRequest request = (SlotGameLeaveRequest)message;
            SlotGameLeaveResponse response = new SlotGameLeaveResponse();
            response.setHalltype(request.getHalltype());
            QuanotraHall hall = HallOf(connection.Character);
            if (hall == null)
            {
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
            }
            else
            {
                hall.Players.Remove(connection.Character);
                response.setErrorCode(Errors.SUCCESS);
            }
            connection.Send(MessageTypeID.S_SLOT_GAMELEAVEBACK, response);
        }

        /// <summary>
        /// The hall the character sits in, when it is the one the request names and the character
        /// is in the game's zone.
        /// </summary>
        private static QuanotraHall Seated(Character me, SlotBasicGameMessageRequest request)
        {
            QuanotraHall hall = Seats.GameOf(me) == GAME ? HallOf(me) : null;
            return hall != null && hall.HallType == request.getHalltype() ? hall : null;
        }

        private static void BuyVoucher(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CQuanotraBuyVoucherRequest request = (CQuanotraBuyVoucherRequest)message;
            QuanotraHall hall = Seated(me, request);
            SQuanotraBuyVoucherResponse response = new SQuanotraBuyVoucherResponse();
            if (hall == null)
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
            else if (request.getCount() <= 0)
                response.setErrorCode(Errors.SPIN_BAD_BET);
            else if (!Seats.TakeBet(connection, me, (decimal)request.getCount() * hall.Price))
                response.setErrorCode(Errors.SPIN_NOT_ENOUGH_COINS);
            else
                response.setErrorCode(Errors.SUCCESS);

            if (response.getErrorCode() == Errors.SUCCESS)
            {
                SSimpleItem got = new SSimpleItem(Items.Give(me, hall.VoucherId, request.getCount(), new List<object>()));
                got.setCount(request.getCount());
                SpinRollItemDataResponse notice = new SpinRollItemDataResponse();
                notice.setErrorCode(Errors.SUCCESS);
                notice.setItemlist(new List<SSimpleItem> { got });
                connection.Send(MessageTypeID.S_SPIN_ROLLITEM_RESPONSE, notice);
                response.setBuyCount(request.getCount());
                response.setQuanotraVoucherId(hall.VoucherId);
            }
            connection.Send(MessageTypeID.S_QUANOTRA_BUY_VOUCHER_RESPONSE, response);
        }

        /// <summary>
        /// Draws count cards, a voucher each: each prize is picked at random from the pool, the coins
        /// won are paid in, and the prizes go on the hall's records.
        /// </summary>
        private static void Draw(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CQuanotraDrawRequest request = (CQuanotraDrawRequest)message;
            QuanotraHall hall = Seated(me, request);
            SQuanotraDrawResponse response = new SQuanotraDrawResponse();
            SSimpleItem vouchers = hall == null ? null : Voucher(me, hall);
            if (hall == null)
                response.setErrorCode(Errors.SEAT_NOT_SEATED);
            else if (request.getCount() <= 0)
                response.setErrorCode(Errors.SPIN_BAD_BET);
            else if (vouchers == null || !Items.Take(me, vouchers.getSn(), request.getCount()))
                response.setErrorCode(Errors.ITEM_NOT_HELD);
            else
                response.setErrorCode(Errors.SUCCESS);
            if (response.getErrorCode() != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_QUANOTRA_DRAW_RESPONSE, response);
                return;
            }

            List<SSimpleItem> drawn = new List<SSimpleItem>();
            List<MarqueeTextContainer> won = new List<MarqueeTextContainer>();
            decimal coins = 0;
            for (int i = 0; i < request.getCount(); i++)
            {
                int pick = s_world.Random.Next(hall.Pool.Count);
                SSimpleItem prize = hall.Pool[pick];
                hall.Pool.RemoveAt(pick);
                hall.DrawCount++;
                drawn.Add(prize);
                if (prize != null)
                {
                    coins += Convert.ToDecimal(prize.getDynamicValues()[0]);
                    MarqueeTextContainer record = new MarqueeTextContainer();
                    record.setName(me.Name);
                    record.setItem(prize);
                    won.Add(record);
                }
                if (hall.Pool.Count < CARDS)
                    Deal(hall);
            }
            response.setDrawItems(Results(drawn));
            response.setRestOfItems(Results(hall.Pool));
            response.setDrawCount(hall.DrawCount);
            connection.Send(MessageTypeID.S_QUANOTRA_DRAW_RESPONSE, response);
            Seats.PayWin(connection, me, hall.Machine, (decimal)request.getCount() * hall.Price, coins);

            if (won.Count > 0)
            {
                hall.Records.AddRange(won);
                if (hall.Records.Count > RECORDS)
                    hall.Records.RemoveRange(0, hall.Records.Count - RECORDS);
                SQuanotraBroadCastHallRecord notice = new SQuanotraBroadCastHallRecord();
                notice.setErrorCode(Errors.SUCCESS);
                notice.setRecords(won);
                foreach (Character player in hall.Players)
                {
                    if (player.IsOnline && player.Zone == Seats.ModuleOf(GAME))
                        player.Connection.Send(MessageTypeID.S_QUANOTRA_BROADCAST_HALL_RECORD, notice, connection);
                }
            }
        }

        /// <summary>
        /// The character's vouchers of the hall, null when it holds none.
        /// </summary>
        private static SSimpleItem Voucher(Character me, QuanotraHall hall)
        {
            foreach (SSimpleItem held in me.HeldItems.Values)
            {
                if (held.getItemId() == hall.VoucherId)
                    return held;
            }
            return null;
        }

        private static List<QuanotraDrawResult> Results(List<SSimpleItem> prizes)
        {
            return prizes.ConvertAll(prize =>
            {
                QuanotraDrawResult result = new QuanotraDrawResult();
                result.setWinPrize(prize != null);
                result.setItem(prize);
                return result;
            });
        }
    }
}
