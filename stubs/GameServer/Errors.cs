// The stand-in for the game's server: the error codes of its answers. 1 is success
// (MessageErrorCode.SUCCESS); the codes that the client names with a text are in MessageErrorCode
// (a gift or a bet that the coins do not cover is GOLD_NOT_ENOUGH). The others below are this
// server's, numbered by module as the client numbers its own (module * 10000 + n); the client
// shows a code it does not name as an unknown error with the number, except the two chat codes
// that it acts on.
namespace GameServer
{
    public static class Errors
    {
        public const int SUCCESS = (int)MessageErrorCode.SUCCESS;

        // Player and zone (module 11).
        public const int ZONE_NOT_EXIST = 110001;

        // Bank (module 13): the client names the codes that it has a text for, after
        // PASSWORD_CREATE_NOT_YET and PASSWORD_ERROR_DISABLE_TIME.
        public const int BANK_PASSWORD_WRONG = (int)MessageErrorCode.PASSWORD_ERROR;
        public const int BANK_NOT_ENOUGH_GOLD = (int)MessageErrorCode.GOLD_NOT_ENOUGH;
        public const int BANK_PASSWORD_ALREADY_SET = 130005;
        public const int BANK_PASSWORDS_DIFFER = (int)MessageErrorCode.PASSWORD_NOT_SAME;
        public const int BANK_NOT_ENOUGH_POINTS = 130007;
        public const int BANK_NOTHING_TO_COLLECT = 130008;

        // Items (module 14).
        public const int ITEM_NOT_HELD = 140001;
        public const int ITEM_CANNOT_USE = 140002;

        // Gifts (module 15).
        public const int GIFT_NO_TARGET = 150001;
        public const int GIFT_NOT_ENOUGH = (int)MessageErrorCode.GOLD_NOT_ENOUGH;

        // Chat (module 16). ChatWindow resets the public chat on CHAT_NOT_IN_CHANNEL; Group_Groups
        // goes back to the group list on CHAT_GROUP_NOT_EXIST.
        public const int CHAT_PLAYER_NOT_EXIST = 160001;
        public const int CHAT_CHANNEL_NOT_EXIST = 160002;
        public const int CHAT_CHANNEL_FULL = 160003;
        public const int CHAT_WRONG_PASSWORD = 160004;
        public const int CHAT_BANNED = 160005;
        public const int CHAT_NOT_MEMBER = 160006;
        public const int CHAT_NOT_OWNER = 160007;
        public const int CHAT_GROUP_LIMIT = 160008;
        public const int CHAT_BLOCKED = 160009;
        public const int CHAT_GROUP_NAME = 160010;
        public const int CHAT_NOT_IN_CHANNEL = 160022;
        public const int CHAT_GROUP_NOT_EXIST = 160029;

        // Friends (module 17).
        public const int SOCIAL_PLAYER_NOT_EXIST = 170001;
        public const int SOCIAL_SELF = 170002;
        public const int SOCIAL_ALREADY = 170003;
        public const int SOCIAL_NOT_LISTED = 170004;

        // Slot machines (module 20).
        public const int SEAT_GAME_CLOSED = 200001;
        public const int SEAT_NOT_EXIST = 200002;
        public const int SEAT_TAKEN = (int)MessageErrorCode.SEAT_TAKEN;
        public const int SEAT_NOT_SEATED = 200004;
        public const int SPIN_NOT_ENOUGH_COINS = (int)MessageErrorCode.GOLD_NOT_ENOUGH;
        public const int SPIN_BAD_BET = 200006;

        // Rewards (module 27).
        public const int REWARD_NOT_AVAILABLE = 270001;
    }
}
