/// <summary>
/// The id of every message between the client and the server. A request id is 1MMnnn and a reply
/// or notice id 2MMnnn, where MM is the module (the headers below) and a request and its reply
/// take two numbers in a row; a few ids are fixed by the callers that use them as numbers.
/// The StringValue of an id is the number of its partner: a request names its reply (the
/// listener that its timeout drops), a reply names its request (the timeout that
/// MessageHandler.RemoveTimeoutCB ends). An id whose StringValue is its own number stands alone:
/// a request with no reply, which MessageHandler sends without a timeout, or a notice that the
/// server sends unasked.
/// </summary>
public enum MessageTypeID
{
    [StringValue("0")]
    NONE = 0,

    // Connection (module 00): the key exchange that opens every connection
    [StringValue("200002")]
    C_KEY_EXCHANGE_REQUEST = 100001,
    [StringValue("100001")]
    S_KEY_EXCHANGE_RESPONSE = 200002,

    // Account (module 10)
    [StringValue("210002")]
    C_ACCOUNT_CHARACTER_LIST_REQUEST = 110001,
    [StringValue("110001")]
    S_ACCOUNT_CHARACTER_LIST_RESPONSE = 210002,
    [StringValue("210004")]
    C_ACCOUNT_CHARACTER_CREATE_REQUEST = 110003,
    [StringValue("110003")]
    S_ACCOUNT_CHARACTER_CREATE_SUCCESS = 210004,
    [StringValue("210005")]
    S_ACCOUNT_MESSAGE = 210005,

    // Player and zone (module 11)
    [StringValue("211002")]
    C_PLAYER_LOGIN_ZONE_REQUEST = 111001,
    [StringValue("111001")]
    S_PLAYER_LOGIN_ZONE_RESULT = 211002,
    [StringValue("211004")]
    C_PERIOD_SYNC_REQUEST = 111003,
    [StringValue("111003")]
    S_PERIOD_SYNC_INFO = 211004,
    [StringValue("111005")]
    C_CHANGE_DEVICE_FRONT_OR_BACKGROUND_MODE = 111005,
    [StringValue("211008")]
    C_UPDATE_LOCK_PLAYER_AND_DEVICE_TOKEN_REQUEST = 111007,
    [StringValue("111007")]
    S_UPDATA_LOCK_PLAYER_AND_DEVICE_TOKEN_RESPONSE = 211008,
    [StringValue("211010")]
    C_PLAYER_CHECK_OFFLINEKEEPDATA_REQUEST = 111009,
    [StringValue("111009")]
    S_PLAYER_CHECK_OFFLINEKEEPDATA_RESPONSE = 211010,
    [StringValue("211012")]
    C_GET_OP_ID_REQUEST = 111011,
    [StringValue("111011")]
    S_GET_OP_ID_RESPONSE = 211012,
    [StringValue("211014")]
    C_ZONE_DEBUG_COMMAND_REQUEST = 111013,
    [StringValue("111013")]
    S_ZONE_DEBUG_COMMAND_RESPONSE = 211014,
    [StringValue("211016")]
    C_BULLETIN_GET_NEW_COUNT_REQUEST = 111015,
    [StringValue("111015")]
    S_BULLETIN_GET_NEW_COUNT_RESPONSE = 211016,
    [StringValue("211018")]
    C_CHARACTER_INFO_GET_COMMISSION_DETAIL_REQUEST = 111017,
    [StringValue("111017")]
    S_CHARACTER_INFO_GET_COMMISSION_DETAIL_RESPONSE = 211018,
    [StringValue("211019")]
    S_ZONE_MODIFY_BANK_INFO_FLAG = 211019,
    [StringValue("211020")]
    S_REDPOINT_UPDATE = 211020,
    /// <summary>
    /// The player's attributes that changed (a list of UpdateAttribute).
    /// </summary>
    [StringValue("211021")]
    S_PLAYER_UPDATE_ATTRIBUTE = 211021,
    /// <summary>
    /// Why the server is about to drop the connection (a KickStatu number).
    /// </summary>
    [StringValue("211022")]
    S_PLAYER_KICK = 211022,
    /// <summary>
    /// The server closes for maintenance once the games in play end.
    /// </summary>
    [StringValue("211023")]
    S_SERVER_WAIT_TO_CLOSE = 211023,
    /// <summary>
    /// The game being played closes for maintenance; the seconds until the player is sent back to
    /// the lobby.
    /// </summary>
    [StringValue("211024")]
    S_SINGLE_GAME_MAINTAIN = 211024,
    /// <summary>
    /// What the character's offline spins came to (SOfflineSpinResultMessage), after it logs in.
    /// </summary>
    [StringValue("211025")]
    S_OFFLINE_SPIN_RESULT = 211025,
    /// <summary>
    /// Asks the server to read the account's certification from the account platform again.
    /// </summary>
    [StringValue("211027")]
    C_REFRESH_IMMEDICATE_AUTH_DATA_REQUEST = 111026,
    [StringValue("111026")]
    S_REFRESH_IMMEDICATE_AUTH_DATA_RESPONSE = 211027,
    /// <summary>
    /// Fixed by DoSeatManager.ChangeZone, which sends 111023 and waits for 21125.
    /// </summary>
    [StringValue("21125")]
    C_PLAYER_SWITCH_ZONE_REQUEST = 111023,
    [StringValue("111023")]
    S_ZONE_SWITCH_VERIFYCODE_RESPONSE = 21125,

