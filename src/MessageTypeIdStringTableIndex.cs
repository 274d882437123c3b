/// <summary>
/// The timeout text of each request, by the request's MessageTypeID name. MessageHandler shows the
/// text of the request's TimeoutState unless the entry's StringValue names another string-table id;
/// an empty StringValue keeps the TimeoutState's text. A request missing here is logged as unknown
/// when it times out.
/// </summary>
public enum MessageTypeIdStringTableIndex
{
    /// <summary>
    /// NONE has the value 0, so it is what a field of this enum holds before anything is assigned.
    /// </summary>
    [StringValue("")]
    NONE = 0,
    /// <summary>
    /// Every entry in the table has an empty StringValue, so as it stands no request overrides its
    /// TimeoutState's text. Putting a string-table id into one entry changes the timeout text of
    /// that request alone.
    /// </summary>
    [StringValue("")]
    C_ACCOUNT_CHARACTER_LIST_REQUEST = 110001,
    [StringValue("")]
    C_ACCOUNT_CHARACTER_CREATE_REQUEST = 110003,
    /// <summary>
    /// Matching is by member name, so renaming a member, even only its spelling, makes that
    /// request's timeout log it as unknown.
    /// </summary>
    [StringValue("")]
    C_PLAYER_LOGIN_ZONE_REQUEST = 111001,
    [StringValue("")]
    C_PERIOD_SYNC_REQUEST = 111003,
    [StringValue("")]
    C_UPDATE_LOCK_PLAYER_AND_DEVICE_TOKEN_REQUEST = 111007,
    [StringValue("")]
    C_PLAYER_CHECK_OFFLINEKEEPDATA_REQUEST = 111009,
    [StringValue("")]
    C_GET_OP_ID_REQUEST = 111011,
    [StringValue("")]
    C_ZONE_DEBUG_COMMAND_REQUEST = 111013,
    [StringValue("")]
    C_BULLETIN_GET_NEW_COUNT_REQUEST = 111015,
    [StringValue("")]
    C_CHARACTER_INFO_GET_COMMISSION_DETAIL_REQUEST = 111017,
    [StringValue("")]
    C_PLAYER_SWITCH_ZONE_REQUEST = 111023,
    [StringValue("")]
    C_LOBBY_HALLTYPELIST_REQUEST = 112001,
    [StringValue("")]
    C_LOBBY_HALL_MACHINEDATA_REQUEST = 112005,
    /// <summary>
    /// The numeric values are written out per member and follow no single step: this one comes
    /// after 112005, 116014 comes after 116009, and most but not all are odd.
    /// </summary>
    [StringValue("")]
    C_BULLETIN_GET_LIST_REQUEST = 112021,
    [StringValue("")]
    C_TERMINATED_ACCOUNT_LIST_REQUEST = 112023,
    [StringValue("")]
    C_CHARACTER_INFO_REQUEST = 112025,
    [StringValue("")]
    C_BANK_INFO_REQUEST = 113001,
    [StringValue("")]
    C_BANK_DEPOSIT_REQUEST = 113003,
    [StringValue("")]
    C_BANK_GET_CASH_REQUEST = 113005,
    [StringValue("")]
    C_BANK_CREATE_PASSWORD_REQUEST = 113007,
    [StringValue("")]
    C_BANK_CREATE_PASSWORD_INLOBBY_REQUEST = 113009,
    [StringValue("")]
    C_BANK_CHANGE_PASSWORD_INLOBBY_REQUEST = 113011,
    [StringValue("")]
    C_BANK_GET_BANKBOOK_DETAILS_REQUEST = 113013,
    [StringValue("")]
    C_BANK_MONTHLY_FEE_REQUEST = 113015,
    [StringValue("")]
    C_BANK_BUY_FEE_REQUEST = 113017,
    [StringValue("")]
    C_BANK_CHANGE_POINT_TO_GOLD_REQUEST = 113019,
    [StringValue("")]
    C_ZONE_USE_ITEM_REQUEST = 114001,
    [StringValue("")]
    C_ZONE_USE_BROADCAST_CARD_REQUEST = 114003,
    [StringValue("")]
    C_ZONE_USE_CHANGE_NAME_CARD_REQUEST = 114005,
    [StringValue("")]
    C_ITEM_REFINE_REQUEST = 114007,
    [StringValue("")]
    C_GIFT_FIRST_SEND_REQUEST = 115001,
    [StringValue("")]
    C_GIFT_FIRST_CANCEL_REQUEST = 115003,
    [StringValue("")]
    C_GIFT_SECOND_ACCEPT_REQUEST = 115005,
    [StringValue("")]
    C_GIFT_FINIAL_GIVE_REQUEST = 115007,
    /// <summary>
    /// The channel, group and chat members from here to C_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE
    /// carry no _REQUEST suffix and must stay exactly as the MessageTypeID names are written.
    /// </summary>
    [StringValue("")]
    C_CHANNEL_ALL_INFO = 116001,
    [StringValue("")]
    C_CHANNEL_JOIN = 116003,
    [StringValue("")]
    C_CHANNEL_CHANGE = 116005,
    [StringValue("")]
    C_CHANNEL_CHAT = 116007,
    [StringValue("")]
    C_CHANNEL_PLAYER_LIST = 116009,
    [StringValue("")]
    C_PRIVATE_CHAT = 116014,
    [StringValue("")]
    C_GET_PUBLIC_LATEST_MESSAGES_REQUEST = 116021,
    [StringValue("")]
    C_CREATE_GROUP = 116023,
    [StringValue("")]
    C_JOIN_GROUP = 116025,
    [StringValue("")]
    C_LEAVE_GROUP = 116027,
    [StringValue("")]
    C_INVITE_GROUP = 116029,
    [StringValue("")]
    C_CANCEL_INVITE_MESSAGE = 116031,
    [StringValue("")]
    C_KICK_MEMBER = 116033,
    [StringValue("")]
    C_GROUP_PLAYER_LIST = 116035,
    [StringValue("")]
    C_GET_PLAYER_GROUP_LIST = 116037,
    [StringValue("")]
    C_GET_PLAYER_GROUP_LIST_ONLY = 116039,
    [StringValue("")]
    C_GET_PLAYER_INVITE_MESSAGE = 116041,
    [StringValue("")]
    C_SERVICE_SYS_REQUEST = 116047,
    [StringValue("")]
    C_GET_CUSTOMER_SERVICE_OFFLINE_MESSAGE = 116049,
    [StringValue("")]
    C_GET_SOCIAL_LIST = 117001,
    [StringValue("")]
    C_SOCIAL_CHANGE = 117003,
    [StringValue("")]
    C_SEARCH_PLAYER_INFO = 117007,
    [StringValue("")]
    C_SEARCH_PLAYER_LIST = 117009,
    [StringValue("")]
    C_HALLOWEEN_GAME_LEAVESEAT = 118001,
    [StringValue("")]
    C_HALLOWEEN_HISTORY_RECORD_REQUEST = 118010,
    [StringValue("")]
    C_SGJS_GAME_LEAVESEAT_REQUEST = 119001,
    [StringValue("")]
    C_SGJS_GAME_HISTORY_RECORD_REQUEST = 119024,
    /// <summary>
    /// C# lets two members share one value but not one name, so each new request needs a distinct
    /// member name.
    /// </summary>
    [StringValue("")]
    C_SLOT_DM_DOSEAT = 120001,
    [StringValue("")]
    C_SLOT_DOSEAT_VERIFY = 120003,
    [StringValue("")]
    C_SLOT_GAMELEAVE = 120005,
    [StringValue("")]
    C_SLOT_COMMON_DM_SEAT_PLAYER_INFO_REQUEST = 120010,
    [StringValue("")]
    C_FRUIT_LEAVE = 121001,
    [StringValue("")]
    C_FRUIT_SPIN = 121003,
    [StringValue("")]
    C_FRUIT_HISTORY_DATA = 121005,
    [StringValue("")]
    C_MGDH_GAME_LEAVESEAT = 122001,
    [StringValue("")]
    C_MAGIC_SLOT_SPIN = 123001,
    [StringValue("")]
    C_MAGIC_HISTORY_DATA = 123003,
    [StringValue("")]
    C_ZCJB_SLOT_SPIN = 124001,
    [StringValue("")]
    C_ZCJB_HISTORY_DATA = 124003,
    [StringValue("")]
    C_QUANOTRA_BUY_VOUCHER_REQUEST = 125003,
    [StringValue("")]
    C_PURCHASE_DATA_LIST_REQUEST = 126001,
    [StringValue("")]
    C_PURCHASE_DATA_LIST_IOS_REQUEST = 126003,
    [StringValue("")]
    C_ZONE_OPEN_RECHAREGE_PAGE_REQUEST = 126005,
    [StringValue("")]
    C_REWARD_DAILY_ROULETTE_REQUEST = 127001,
    [StringValue("")]
    C_CHECK_HAS_REBATE_REQUEST = 127003,
    [StringValue("")]
    C_GET_ALL_REBATE_REQUEST = 127005,
    [StringValue("")]
    C_GET_COMMISON_REBATE_REQUEST = 127007,
    [StringValue("")]
    C_GET_WEEKLY_DAILY_AWARD_REBATE_REQUEST = 127009,
    [StringValue("")]
    C_GET_MONTHLY_DAILY_AWARD_REBATE_REQUEST = 127011,
    [StringValue("")]
    C_GET_UPLINE_INVITE_REWARD_REQUEST = 127013,
    [StringValue("")]
    C_GET_CONTINUE_REWARD = 127015,
    [StringValue("")]
    C_BUILDHONBOGIFT_REQUEST = 128001,
    [StringValue("")]
    C_CUSTOMLUCKDRAW_REQUEST = 128003,
    [StringValue("")]
    C_CUSTOM_HONBODATA_GROUPID = 128005,
    [StringValue("")]
    C_OFFICIALDRAW_REQUEST = 128007,
    [StringValue("")]
    C_WARSHIP_SPIN = 130001,
    [StringValue("")]
    C_WARSHIP_HISTORY_DATA = 130003,
    [StringValue("")]
    C_LNSN_SLOT_SPIN = 131001,
    [StringValue("")]
    C_LNSN_HISTORY_DATA = 131003,
    [StringValue("")]
    C_KOWC_SLOT_SPIN = 132001,
    /// <summary>
    /// A new request is added as one more StringValue attribute and member; C# allows the trailing
    /// comma after the last member.
    /// </summary>
    [StringValue("")]
    C_KOWC_HISTORY_DATA = 132003,
}
