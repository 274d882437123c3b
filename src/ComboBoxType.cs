/// <summary>
/// Values are explicit, so reordering members leaves them unchanged.
/// </summary>
public enum ComboBoxType
{
	LOGIN_ACCOUNT = 0,
	CHAT_PUBLICCHANNEL = 1,
}

/// <summary>
/// Values 1 to 3 are all player-search combos, each used in a different group screen.
/// </summary>
public enum ComboBox_TypeMode {

	ChannelSelect = 0, //繼上一版ChatMode

	GroupsPlayersSearch = 1, //ComboBox_HaveArrowTitle（搜索玩家處Title下的Combo）

	GroupsSetting_PlayersSearch = 2, //ComboBox_HaveArrowTitle（群設置處搜索玩家）

	GroupsInvitePeoeple_PlayersSearch = 3, //ComboBox_HaveArrowTitle（群創經標籤處 邀請玩家加入群）

	ChatWindow_Channel = 4, // the chat window's channel list

}