    // Lobby (module 12)
    [StringValue("212002")]
    C_LOBBY_HALLTYPELIST_REQUEST = 112001,
    [StringValue("112001")]
    S_LOBBY_HALLTYPELIST_RESPONSE = 212002,
    [StringValue("212003")]
    S_LOBBY_BROADCAST_HALLTYPELIST_RESPONSE = 212003,
    [StringValue("212004")]
    S_LOBBY_JACKPOT_NOTIFY = 212004,
    /// <summary>
    /// Each game answers with its own hall list (S_QUANOTRA_DOORMAN_HALL_LIST,
    /// S_BACR_DOORMAN_TABLE_LIST).
    /// </summary>
    [StringValue("225002")]
    C_LOBBY_HALL_MACHINEDATA_REQUEST = 112005,
    /// <summary>
    /// The bulletins of the announcement screen (SBulletinListResponse).
    /// </summary>
    [StringValue("212022")]
    C_BULLETIN_GET_LIST_REQUEST = 112021,
    [StringValue("112021")]
    S_BULLETIN_GET_LIST_RESPONSE = 212022,
    /// <summary>
    /// One page (the request's number, from 1) of the suspended accounts
    /// (STerminatedAccountListResponse).
    /// </summary>
    [StringValue("212024")]
    C_TERMINATED_ACCOUNT_LIST_REQUEST = 112023,
    [StringValue("112023")]
    S_TERMINATED_ACCOUNT_LIST_RESPONSE = 212024,
    /// <summary>
    /// The player's own info and game records of a day (CharacterInfoRequest,
    /// CharacterInfoResponse).
    /// </summary>
    [StringValue("212026")]
    C_CHARACTER_INFO_REQUEST = 112025,
    [StringValue("112025")]
    S_CHARACTER_INFO_RESPONSE = 212026,

    // Bank (module 13)
    [StringValue("213002")]
    C_BANK_INFO_REQUEST = 113001,
    [StringValue("113001")]
    S_BANK_INFO_RESPONSE = 213002,
    [StringValue("213004")]
    C_BANK_DEPOSIT_REQUEST = 113003,
    [StringValue("113003")]
    S_BANK_DEPOSIT_RESPONSE = 213004,
    [StringValue("213006")]
    C_BANK_GET_CASH_REQUEST = 113005,
    [StringValue("113005")]
    S_BANK_GET_CASH_RESPONSE = 213006,
    [StringValue("213008")]
    C_BANK_CREATE_PASSWORD_REQUEST = 113007,
    [StringValue("113007")]
    S_BANK_CREATE_PASSWORD_RESPONSE = 213008,
    [StringValue("213010")]
    C_BANK_CREATE_PASSWORD_INLOBBY_REQUEST = 113009,
    [StringValue("113009")]
    S_BANK_CREATE_PASSWORD_INLOBBY_RESPONSE = 213010,
    [StringValue("213012")]
    C_BANK_CHANGE_PASSWORD_INLOBBY_REQUEST = 113011,
    [StringValue("113011")]
    S_BANK_CHANGE_PASSWORD_INLOBBY_RESPONSE = 213012,
    [StringValue("213014")]
    C_BANK_GET_BANKBOOK_DETAILS_REQUEST = 113013,
    [StringValue("113013")]
    S_BANK_GET_BANKBOOK_DETAILS_RESPONSE = 213014,
    [StringValue("213016")]
    C_BANK_MONTHLY_FEE_REQUEST = 113015,
    [StringValue("113015")]
    S_BANK_MONTHLY_FEE_RESPONSE = 213016,
    [StringValue("213018")]
    C_BANK_BUY_FEE_REQUEST = 113017,
    [StringValue("113017")]
    S_BANK_BUY_FEE_RESPONSE = 213018,
    [StringValue("213020")]
    C_BANK_CHANGE_POINT_TO_GOLD_REQUEST = 113019,
    [StringValue("113019")]
    S_BANK_CHANGE_POINT_TO_GOLD_RESPONSE = 213020,

