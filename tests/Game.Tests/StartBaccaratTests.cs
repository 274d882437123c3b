/*
 * Plays one baccarat round from the lobby: choosing a table, a refused bet, a placed bet, the deal
 * and the payout, then leaving. The round's steps are awaited through console.NowStep, and coins
 * are checked both on the lobby label and on the server's character, which is read under the
 * world's lock.
 */
using System.Collections.Generic;
using Xunit;
using Step = Bacr_DataBase.GamblingStep;

/// <summary>
/// Baccarat (BACR) from the lobby, against the server stand-in as the program joins it.
/// </summary>
public partial class StartTests
{
	[Fact]
	public void ABaccaratRoundIsBetOnDealtAndPaidByItsResultAndABetAboveTheCoinsIsRefused()
	{
		GameServer.Character amy = Account("amy01", "Amy", 20000);
		EnterLobby("amy01");
		MainStageUI lobby = UIManager.instance.GetUI<MainStageUI>();
		Click("Grid/BACR/Game");
		Click("GridPlane/TABLE_01");
		BacrMainConsole console = UIManager.instance.GetUI<BacrUI>().UIGameObject.GetComponent<BacrMainConsole>();
		Until(() => console.NowStep == Step.PLAYER_BET);

		// The 50,000 chip is more than the 20,000 coins held.
		Click("Chips/Chip3");
		Click("table/Banker");
		Refused(11200);
		Assert.Equal("", TestScene.Text(UIManager.instance.GetUI<BacrUI>(), "table/Banker/Self"));
		Click("Chips/Chip0");
		// A 1,000 chip on the player hand shows at once and takes the coins from 20,000 to 19,000.
		Click("table/Player");
		Until(() => TestScene.Text(UIManager.instance.GetUI<BacrUI>(), "table/Player/Self") == "1,000");
		Until(() => TestScene.Text(lobby, "GameInfoUI/Money/txt") == "19,000");

		Until(() => console.NowStep == Step.DEALT);
		Until(() => console.NowStep == Step.CALCULATE_SCORE);
		List<BacrGameResult> road = InstanceMaker<Bacr_DataBase>.Instance.BacrGameResult;
		BacrGameResult result = road[road.Count - 1];
		// The result is the one of the hands dealt: the higher point wins.
		Bacr_DataBase table = InstanceMaker<Bacr_DataBase>.Instance;
		// Points are the card total mod 10, so a hand totalling 15 counts 5; Winner 0 is the
		// player, 3 the banker and 4 a tie.
		int player = Bacr_AMFConfig.instance.GetCardsValue(table.playerCards) % 10, banker = Bacr_AMFConfig.instance.GetCardsValue(table.bankerCards) % 10;
		Assert.Equal(player > banker ? 0 : banker > player ? 3 : 4, result.Winner);
		// Against the 1,000 bet, a player win pays 2,000, a tie returns 1,000 and a banker win
		// pays nothing.
		decimal paid = result.Winner == 0 ? 2000 : result.Winner == 4 ? 1000 : 0;
		Until(() => TestScene.Text(lobby, "GameInfoUI/Money/txt") == (19000 + paid).ToString("N0"));
		lock (m_Server.World) Assert.Equal(19000 + paid, amy.GoldCoin);

		Click("GameInfoUI/LobbyReturn");
		Click("Window_Custom_2btn/YesBtn");
		// Leaving asks for a yes; then the hall choice screen is shown and the baccarat screen is
		// gone.
		Until(() => UIManager.instance.IsUIExistAndActive<HallChoiceUI>() && !UIManager.instance.IsUIExistAndActive<BacrUI>());
	}
}
