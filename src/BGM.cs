/*
 * Names background music cues in BGM, grouped per game between paired Start and End marker
 * members. BGMType is a separate set of kinds whose values also start at 0.
 */
using UnityEngine;

/// <summary>
/// None is 0 and the rest count up by one in declared order. So the marker _____LobbyStart_____ is
/// 1, BGM_Stop is 2 and _____LobbyEnd_____ is 9. Adding a cue anywhere moves every later value,
/// markers included.
/// </summary>
public enum BGM {
	None = 0,

	//	Lobby
	_____LobbyStart_____,
	BGM_Stop,
	Play_event_LobbyMU01,
	Play_event_LobbyMU02,
	Play_event_LobbyMU03,
	Lobby_MU_Circle,
	Lobby_MU_Random,
	BGM_MGDH_List,
	_____LobbyEnd_____,

	//	GameCommon
	_____GameCommonStart_____,
	event_JP,
	_____GameCommonEnd_____,

	//	MGDH
	_____MGDHStart_____,
	BGM_Guess_List,
	BGM_InGame_List,
	BGM_InGame_Ready_List,
	BGM_InGame_Bonus_List,
	BGM_Moon_List,
	BGM_MGDH_GamePlay,
	_____MGDHEnd_____,

	//	Halloween
	_____HalloweenStart_____,
	BGM_Halloween,
	_____HalloweenEnd_____,

	//	Sango
	_____SangoStart_____,
	BGM_Sango_entergame,
	BGM_Sango_flag,
	BGM_Sango_ball,
	event_main,
	_____SangoEnd_____,

	// Fruit
	_____FruitStart_____,
	event_run01,
	event_run02,
	event_freegame_run,
	event_showall,
	event_bellbonus,
	event_empty,
	_____FruitEnd_____,

	//	Xiang
	_____XiangStart_____,
    Play_event_Xiang_warhorse,
    Play_event_Xiang_main,
    _____XiangEnd_____,

    //  Bacarrat
    _____BacrStart_____,
    Play_event_Play_event_background,
    _____BacrEnd_____,

	//	Dragon
	_____LnsnStart_____,
	BGM_Dragon_Main,
	BGM_Dragon_Bonus,
	_____LnsnEnd_____,

	//	Rich
	_____ZcjbStart_____,
	BGM_Rich_Bonus,
	BGM_Rich_Main,
	_____ZcjbEnd_____,

	//	Magic
	_____MagicStart____,
	BGM_Magic_Main,
	BGM_Magic_bonus,
	BGM_Magic_bonus_wand,
	_____MagicEnd____,

	//	Round Table
	_____YzwzStart_____,
	BGM_Round_Table_NG,
	BGM_Round_Table_FG,
	BGM_Round_Table_Final,
	_____YzwzEnd_____,
}

/// <summary>
/// BGMType is numbered independently of BGM, so BGMType.BGM and BGM.None both equal 0.
/// </summary>
public enum BGMType {
	BGM = 0,
	Sango_BGM,
	Halloween_BGM,
}