    // Items (module 14)
    [StringValue("214002")]
    C_ZONE_USE_ITEM_REQUEST = 114001,
    [StringValue("114001")]
    S_ZONE_USE_ITEM_RESPONSE = 214002,
    [StringValue("214004")]
    C_ZONE_USE_BROADCAST_CARD_REQUEST = 114003,
    [StringValue("114003")]
    S_ZONE_USE_BROADCAST_CARD_RESPONSE = 214004,
    [StringValue("214006")]
    C_ZONE_USE_CHANGE_NAME_CARD_REQUEST = 114005,
    [StringValue("114005")]
    S_ZONE_USE_CHANGE_NAME_CARD_RESPONSE = 214006,
    [StringValue("214008")]
    C_ITEM_REFINE_REQUEST = 114007,
    [StringValue("114007")]
    S_ITEM_REFINE_RESPONSE = 214008,
    [StringValue("214009")]
    S_SPIN_ROLLITEM_RESPONSE = 214009,

    // Gifts (module 15)
    [StringValue("215002")]
    C_GIFT_FIRST_SEND_REQUEST = 115001,
    [StringValue("115001")]
    S_GIFT_FIRST_SEND_RESPONSE = 215002,
    [StringValue("215004")]
    C_GIFT_FIRST_CANCEL_REQUEST = 115003,
    [StringValue("115003")]
    S_GIFT_FIRST_CANCEL_RESPONSE = 215004,
    [StringValue("215006")]
    C_GIFT_SECOND_ACCEPT_REQUEST = 115005,
    [StringValue("115005")]
    S_GIFT_SECOND_ACCEPT_RESPONSE = 215006,
    [StringValue("215008")]
    C_GIFT_FINIAL_GIVE_REQUEST = 115007,
    [StringValue("115007")]
    S_GIFT_FINIAL_GIVE_RESPONSE = 215008,
    /// <summary>
    /// The gifts under way and the finished ones (SGiftNotifyDataResponse).
    /// </summary>
    [StringValue("215010")]
    C_GIFT_NOTIFY_DATA_REQUEST = 115009,
    [StringValue("115009")]
    S_GIFT_NOTIFY_DATA_RESPONSE = 215010,

