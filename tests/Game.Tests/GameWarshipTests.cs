using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameWarshipTests
{
	const int Scatter = 21;

	/// <summary>The game as a seat opens it (its prefab, Prefabs/WarshipUI.json), showing a screen of symbol 1.</summary>
	public static WarshipGameMain Open()
	{
		TestScene.Open();
		SWARSHIPDoSeatVerifyResponse seat = new SWARSHIPDoSeatVerifyResponse();
		seat.setSymbol(new List<int>(new int[30]));
		return UIManager.instance.ShowUI<WarshipUI>(seat).UIGameObject.GetComponent<WarshipGameMain>();
	}

	/// <summary>Seconds from the result to the last reel's stop.</summary>
	static float Spin(WarshipSlotMachine machine, List<int> symbols)
	{
		bool ended = false;
		machine.Spin(() => ended = true, out Action<Stack<int>[]> setResult, out Action allStop);
		TestScene.Run(0.5f);
		float start = Time.time;
		setResult(WarshipGameMain.ToReels(symbols));
		TestScene.Run(30f, () => ended);
		Assert.True(ended);
		return Time.time - start;
	}

	static List<int> Screen(params int[] scatterCells)
	{
		List<int> symbols = new List<int>();
		for (int i = 0; i < 30; i++)
			symbols.Add(1 + i % 11);
		foreach (int cell in scatterCells)
			symbols[cell] = Scatter;
		return symbols;
	}

	[Fact]
	public void TheReelsLandOnTheResultTopFirstAndTwoScattersInAFarmKeepTheLaterReelsSpinningLonger()
	{
		WarshipSlotMachine machine = Open().slotMachine;
		TestScene.Run(10f);
		float plain = Spin(machine, Screen(0));
		Assert.InRange(plain, 4f, 6f);
		// Reel 1 shows its six symbols top down (the stop bounces, bringing no cell in); 12 to 19 show as symbol 0.
		Transform reel = machine.slotMachine.slots[1].rectTransform;
		for (int row = 0; row < 6; row++)
			Assert.Same(machine.symbols[Screen(0)[6 + row]], reel.GetChild(row).GetComponent<Image>().sprite);

		// Scatters in the left farm (rows 0 to 2) on reels 0 and 1: reels 2, 3 and 4 wait 2, 4 and 6 seconds more.
		float suspense = Spin(machine, Screen(1, 8));
		Assert.InRange(suspense - plain, 5.5f, 6.5f);
		// A scatter below the farm's rows counts for nothing.
		Assert.InRange(Spin(machine, Screen(1, 10)) - plain, -0.5f, 0.5f);
		TestScene.Close();
	}
}

public partial class StartTests
{
	[Fact]
	public void AWarshipSeatSendsOneRequestASpinLandsTheServersScreenAndPaysItsWinAutoPlayPlaysItsRoundsAndTooFewCoinsAreRefused()
	{
		GameServer.Character amy = Account("amy01", "Amy", 5000);
		EnterLobby("amy01");
		Sit("WARSHIP");
		Until(() => UIManager.instance.IsUIExistAndActive<WarshipUI>());
		WarshipGameMain game = UIManager.instance.GetUI<WarshipUI>().UIGameObject.GetComponent<WarshipGameMain>();
		// The slot menu asks for the machine's record as it opens; the reels land the seat's screen.
		Until(() => game.slotMenu.mRecordAllData != null);
		Play(() => !game.isPlaying);
		Click("slotMenu/bet");
		// Spins of 100 until one wins: each sends one spin and lands the server's screen.
		int spins;
		lock (m_Server.World) spins = GameServer.Seats.SeatOf(amy).Days.Count == 0 ? 0 : GameServer.Seats.SeatOf(amy).Days[0].Spins;
		decimal before = 0;
		for (int spin = 0; spin < 30 && game.slotMenu.Score == 0; spin++)
		{
			before = Gold(amy);
			Click("slotMenu/spin");
			Play(() => !game.isPlaying || game.slotMenu.scoreButton.gameObject.activeSelf);
			lock (m_Server.World) Assert.Equal(spins + spin + 1, GameServer.Seats.SeatOf(amy).Days[0].Spins);
			List<int> screen = Screen(amy);
			// Each reel shows its six symbols top down; the wild and the
			// scatter (20, 21) show as sprites 12 and 13.
			for (int cell = 0; cell < 30; cell++)
				Assert.Same(game.slotMachine.symbols[screen[cell] < 20 ? screen[cell] : screen[cell] - 8],
					game.slotMachine.slotMachine.slots[cell / 6].rectTransform.GetChild(cell % 6).GetComponent<Image>().sprite);
		}
		Assert.Equal((Gold(amy) - (before - 100)).ToString(), TestScene.Text(UIManager.instance.GetUI<WarshipUI>(), "slotMenu/scoreMoney"));
		Click("slotMenu/score");
		Play(() => !game.isPlaying);
		Until(() => Coins() == Gold(amy).ToString("#,0.##"));

		// Two rounds of auto play: two more spins on the server.
		lock (m_Server.World) spins = GameServer.Seats.SeatOf(amy).Days[0].Spins;
		Click("slotMenu/autoplaySet");
		UIManager.instance.GetUI<AutoPlayUI>().SetAutoRound("2");
		Click("AutoPlayUI/StartBtn");
		// The last round's win waits for the player to take it.
		Play(() => !game.slotMenu.isAutoPlay && (!game.isPlaying || game.slotMenu.scoreButton.gameObject.activeSelf));
		if (game.isPlaying)
			Click("slotMenu/score");
		Play(() => !game.isPlaying);
		lock (m_Server.World) Assert.Equal(spins + 2, GameServer.Seats.SeatOf(amy).Days[0].Spins);

		Leave(amy);
		SetGold(amy, 50);
		Sit("WARSHIP");
		Until(() => UIManager.instance.IsUIExistAndActive<WarshipUI>());
		Play(() => !game.isPlaying);
		Click("slotMenu/bet");
		Click("slotMenu/spin");
		SpinRefused(amy, 50);
		Leave(amy);
	}

	[Fact]
	public void AWarshipFarmDraggedDownARowIsSpunOnThatRow()
	{
		GameServer.Character amy = Account("amy01", "Amy", 5000);
		EnterLobby("amy01");
		Sit("WARSHIP");
		Until(() => UIManager.instance.IsUIExistAndActive<WarshipUI>());
		WarshipGameMain game = UIManager.instance.GetUI<WarshipUI>().UIGameObject.GetComponent<WarshipGameMain>();
		Play(() => !game.isPlaying);
		// The left farm, dragged 80 down from the top row, settles on the next row (y 28).
		Command(() => TextScreen.Drag("Farm0/m_Farm 0 -80"));
		Play(() => game.farms[0].m_Farm.transform.localPosition.y == 28);
		Click("slotMenu/bet");
		Click("slotMenu/spin");
		Play(() => !game.isPlaying || game.slotMenu.scoreButton.gameObject.activeSelf);
		// The spin carried the farms' rows, left farm first: the server played the left farm's lines on rows 1 to 3.
		lock (m_Server.World) Assert.Equal(new List<int> { 1, 0 }, GameServer.Seats.SeatOf(amy).State);
		// A line through a cell is drawn over the cell that shows the cell's row, however the reels turned.
		List<int> screen = Screen(amy);
		for (int cell = 0; cell < 30; cell++)
			Assert.Same(game.slotMachine.symbols[screen[cell] < 20 ? screen[cell] : screen[cell] - 8], game.slotMachine.SymbolAnims[cell / 6][cell % 6].sprite);
	}
}
