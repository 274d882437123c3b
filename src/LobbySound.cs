/// <summary>
/// Names lobby audio cues in two enums with contiguous values starting at zero. LobbyBgm has four
/// music entries numbered zero to three. LobbyEffect has thirty-nine effect entries numbered zero
/// to thirty-eight, including card, event, PN and UI cues. Every value is written explicitly, so
/// reordering the lines leaves each member's number unchanged.
/// </summary>
public enum LobbyBgm
{
    Play_event_LobbyMU01 = 0,
    Play_event_LobbyMU02 = 1,
    Play_event_LobbyMU03 = 2,
    BGM_MGDH_List = 3,
}

public enum LobbyEffect
{
    Card_Fireworks = 0,
    Card_Scratch = 1,
    Card_Scratch_Month = 2,
    Card_Silence = 3,
    Play_event_coin = 4,
    Play_event_msgic = 5,
    Play_event_newmsg = 6,
    Play_event_QuestComplete = 7,
    Play_event_RewardItem = 8,
    Play_event_trade_info = 9,
    Play_JP = 10,
    Play_PN_01 = 11,
    Play_PN_02 = 12,
    Play_PN_03 = 13,
    Play_PN_04 = 14,
    Play_PN_05 = 15,
    Play_PN_06 = 16,
    Play_PN_Default = 17,
    UI_Choose = 18,
    UI_Close = 19,
    UI_Confirm = 20,
    UI_Fan = 21,
    UI_Final = 22,
    UI_LevelUp = 23,
    UI_Message = 24,
    UI_Page = 25,
    UI_Pick = 26,
    UI_Silence = 27,
    UI_SlideIn = 28,
    UI_SlideOut = 29,
    Play_event_Bigwin = 30,
    Play_event_click = 31,
    Play_event_hongbao_appear = 32,
    Play_UI_BET = 33,
    Play_event_BtnGetCredit = 34,
    Play_event_DoubleLight = 35,
    Play_event_Xiang_bonus = 36,
    Play_event_JP = 37,
    Play_event_NewRewardItem = 38,
}