    // Chat: channels, private chat, groups and customer service (module 16)
    [StringValue("216002")]
    C_CHANNEL_ALL_INFO = 116001,
    [StringValue("116001")]
    S_TIMER_UPDATE_CHANNEL_ALL_INFO = 216002,
    [StringValue("216004")]
    C_CHANNEL_JOIN = 116003,
    [StringValue("116003")]
    S_CHANNEL_JOIN = 216004,
    [StringValue("216006")]
    C_CHANNEL_CHANGE = 116005,
    [StringValue("116005")]
    S_CHANNEL_CHANGE = 216006,
    [StringValue("216008")]
    C_CHANNEL_CHAT = 116007,
    [StringValue("116007")]
    S_CHANNEL_CHAT = 216008,
    [StringValue("216010")]
    C_CHANNEL_PLAYER_LIST = 116009,
    [StringValue("116009")]
    S_CHANNEL_PLAYER_LIST = 216010,
    [StringValue("116011")]
    C_CHANNEL_OPEN_STATUS = 116011,
    [StringValue("216012")]
    S_CREATE_OWN_CHANNEL = 216012,
    [StringValue("216013")]
    S_OWN_CHANNEL_CLOSE = 216013,
    [StringValue("216015")]
    C_PRIVATE_CHAT = 116014,
    [StringValue("116014")]
    S_PRIVATE_CHAT = 216015,
    [StringValue("216016")]
    S_PRIVATE_SEARCH_PLAYER = 216016,
    [StringValue("216017")]
    S_PRIVATE_ONLINE_OFFLINE_NOTIFY = 216017,
    [StringValue("216018")]
    S_GET_PRIVATE_CHAT_LIST = 216018,
    [StringValue("216019")]
    S_GET_OFFLINE_MESSAGE_LIST = 216019,
    [StringValue("216020")]
    S_CHAT_READ_TIME = 216020,
    [StringValue("216022")]
    C_GET_PUBLIC_LATEST_MESSAGES_REQUEST = 116021,
    [StringValue("116021")]
    S_GET_PUBLIC_LATEST_MESSAGES_RESPONSE = 216022,
    [StringValue("216024")]
    C_CREATE_GROUP = 116023,
    [StringValue("116023")]
    S_CREATE_GROUP = 216024,
    [StringValue("216026")]
    C_JOIN_GROUP = 116025,
    [StringValue("116025")]
    S_JOIN_GROUP = 216026,
    [StringValue("216028")]
    C_LEAVE_GROUP = 116027,
    [StringValue("116027")]
    S_LEAVE_GROUP = 216028,
    [StringValue("216030")]
    C_INVITE_GROUP = 116029,
    [StringValue("116029")]
    S_INVITE_GROUP = 216030,
    [StringValue("216032")]
    C_CANCEL_INVITE_MESSAGE = 116031,
    [StringValue("116031")]
    S_CANCEL_INVITE_MESSAGE = 216032,
    [StringValue("216034")]
    C_KICK_MEMBER = 116033,
    [StringValue("116033")]
    S_KICK_MEMBER = 216034,
    [StringValue("216036")]
    C_GROUP_PLAYER_LIST = 116035,
    [StringValue("116035")]
    S_GROUP_PLAYER_LIST = 216036,
    [StringValue("216038")]
    C_GET_PLAYER_GROUP_LIST = 116037,
    [StringValue("116037")]
    S_GET_PLAYER_GROUP_LIST = 216038,
    [StringValue("216040")]
    C_GET_PLAYER_GROUP_LIST_ONLY = 116039,
    [StringValue("116039")]
    S_GET_PLAYER_GROUP_LIST_ONLY = 216040,
    [StringValue("216042")]
    C_GET_PLAYER_INVITE_MESSAGE = 116041,
    [StringValue("116041")]
    S_GET_PLAYER_INVITE_MESSAGE = 216042,
    [StringValue("216043")]
    S_INVITE_INFO = 216043,
    [StringValue("216044")]
    S_KICK_LEAVE_GROUP = 216044,
    [StringValue("216045")]
    S_GROUP_CLOSE_NOTIFY = 216045,
    [StringValue("216046")]
    S_GROUP_JOIN_LEAVE_NOTIFY = 216046,
    [StringValue("216048")]
    C_SERVICE_SYS_REQUEST = 116047,
    [StringValue("116047")]
    S_SERVICE_SYS_RESPONSE = 216048,
    [StringValue("216050")]
    C_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE = 116049,
    [StringValue("116049")]
    S_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE = 216050,
    [StringValue("216051")]
    S_TIMER_UPDATE_PLAYER_INFO = 216051,

    // Friends and player search (module 17)
    [StringValue("217002")]
    C_GET_SOCIAL_LIST = 117001,
    [StringValue("117001")]
    S_GET_SOCIAL_LIST = 217002,
    [StringValue("217004")]
    C_SOCIAL_CHANGE = 117003,
    [StringValue("117003")]
    S_SOCIAL_CHANGE = 217004,
    [StringValue("217005")]
    S_SOCIAL_ADMITTED = 217005,
    [StringValue("217006")]
    S_SOCIAL_IS_ONLINE = 217006,
    [StringValue("217008")]
    C_SEARCH_PLAYER_INFO = 117007,
    [StringValue("117007")]
    S_SEARCH_PLAYER_INFO = 217008,
    [StringValue("217010")]
    C_SEARCH_PLAYER_LIST = 117009,
    [StringValue("117009")]
    S_SEARCH_PLAYER_LIST = 217010,

