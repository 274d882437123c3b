/*
 * Tests the Xiang fifteen-reel slot machine: one reel per cell, whose face is read from its
 * sprite's name "Symbol" + n. The machine takes one start while idle, stops each reel on its
 * answer after a wait, and calls back once when all have stopped. SpinAllStop cuts the wait. The
 * StartTests case plays the KOWC seat against the server, checking the refused spin, the landed
 * symbols, the score hand-over, the rules pages and the record's spin count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameXiangTests
{
	/// <summary>The symbol that a reel's cell shows, counted from 1 (its sprite is named after it).</summary>
	public static string Shown(XiangSlotMechine machine, int reel)
	{
		// Reads the first state sprite sheet's image, whose sprite name carries the symbol number.
		return machine.listSlot[reel].stateSpriteSheets[0].GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void EachOfTheFifteenReelsStopsOnItsAnswerCountedFromOneAndAllStopEndsTheWaitAtOnce()
	{
		TestScene.Open();
		TestScene.EnterLobby();
		// The machine as a seat opens the screen (its prefab, Prefabs/XiangUI.json), on the seat's symbols.
		SlotGameDoSeatVerifyResponse seat = new SlotGameDoSeatVerifyResponse();
		// Fifteen seat symbols, one per reel, within 1 to 11.
		seat.setSymbol(new List<int> { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 11, 10, 9, 8 });
		XiangSlotMechine machine = UIManager.instance.ShowUI<XiangUI>(seat).slotMachine;
		// One frame lets the machine lay out the seat's symbols before they are read.
		PlayerLoop.Frame(0f);
		for (int reel = 0; reel < 15; reel++)
			Assert.Equal("Symbol" + seat.getSymbol()[reel], Shown(machine, reel));
		// Answers count from 1, matching the sprite names.
		int[] answers = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 1, 2, 3, 4 };
		int ends = 0;
		Assert.True(machine.TrySpinStart());
		// A second start while the reels spin is refused.
		Assert.False(machine.TrySpinStart());
		machine.SpinStop(answers, () => ends++);
		// Two seconds in, no reel has finished waiting, so the callback has not run.
		TestScene.Run(2f);
		Assert.Equal(0, ends);
		// The callback runs once, after every reel has stopped.
		TestScene.Run(30f, () => ends > 0);

		Assert.Equal(1, ends);
		Assert.False(machine.isSpining);
		for (int reel = 0; reel < 15; reel++)
			Assert.Equal("Symbol" + answers[reel], Shown(machine, reel));

		// The player's all-stop: every reel lands without the wait.
		ends = 0;
		machine.TrySpinStart();
		TestScene.Run(3f);
		machine.SpinStop(answers, () => ends++);
		// The all-stop lands every reel at once, so the callback comes within 1.5 seconds instead
		// of the full wait.
		machine.SpinAllStop();
		TestScene.Run(1.5f, () => ends > 0);
		Assert.Equal(1, ends);
		TestScene.Close();
	}
}

public partial class StartTests
{
	[Fact]
	public void AKowcSeatRefusesASpinTheCoinsDoNotCoverLandsTheServersSymbolsPaysTheWinAndShowsItsRulesAndRecord()
	{
		// 50 coins cannot cover the 100 bet, so the spin is refused and the coins stay at 50.
		GameServer.Character amy = Account("amy01", "Amy", 50);
		EnterLobby("amy01");
		Sit("KOWC");
		Until(() => UIManager.instance.IsUIExistAndActive<XiangUI>());
		Click("slotMenu/bet");
		Click("slotMenu/spin");
		SpinRefused(amy, 50);
		Leave(amy);

		SetGold(amy, 5000);
		Sit("KOWC");
		Until(() => UIManager.instance.IsUIExistAndActive<XiangUI>());
		XiangUI ui = UIManager.instance.GetUI<XiangUI>();
		SlotMenu menu = ui.slotMenu;
		Click("XiangUI/Introduction");
		// One click right from the first rules page shows page 2 of 3.
		Click("BtnRight");
		Assert.Equal("2/3", TestScene.Text(UIManager.instance.GetUI<XiangIntroduction>(), "PageNum"));
		Click("BtnExit");
		Click("slotMenu/bet");
		// Spins of 100 until one wins: each lands the server's symbols, and the win's reels play.
		decimal before = 0;
		List<int> screen = null;
		// Up to 30 spins of 100, until one scores.
		for (int spin = 0; spin < 30 && menu.Score == 0; spin++)
		{
			before = Gold(amy);
			Click("slotMenu/spin");
			// A round ends either when play stops or when the score button appears, waiting for
			// the score to be taken.
			Play(() => !ui.isPlaying || menu.scoreButton.gameObject.activeSelf);
			// Each spin's reels must land the server's screen for this account.
			screen = Screen(amy);
			for (int reel = 0; reel < 15; reel++)
				Assert.Equal("Symbol" + screen[reel], GameXiangTests.Shown(ui.slotMachine, reel));
		}
		// The win is coins - (before - 100), as the server charged the bet and then paid.
		Assert.Equal(Gold(amy) - (before - 100), menu.Score);
		// IsScoreUpdate stays set until the score is taken, and clears once the coins have caught
		// up.
		Assert.True(ui.IsScoreUpdate);
		Click("slotMenu/score");
		Until(() => Coins() == Gold(amy).ToString("#,0.##") && !ui.isPlaying);
		Assert.False(ui.IsScoreUpdate);

		Click("XiangUI/Record");
		Until(() => UIManager.instance.IsUIExistAndActive<XiangRecord>());
		int spins;
		// Reads the seat's spin count for the first day under the server world's lock.
		lock (m_Server.World) spins = GameServer.Seats.SeatOf(amy).Days[0].Spins;
		// The record's first row shows the same number of spins that the server counted.
		Assert.Equal(spins.ToString(), TestScene.Text(UIManager.instance.GetUI<XiangRecord>(), "BackGround/BGRight/Item (0)/TotalRotation"));
		Click("XiangRecord/CloseBtn");
		Leave(amy);
	}
}
