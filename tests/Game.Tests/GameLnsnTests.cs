/*
 * Tests the LNSN slot screen end to end. The first test opens the screen in a bare scene, starts a
 * spin, and hands the machine a spin reply built from the Way, Dragons and Screen helpers. It then
 * steps frames through the base round, the bonus reel layout and the free games, back to a normal
 * state. The StartTests cases sit a server account at an LNSN seat and check the reels, the bet
 * refusal, the score-to-coins hand-over and auto play with its record.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameLnsnTests
{
	/// <summary>
	/// Builds one winning way from the symbol it pays on, its score, and the screen cell indices it
	/// joins.
	/// </summary>
	static LNSNBingoWay Way(int symbol, int score, params int[] cells)
	{
		return new LNSNBingoWay { symbolid = symbol, score = score, screenidx = new List<int>(cells) };
	}

	/// <summary>
	/// Builds one dragon entry per reel 0 to 4, marking a reel wild only when its index is among
	/// wildReels. Dragons(2) gives five entries with only reel 2 wild, and Dragons() gives none
	/// wild.
	/// </summary>
	static List<LNSNDragonInfo> Dragons(params int[] wildReels)
	{
		List<LNSNDragonInfo> dragons = new List<LNSNDragonInfo>();
		for (int reel = 0; reel < 5; reel++)
			dragons.Add(new LNSNDragonInfo { wheelidx = reel, showild = Array.IndexOf(wildReels, reel) >= 0 });
		return dragons;
	}

	/// <summary>
	/// Builds a fixed 25-cell screen of five cells a reel, where cell i holds 5 + i % 7. The values
	/// cycle 5 to 11: cell 0 is 5, cell 6 is 11 and cell 7 is 5 again, so every run lands the same
	/// symbols.
	/// </summary>
	static List<int> Screen()
	{
		List<int> screen = new List<int>();
		for (int i = 0; i < 25; i++)
			screen.Add(5 + i % 7);
		return screen;
	}

	[Fact]
	public void ARoundPaysItsWaysJoinedBySymbolTurnsTheDragonsReelsWildAndAddsItsBonusRounds()
	{
		TestScene.Open();
		// The screen as a seat opens it (its prefab, Prefabs/LnsnUI.json); the test hands the spin its reply.
		LnsnUI.ShowGame(3, 0, Screen().ToArray(), Dragons(), null);
		// Waits up to one second of frames until ShowGame has put the LnsnUI up and made it
		// active, since GetUI on the next line needs it there.
		TestScene.Run(1f, () => UIManager.instance.IsUIExistAndActive<LnsnUI>());
		LnsnUI ui = UIManager.instance.GetUI<LnsnUI>();
		LNSNSlotMachine machine = ui.UIGameObject.GetComponent<LNSNSlotMachine>();
		// The spin is started before the reply arrives, as a seat does it; the half second of
		// frames lets the reels get moving first.
		machine.StartSpin(1);
		TestScene.Run(0.5f);

		SLNSNSpinResponse spin = new SLNSNSpinResponse();
		spin.setScreensymbol(Screen());
		spin.setDragon(Dragons(2));
		// Two ways pay on symbol 5 (30 and 20) and one on symbol 6 (10), so the round's total is
		// 60.
		spin.setWay(new List<LNSNBingoWay> { Way(5, 30, 0, 5, 10), Way(6, 10, 1, 6), Way(5, 20, 0, 6, 10) });
		// A BOUNS_343 bonus with two free games: the first pays 40 from ways of 15 and 25, and the
		// second pays 0 but turns reel 4 wild.
		LNSNBounsResult bonus = new LNSNBounsResult { bounstype = "BOUNS_343" };
		bonus.freegame.Add(new LNSNBounsData { screen = Screen(), dragon = Dragons(), way = new List<LNSNBingoWay> { Way(7, 15, 2, 7), Way(8, 25, 3, 8) }, score = 40 });
		bonus.freegame.Add(new LNSNBounsData { screen = Screen(), dragon = Dragons(4), score = 0 });
		spin.setBouns(bonus);
		machine.ReceiveSpinResponse(spin);

		// Frames run for up to 5 seconds, stopping as soon as the machine enters the bonus.
		TestScene.Run(5f, () => machine.gameData.IsBonus);
		// The ways of one symbol show as one: 30 + 20 and 10.
		Assert.Equal(60, machine.gameData.TempScore);
		// Only reel 2 was wild in the reply's dragons, so its wild effect is on and reel 1's stays
		// off.
		Assert.True(machine.slotList[2].wildEffect.activeSelf);
		Assert.False(machine.slotList[1].wildEffect.activeSelf);

		// Reel 2's fourth cell hides once the bonus layout is in place, because that reel shrinks
		// to three cells.
		TestScene.Run(15f, () => machine.slotList[2].psdnSymbolAry[3].gameObject.activeSelf == false);
		// The bonus reels of BOUNS_343: 3, 4, 3, 4, 3 cells.
		Assert.Equal(new[] { 3, 4, 3, 4, 3 }, machine.slotList.ConvertAll(r => r.GridSize).ToArray());

		// Waits through both free games until the machine is back in its normal state showing the
		// result.
		TestScene.Run(60f, () => machine.State is LNSNNormalState && ui.UIState == LNSN_Game_State.SHOW_RESULT);
		// The bonus end panel shows the free games' total, 40 + 0.
		Assert.Equal("40", machine.bonusGameEnd_Text.text);
		// The round's score is the base 60 plus the bonus 40.
		Assert.Equal(100, ui.Score);
		// Once the bonus is over, the reels return to their normal 3, 4, 5, 4, 3 layout.
		Assert.Equal(new[] { 3, 4, 5, 4, 3 }, machine.slotList.ConvertAll(r => r.GridSize).ToArray());
		TestScene.Close();
	}
}

public partial class StartTests
{
	[Fact]
	public void AnLnsnSeatRefusesASpinThatTheCoinsDoNotCoverLandsTheServersScreenAndPaysTheWinItShows()
	{
		// The account starts with 50 coins, fewer than the 100 that one bet click stakes, so the
		// first spin must be refused.
		GameServer.Character amy = Account("amy01", "Amy", 50);
		EnterLobby("amy01");
		Sit("LNSN");
		Until(() => UIManager.instance.IsUIExistAndActive<LnsnUI>());
		LnsnUI ui = UIManager.instance.GetUI<LnsnUI>();
		LNSNSlotMachine machine = ui.UIGameObject.GetComponent<LNSNSlotMachine>();
		// The reels show the machine's screen (five cells a reel, of which the reel's grid shows).
		Action landed = () =>
		{
			// Cell (reel, row) of the server's screen is at reel * 5 + row, and only the rows
			// inside a reel's current GridSize are compared. For example, reel 2, row 1 is cell
			// 11.
			List<int> screen = Screen(amy);
			for (int reel = 0; reel < 5; reel++)
				for (int row = 0; row < machine.slotList[reel].GridSize; row++)
					Assert.Equal(screen[reel * 5 + row], machine.slotList[reel].psdnSymbolAry[row].SymbolID);
		};
		// Before any spin, the seat's opening screen must already match the server's.
		landed();
		Click("LnsnUI/Bet");
		Click("LnsnUI/Spin");
		SpinRefused(amy, 50);
		Leave(amy);

		// With 5000 coins the seat is taken again, and the bet from the earlier sitting is still
		// 100, so no bet click is needed.
		SetGold(amy, 5000);
		Sit("LNSN");
		Until(() => UIManager.instance.IsUIExistAndActive<LnsnUI>());
		// Spins of 100 (the bet kept) until one wins; each lands the server's screen.
		decimal before = 0;
		// Spins up to 40 times, stopping at the first round with a nonzero score; before holds the
		// coins as they were just before that last spin.
		for (int spin = 0; spin < 40 && ui.Score == 0; spin++)
		{
			before = Gold(amy);
			Click("LnsnUI/Spin");
			Play(() => ui.UIState == LNSN_Game_State.SHOW_RESULT);
			landed();
		}
		// The server's coins after a win are before - 100 + win, so the win is coins - (before -
		// 100). For example, before 5000 and coins 5150 give a score of 250.
		Assert.Equal(Gold(amy) - (before - 100), ui.Score);
		// The score text shows the same number as the score field.
		Assert.Equal(ui.Score.ToString(), TestScene.Text(ui, "Score/Text"));
		// The win comes into the coins as the score is taken.
		Assert.Equal((before - 100).ToString("#,0.##"), Coins());
		// Taking the score zeroes the score text first; the coin text then catches up to the
		// server's coins, which the Until waits for.
		Click("LnsnUI/GetScore");
		Assert.Equal("0", TestScene.Text(ui, "Score/Text"));
		Until(() => Coins() == Gold(amy).ToString("#,0.##"));
		Leave(amy);
	}

	[Fact]
	public void AnLnsnAutoPlayFromTheSlotMenuPlaysItsRoundsTakingTheirScoresAndTheMenuOpensTheRecordAndRules()
	{
		GameServer.Character amy = Account("amy01", "Amy", 5000);
		EnterLobby("amy01");
		Sit("LNSN");
		Until(() => UIManager.instance.IsUIExistAndActive<LnsnUI>());
		LnsnUI ui = UIManager.instance.GetUI<LnsnUI>();
		LNSNGameData data = ui.UIGameObject.GetComponent<LNSNSlotMachine>().gameData;
		SlotMenu menu = ui.GetUIComponent<SlotMenu>("slotMenu");
		// Waits until the menu has loaded its record data, which the history button later shows.
		Until(() => menu.mRecordAllData != null);
		Click("LnsnUI/Bet");
		Click("slotMenu/autoplaySet");
		// Sets three auto rounds in the auto play panel before starting.
		UIManager.instance.GetUI<AutoPlayUI>().SetAutoRound("3");
		Click("AutoPlayUI/StartBtn");
		// Plays frames until auto play switches itself off after its rounds.
		Play(() => !data.AutoPlayData.IsAutoPlay);
		// The rounds' scores were taken as they came, so nothing is left in the count or the
		// score.
		Assert.Equal("0", TestScene.Text(ui, "slotMenu/autocount"));
		Assert.Equal("0", TestScene.Text(ui, "Score/Text"));
		Until(() => Coins() == Gold(amy).ToString("#,0.##"));
		Click("slotMenu/history");
		Until(() => UIManager.instance.IsUIExistAndActive<MagicRecord>());
		// The first record row counts the three rounds that were just played.
		Assert.Equal("3", TestScene.Text(UIManager.instance.GetUI<MagicRecord>(), "BackGround/Tables/Table (1)/Item (0)/TotalRotation"));
		Click("MagicRecord/CloseBtn");
		Click("slotMenu/introduction");
		// The first introduction click loads the rules prefab, and the second click toggles it
		// shut.
		Assert.True(menu.GetComponentInChildren<ResourcePrefab>().haveObject);
		Click("slotMenu/introduction");
		Leave(amy);
	}
}