    // Halloween slot (module 18)
    [StringValue("218002")]
    C_HALLOWEEN_GAME_LEAVESEAT = 118001,
    [StringValue("118001")]
    S_HALLOWEEN_GAME_LEAVESEAT = 218002,
    /// <summary>
    /// Fixed by SlotMenu, which asks CSlot3X3HalloweenHistoryRecrodRequest for 118010.
    /// </summary>
    [StringValue("218011")]
    C_HALLOWEEN_HISTORY_RECORD_REQUEST = 118010,
    [StringValue("118010")]
    S_HALLOWEEN_HISTORY_RECORD_RESPONSE = 218011,

    // SGJS slot (module 19)
    [StringValue("219002")]
    C_SGJS_GAME_LEAVESEAT_REQUEST = 119001,
    [StringValue("119001")]
    S_SGJS_GAME_LEAVESEAT_RESULT = 219002,
    /// <summary>
    /// Fixed by SlotMenu, which asks CSgjsGameHistoryRecordRequest for 119024.
    /// </summary>
    [StringValue("219025")]
    C_SGJS_GAME_HISTORY_RECORD_REQUEST = 119024,
    [StringValue("119024")]
    S_SGJS_GAME_HISTORY_RECORD_RESULT = 219025,

    // Slot machines, common to every game (module 20)
    /// <summary>
    /// Each game answers with its own seat reply (SDM_QUANOTRA_DOSEAT_BACK,
    /// S_BACR_DOORMAN_DOSEAT_BACK).
    /// </summary>
    [StringValue("225001")]
    C_SLOT_DM_DOSEAT = 120001,
    [StringValue("220004")]
    C_SLOT_DOSEAT_VERIFY = 120003,
    [StringValue("120003")]
    S_SLOT_DOSEAT_VERIFY_BACK = 220004,
    [StringValue("220006")]
    C_SLOT_GAMELEAVE = 120005,
    [StringValue("120005")]
    S_SLOT_GAMELEAVEBACK = 220006,
    [StringValue("120007")]
    C_SLOT_MARQUEEPOST = 120007,
    [StringValue("120008")]
    C_SLOT_COMMON_STOP_AUTO_SPIN_OPTION_REQUEST = 120008,
    [StringValue("120009")]
    C_SLOT_COMMON_DM_SET_RECV_SEAT_UPDATE_PAGE_REQUEST = 120009,
    [StringValue("220011")]
    C_SLOT_COMMON_DM_SEAT_PLAYER_INFO_REQUEST = 120010,
    [StringValue("120010")]
    S_SLOT_COMMON_DM_SEAT_PLAYER_INFO_RESULT = 220011,
    /// <summary>
    /// The seat-list games' replies and notices, which StreamingAssets/LobbyToGame.json gives each
    /// game's SeatListData: a page of the hall's machines, a seat's state, a seat's history and
    /// the doorman's seat reply.
    /// </summary>
    [StringValue("112005")]
    SDM_SLOT_HALL_MACHINEDATA = 220012,
    [StringValue("220013")]
    SDM_SLOT_SEATSTATUPDATE = 220013,
    [StringValue("220014")]
    SDM_SLOT_ASYNC_HISTORYDATA = 220014,
    [StringValue("120001")]
    SDM_SLOT_DOSEAT_BACK = 220015,

    // Fruit slot (module 21)
    [StringValue("221002")]
    C_FRUIT_LEAVE = 121001,
    [StringValue("121001")]
    S_FRUIT_LEAVE = 221002,
    [StringValue("221004")]
    C_FRUIT_SPIN = 121003,
    [StringValue("121003")]
    S_FRUIT_SPIN = 221004,
    [StringValue("221006")]
    C_FRUIT_HISTORY_DATA = 121005,
    [StringValue("121005")]
    S_FRUIT_HISTORY_DATA = 221006,

    // MGDH (module 22)
    [StringValue("222002")]
    C_MGDH_GAME_LEAVESEAT = 122001,
    [StringValue("122001")]
    S_MGDH_GAME_LEAVESEAT = 222002,

