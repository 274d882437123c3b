// The stand-in for the game's server: the deposit screen's offers. The world keeps one catalogue
// for every player: cash points bought in the app store (this server sells nothing, and the
// client's store stand-in answers every purchase unpaid), the bank's monthly and weekly fees at
// the bank's prices, and the exchanges of cash points into gold coins at the bank's rate, one of
// them for an amount of the player's choice. The client sorts them into its deposit and exchange
// lists by their types.
using System.Collections.Generic;

namespace GameServer
{
    public static class Deposit
    {
        /// <summary>
        /// Cash points an app-store deposit gives: its price (TWD) and points, the last with a
        /// bonus.
        /// </summary>
        private static readonly int[][] s_deposits = { new[] { 150, 150 }, new[] { 500, 500 }, new[] { 1000, 1100 } };

        /// <summary>
        /// The cash points of the fixed exchanges into gold coins.
        /// </summary>
        private static readonly int[] s_exchanges = { 100, 500, 1000 };

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_PURCHASE_DATA_LIST_REQUEST, (c, m) => Offers(c, MessageTypeID.S_PURCHASE_DATA_LIST_RESULT));
            server.On(MessageTypeID.C_PURCHASE_DATA_LIST_IOS_REQUEST, (c, m) => Offers(c, MessageTypeID.S_PURCHASE_DATA_LIST_IOS_RESULT));
        }

        private static void Offers(Connection connection, MessageTypeID reply)
        {
            SPurchaseDataListResult response = new SPurchaseDataListResult();
            response.setPurchaseDataList(connection.World.Offers);
            connection.Send(reply, response);
        }

        /// <summary>
        /// The catalogue that a new world starts with.
        /// </summary>
        public static List<SPurchaseItemInfo> Catalogue()
        {
            List<SPurchaseItemInfo> offers = new List<SPurchaseItemInfo>();
            foreach (int[] deposit in s_deposits)
            {
                int bonus = deposit[1] - deposit[0];
                SPurchaseItemInfo offer = Offer("deposit_" + deposit[0], PurchaseType.DEPOSIT, "deposit", deposit[0], "TWD", deposit[1], "Cash points");
                offer.setEventDesc(bonus > 0 ? bonus + " bonus points" : string.Empty);
                offer.setRecommand(bonus > 0);
                offer.setStoreProductId("points_" + deposit[0]);
                offers.Add(offer);
            }

            // A fee's from text is the store's prefix and the points' suffix, split by '#'.
            SPurchaseItemInfo month = Offer("monthly_fee", PurchaseType.MONTH, "month", Bank.MONTHLY_FEE_POINTS, "TWD#Cash points", 0,
                string.Format("{0} gold coins a day for {1} days", Bank.MONTHLY_FEE_DAILY_AWARD, Bank.MONTHLY_FEE_DAYS));
            month.setStoreProductId("monthly_fee");
            offers.Add(month);
            SPurchaseItemInfo week = Offer("weekly_fee", PurchaseType.WEEK, "week", Bank.WEEKLY_FEE_POINTS, "TWD#Cash points", 0,
                string.Format("{0} gold coins a day for {1} days", Bank.WEEKLY_FEE_DAILY_AWARD, Bank.WEEKLY_FEE_DAYS));
            week.setStoreProductId("weekly_fee");
            offers.Add(week);

            foreach (int points in s_exchanges)
                offers.Add(Offer("exchange_" + points, PurchaseType.EXCHANGE, "exchange", points, "Cash points", (int)(points * Bank.GOLD_PER_POINT), "Gold coins"));
            offers.Add(Offer("exchange_any", PurchaseType.FREE_EXCHANGE, "exchange", 0, string.Empty, 0, "Cash points of your choice into gold coins"));
            return offers;
        }

        private static SPurchaseItemInfo Offer(string id, PurchaseType type, string icon, double fromValue, string fromText, int toValue, string toText)
        {
            SPurchaseItemInfo offer = new SPurchaseItemInfo();
            offer.setId(id);
            offer.setType((int)type);
            offer.setIconId(icon);
            offer.setFromValue(fromValue);
            offer.setFromText(fromText);
            offer.setToValueNum(toValue);
            offer.setToText(toText);
            offer.setEventDesc(string.Empty);
            offer.setStoreProductId(string.Empty);
            return offer;
        }
    }
}