    // Magic slot (module 23)
    [StringValue("223002")]
    C_MAGIC_SLOT_SPIN = 123001,
    [StringValue("123001")]
    S_MAGIC_SLOT_SPIN = 223002,
    [StringValue("223004")]
    C_MAGIC_HISTORY_DATA = 123003,
    [StringValue("123003")]
    S_MAGIC_HISTORY_DATA = 223004,

    // ZCJB slot (module 24)
    [StringValue("224002")]
    C_ZCJB_SLOT_SPIN = 124001,
    [StringValue("124001")]
    S_ZCJB_SLOT_SPIN = 224002,
    [StringValue("224004")]
    C_ZCJB_HISTORY_DATA = 124003,
    [StringValue("124003")]
    S_ZCJB_HISTORY_DATA = 224004,

    // Quanotra (module 25)
    [StringValue("120001")]
    SDM_QUANOTRA_DOSEAT_BACK = 225001,
    [StringValue("112005")]
    S_QUANOTRA_DOORMAN_HALL_LIST = 225002,
    [StringValue("225004")]
    C_QUANOTRA_BUY_VOUCHER_REQUEST = 125003,
    [StringValue("125003")]
    S_QUANOTRA_BUY_VOUCHER_RESPONSE = 225004,
    [StringValue("225005")]
    S_QUANOTRA_BROADCAST_HALL_RECORD = 225005,
    [StringValue("225007")]
    C_QUANOTRA_DRAW_REQUEST = 125006,
    [StringValue("125006")]
    S_QUANOTRA_DRAW_RESPONSE = 225007,

    // Deposit (module 26)
    /// <summary>
    /// Fixed by DepositUIComponent.PurchaseUpdate, which asks 126001 and waits for 226002.
    /// </summary>
    [StringValue("226002")]
    C_PURCHASE_DATA_LIST_REQUEST = 126001,
    [StringValue("126001")]
    S_PURCHASE_DATA_LIST_RESULT = 226002,
    /// <summary>
    /// Fixed by DepositUIComponent.PurchaseUpdate, which asks 126003 and waits for 226004 on
    /// iPhone.
    /// </summary>
    [StringValue("226004")]
    C_PURCHASE_DATA_LIST_IOS_REQUEST = 126003,
    [StringValue("126003")]
    S_PURCHASE_DATA_LIST_IOS_RESULT = 226004,
    [StringValue("226006")]
    C_ZONE_OPEN_RECHAREGE_PAGE_REQUEST = 126005,
    [StringValue("126005")]
    S_ZONE_OPEN_RECHAREGE_PAGE_RESPONSE = 226006,
    [StringValue("226007")]
    S_FIRST_STORE_NOTIFY = 226007,
    [StringValue("226008")]
    S_UPDATE_RECHARGE_CASH_BONUS_RESPONSE = 226008,

    // Rewards and rebates (module 27)
    [StringValue("227002")]
    C_REWARD_DAILY_ROULETTE_REQUEST = 127001,
    [StringValue("127001")]
    S_REWARD_DAILY_ROULETTE_RESPONSE = 227002,
    [StringValue("227004")]
    C_CHECK_HAS_REBATE_REQUEST = 127003,
    [StringValue("127003")]
    S_CHECK_HAS_REBATE_RESPONSE = 227004,
    [StringValue("227006")]
    C_GET_ALL_REBATE_REQUEST = 127005,
    [StringValue("127005")]
    S_GET_ALL_REBATE_RESPONS = 227006,
    [StringValue("227008")]
    C_GET_COMMISON_REBATE_REQUEST = 127007,
    [StringValue("127007")]
    S_GET_COMMISON_REBATE_RESPONSE = 227008,
    [StringValue("227010")]
    C_GET_WEEKLY_DAILY_AWARD_REBATE_REQUEST = 127009,
    [StringValue("127009")]
    S_GET_WEEKLY_DAILY_AWARD_REBATE_RESPONSE = 227010,
    [StringValue("227012")]
    C_GET_MONTHLY_DAILY_AWARD_REBATE_REQUEST = 127011,
    [StringValue("127011")]
    S_GET_MONTHLY_DAILY_AWARD_REBATE_RESPONSE = 227012,
    [StringValue("227014")]
    C_GET_UPLINE_INVITE_REWARD_REQUEST = 127013,
    [StringValue("127013")]
    S_GET_UPLINE_INVITE_REWARD_RESPONSE = 227014,
    [StringValue("227016")]
    C_GET_CONTINUE_REWARD = 127015,
    [StringValue("127015")]
    S_GET_CONTINUE_REWARD = 227016,

    // Red envelopes (module 28)
    [StringValue("228002")]
    C_BUILDHONBOGIFT_REQUEST = 128001,
    [StringValue("128001")]
    S_BUILDHOBOGIFT_RESPONSE = 228002,
    [StringValue("228004")]
    C_CUSTOMLUCKDRAW_REQUEST = 128003,
    [StringValue("128003")]
    S_CUSTOMLUCKDRAW_RESPONSE = 228004,
    [StringValue("228006")]
    C_CUSTOM_HONBODATA_GROUPID = 128005,
    [StringValue("128005")]
    S_CUSTOM_HONBODATA_GROUPID = 228006,
    [StringValue("228008")]
    C_OFFICIALDRAW_REQUEST = 128007,
    [StringValue("128007")]
    S_OFFICIALDRAW_RESPONSE = 228008,
    [StringValue("228009")]
    S_OFFICIAL_BROCAST_RESPONSE = 228009,
    [StringValue("228010")]
    S_OFFICIAL_BULLET_RESPONSE = 228010,

    // Baccarat (module 29)
    [StringValue("120001")]
    S_BACR_DOORMAN_DOSEAT_BACK = 229001,
    [StringValue("120003")]
    S_BACR_DOSEATVERIFY = 229002,
    [StringValue("112005")]
    S_BACR_DOORMAN_TABLE_LIST = 229003,
    [StringValue("229004")]
    S_BACR_DOORMAN_TABLE_GAME_RESULT_UPDATE = 229004,
    [StringValue("229006")]
    C_BACR_PLAYER_BET = 129005,
    [StringValue("129005")]
    S_BACR_PLAYER_BET_RESULT = 229006,
    [StringValue("229007")]
    S_BACR_INIT_DATA = 229007,
    [StringValue("229008")]
    S_BACR_IDLE_START = 229008,
    [StringValue("229009")]
    S_BACR_WAIT_TO_START = 229009,
    [StringValue("229010")]
    S_BACR_SHUFFLE_START = 229010,
    [StringValue("229011")]
    S_BACR_DISCARD_START = 229011,
    [StringValue("229012")]
    S_BACR_PLAYER_BET_START = 229012,
    [StringValue("229013")]
    S_BACR_DEALT_START = 229013,
    [StringValue("229014")]
    S_BACR_OPEN_CARD_START = 229014,
    [StringValue("229015")]
    S_BACR_HITS_START = 229015,
    [StringValue("229016")]
    S_BACR_CALCULATE_SCORE_START = 229016,
    [StringValue("229017")]
    S_BACR_BROADCAST_PLAYER_BET_INFO = 229017,

    // Warship slot (module 30)
    [StringValue("230002")]
    C_WARSHIP_SPIN = 130001,
    [StringValue("130001")]
    S_WARSHIP_SPIN = 230002,
    [StringValue("230004")]
    C_WARSHIP_HISTORY_DATA = 130003,
    [StringValue("130003")]
    S_WARSHIP_HISTORY_DATA = 230004,

    // LNSN slot (module 31)
    [StringValue("231002")]
    C_LNSN_SLOT_SPIN = 131001,
    [StringValue("131001")]
    S_LNSN_SLOT_SPIN = 231002,
    [StringValue("231004")]
    C_LNSN_HISTORY_DATA = 131003,
    [StringValue("131003")]
    S_LNSN_HISTORY_DATA = 231004,

    // KOWC slot (module 32)
    [StringValue("232002")]
    C_KOWC_SLOT_SPIN = 132001,
    [StringValue("132001")]
    S_KOWC_SLOT_SPIN = 232002,
    [StringValue("232004")]
    C_KOWC_HISTORY_DATA = 132003,
    [StringValue("132003")]
    S_KOWC_HISTORY_DATA = 232004,
}
