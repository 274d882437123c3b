using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameZcjbTests
{
	/// <summary>
	/// The game as a seat opens it (its prefab, Prefabs/ZcjbUI.json), with a bet placed; a test
	/// hands the spins their replies.
	/// </summary>
	static ZcjbScene Open()
	{
		TestScene.Open();
		TestScene.EnterLobby();
		User.instance.userData.Money = User.instance.userData.TrialCoin = 100000;
		SlotGameDoSeatVerifyResponse seat = new SlotGameDoSeatVerifyResponse();
		seat.setUnfull(7);
		seat.setSymbol(new List<int>(new int[20]));
		ZcjbScene scene = UIManager.instance.ShowUI<ZcjbUI>(seat).zcjbScene;
		scene.ButtonBet.onClick.Invoke();
		return scene;
	}

	static ZCJBBingoWay Way(int symbol, int score, params int[] cells)
	{
		return new ZCJBBingoWay { symbolid = symbol, score = score, screenidx = new List<int>(cells) };
	}

	static ZCJBBounsData FreeGame(int score, int retrigger, ZCJBBingoWay way, params ZCJBBounsWildMulData[] wilds)
	{
		ZCJBBounsData game = new ZCJBBounsData { score = score, retrigglecount = retrigger };
		game.screen = new List<int> { 2, 3, 4, 5, 2, 6, 7, 8, 2, 9, 10, 11, 3, 4, 5, 6, 7, 8, 9, 3 };
		if (way != null)
			game.way = new List<ZCJBBingoWay> { way };
		game.wildmul = wilds.Length > 0 ? new List<ZCJBBounsWildMulData>(wilds) : null;
		return game;
	}

	[Fact]
	public void ASpinLandsItsScreenAddsUpItsWaysAndFreeGamesCountsTheFreeGamesDownAndRecordsTheDay()
	{
		ZcjbScene scene = Open();
		SZCJBSpinResponse spin = new SZCJBSpinResponse();
		spin.setErrorCode(1);
		spin.setScreensymbol(new List<int> { 2, 3, 4, 5, 2, 6, 7, 8, 2, 9, 10, 11, 5, 4, 3, 6, 7, 8, 9, 10 });
		spin.setWay(new ZCJBWayResult { totalscore = 60, way = new List<ZCJBBingoWay> { Way(2, 30, 0, 4, 8), Way(5, 10, 3, 12), Way(2, 20, 0, 4) } });
		// Two free games and one more from a retrigger; a free game may come with ways and no wild list.
		ZCJBBounsResult bonus = new ZCJBBounsResult { defreespinCount = 2, totalscore = 125, screenidx = new List<int> { 12, 13 } };
		bonus.freegame.Add(FreeGame(40, 0, Way(2, 20, 0, 4, 8), new ZCJBBounsWildMulData { screenidx = 19, mul = 2 }));
		bonus.freegame.Add(FreeGame(60, 1, Way(3, 60, 1, 12)));
		bonus.freegame.Add(FreeGame(25, 0, null));
		spin.setBouns(bonus);
		spin.setScore("185");
		ZCJBDayHistory today = new ZCJBDayHistory();
		today.setDate("2024/05/01");
		today.setSpin(12);
		spin.setHistory(new List<ZCJBDayHistory> { today });
		spin.setUnopen(new List<int> { 3 });
		scene.spinFramework.Send = pay => pay(spin);

		scene.ButtonSpin.onClick.Invoke();
		TestScene.Run(120f, () => scene.ButtonScore.interactable, 0.1f);

		Assert.True(scene.ButtonScore.interactable, "the score was never offered");
		Assert.Equal("185", scene.TextScore.text);
		Assert.Equal("0", scene.TextSlotMachineTitle.text);
		Assert.Equal("125", scene.TextFreeGameEndMoney.text);
		// The ways of one symbol show as one, on their first cell: 30 + 20.
		Assert.Equal("50", scene.SymbolsScore.GetChild(0).GetComponent<Text>().text);
		// Back on the spin's own screen, reel by reel, top first.
		Assert.Equal(new[] { 1, 2, 3, 4 }, Reels.Shown(scene.SlotMachine, 0));
		Assert.Equal(new[] { 4, 3, 2, 5 }, Reels.Shown(scene.SlotMachine, 3));

		scene.ButtonScore.onClick.Invoke();
		TestScene.Run(10f, () => !scene.spinFramework.isPlaying);
		Assert.False(scene.spinFramework.isPlaying);
		Assert.Equal("0", scene.TextScore.text);
		ZcjbUI ui = UIManager.instance.GetUI<ZcjbUI>();
		Assert.Equal(12, ((ZCJBDayHistory)ui.mRecordAllData.getHistory()[0]).getSpin());
		Assert.Equal(new List<int> { 3 }, ui.mRecordAllData.getUnopen());
		TestScene.Close();
	}

	static SZCJBSpinResponse Blank(params int[] screen)
	{
		SZCJBSpinResponse spin = new SZCJBSpinResponse();
		spin.setErrorCode(1);
		spin.setScreensymbol(new List<int>(screen.Length == 20 ? screen : new[] { 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5 }));
		return spin;
	}

	[Fact]
	public void OnceTwoCoinsHaveLandedTheReelsAfterThemStopWithTheListenSpins()
	{
		ZcjbScene scene = Open();
		// Coins (13) on reels 0 and 1: reels 2 to 4 listen.
		scene.spinFramework.Send = pay => pay(Blank(2, 13, 4, 5, 6, 7, 13, 9, 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5));
		scene.ButtonSpin.onClick.Invoke();
		Assert.Equal(new[] { true, true, false, false, false }, scene.SpinAnimator.array[1].Enable);
		Assert.Equal(new[] { false, false, true, true, true }, scene.SpinAnimator.array[4].Enable);
		TestScene.Close();

		// One coin: every reel stops with the plain stop spin.
		scene = Open();
		scene.spinFramework.Send = pay => pay(Blank(2, 13, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5));
		scene.ButtonSpin.onClick.Invoke();
		Assert.Equal(new[] { true, true, true, true, true }, scene.SpinAnimator.array[1].Enable);
		TestScene.Close();
	}

	[Fact]
	public void AutoPlayCountsItsRoundsDownAndStopsAtZeroOrOnFreeGamesWhenSetTo()
	{
		ZcjbScene scene = Open();
		int spins = 0;
		scene.spinFramework.Send = pay => { spins++; pay(Blank()); };
		UIManager.instance.GetUI<ZcjbUI>().AutoPlayStart(new AutoPlayData { playcount = 2 });
		TestScene.Run(30f, () => !scene.spinFramework.isAutoPlay);
		Assert.Equal(2, spins);
		Assert.Equal("0", scene.TextAutoPlayCount.text);

		spins = 0;
		SZCJBSpinResponse bonus = Blank();
		bonus.setBouns(new ZCJBBounsResult { defreespinCount = 0 });
		scene.spinFramework.Send = pay => { spins++; pay(bonus); };
		UIManager.instance.GetUI<ZcjbUI>().AutoPlayStart(new AutoPlayData { playcount = 5, isBonousOrFreestop = true });
		// The free games wait for the player's click, and auto play ends after them.
		TestScene.Run(10f, () => scene.WaitPlayer.gameObject.activeSelf);
		Assert.True(scene.WaitPlayer.gameObject.activeSelf);
		scene.ButtonWait.onClick.Invoke();
		TestScene.Run(60f, () => !scene.spinFramework.isAutoPlay);
		Assert.False(scene.spinFramework.isAutoPlay);
		Assert.Equal(1, spins);
		TestScene.Close();
	}
}

/// <summary>The slot games run from the start: a seat taken from the game's seat list, against the server stand-in.</summary>
public partial class StartTests
{
	/// <summary>Takes the third seat of the game's seat list (from the lobby).</summary>
	static void Sit(string game)
	{
		Click("Grid/" + game + "/Game");
		Click("SeatItem(Clone)[2]");
		Click("seatHistory/stateButton");
	}

	/// <summary>Leaves the seat for the lobby by the lobby button, keeping no seat (the second button for a player past level 0).</summary>
	void Leave(GameServer.Character character)
	{
		Click("LobbyDirectlyReturn");
		Click("Window_Custom_2btn/NoBtn");
		Until(() => UIManager.instance.GetUI<MainStageUI>().GetUIComponent<Transform>("LobbyUI").gameObject.activeSelf);
		Until(() => { lock (m_Server.World) return GameServer.Seats.SeatOf(character) == null; });
	}

	[Fact]
	public void ASeatKeptOnLeavingZcjbShowsInTheKeepPanelOfItsSeatListWhichSitsBackAtIt()
	{
		GameServer.Character amy = Account("amy01", "Amy", 5000);
		EnterLobby("amy01");
		Sit("ZCJB");
		Until(() => UIManager.instance.IsUIExistAndActive<ZcjbUI>());
		Click("LobbyDirectlyReturn");
		Click("Window_Custom_2btn/YesBtn");   // keeps the seat
		Until(() => UIManager.instance.GetUI<MainStageUI>().GetUIComponent<Transform>("LobbyUI").gameObject.activeSelf);

		Click("Grid/ZCJB/Game");
		Click("keepSeat/Keep0");
		Assert.Equal("ZCJB-3", TestScene.Text(UIManager.instance.GetUI<SeatListUI>(), "keepSeat/Keep0/seatText"));
		Until(() => UIManager.instance.IsUIExistAndActive<ZcjbUI>());
		lock (m_Server.World) Assert.Equal("ZCJB-3", GameServer.Seats.SeatOf(amy).SeatId);
		Leave(amy);
	}

	[Fact]
	public void AnAutoPlayWithTheOfflineOptionPlaysItsRoundsLeftWhenThePlayerDropsAndTheNextLoginShowsWhatTheyCameTo()
	{
		GameServer.Character amy = Account("amy01", "Amy", 5000);
		EnterLobby("amy01");
		Sit("ZCJB");
		Click("ZcjbUI/ButtonBet");
		Click("ZcjbUI/ButtonAutoPlay");
		Click("Options/Option8/Select");   // keep playing offline
		Click("AutoRound/Custom");
		Type("AutoRound/InputField", "6");
		Click("AutoPlayUI/StartBtn");
		GameServer.Machine seat = null;
		Until(() => { lock (m_Server.World) return (seat = GameServer.Seats.SeatOf(amy)) != null && seat.AutoPlay != null; });
		MessageHandler.instance.SocketDisconnect_Form_EverySTAGE("the host ends");
		Until(() => !Online(amy));

		LogIn("amy01", Password);
		Click("GridGroup/Grid1");
		Until(() => TestScene.Message() == TestScene.Text(1204015));   // it plays offline: enter all the same?
		Click("Window_YesNo/YesBtn");
		Until(() => UIManager.instance.IsUIExistAndActive<OfflineSpinResultUI>());
		OfflineSpinResultUI result = UIManager.instance.GetUI<OfflineSpinResultUI>();
		lock (m_Server.World)
			Assert.Equal(new[] { "5", "100", TestScene.Text(1904016), GameServer.Accounts.Coins(amy.GoldCoin) }, new[] { "Game_Round_Value", "Bet_Money_Value", "End_Reason_Value", "Own_Coin_Value" }.Select(v => TestScene.Text(result, "Frame/BG_White/" + v + "/Text")).ToArray());
	}

	/// <summary>
	/// Runs the game's frames of 0.05 s as fast as they go (the reels, the shows, the count of the
	/// score), with the server's replies coming in meanwhile, until done.
	/// </summary>
	static void Play(Func<bool> done)
	{
		for (int frame = 0; frame < 8000 && !done(); frame++)
		{
			PlayerLoop.Frame(0.05f);
			Thread.Sleep(1);
		}
		Assert.True(done(), "the round did not end");
	}

	decimal Gold(GameServer.Character character)
	{
		lock (m_Server.World) return character.GoldCoin;
	}

	/// <summary>The symbols that the server dealt to the character's machine.</summary>
	List<int> Screen(GameServer.Character character)
	{
		lock (m_Server.World) return new List<int>(GameServer.Seats.SeatOf(character).Symbols);
	}

	/// <summary>A spin that the coins do not cover is refused with the deposit prompt, and nothing is taken.</summary>
	void SpinRefused(GameServer.Character character, decimal gold)
	{
		Until(() => TestScene.Message() == TestScene.Text(60200190));
		Click("Window_Custom_2btn/NoBtn");
		Assert.Equal(gold, Gold(character));
	}

	/// <summary>The server sets the character's gold coins and tells the client, whose lobby bar shows them.</summary>
	void SetGold(GameServer.Character character, decimal gold)
	{
		lock (m_Server.World)
		{
			character.GoldCoin = gold;
			GameServer.Accounts.TellAttributes(character, null, PlayerAttributeType.GOLD_COIN);
		}
		Until(() => Coins() == gold.ToString("#,0.##"));
	}

	static string Coins()
	{
		return TestScene.Text(UIManager.instance.GetUI<MainStageUI>(), "GameInfoUI/Money/txt");
	}

	[Fact]
	public void AZcjbSeatRefusesASpinTheCoinsDoNotCoverAndItsSpinsLandTheServersScreenAndPayTheWinTheyShow()
	{
		GameServer.Character amy = Account("amy01", "Amy", 50);
		EnterLobby("amy01");
		Sit("ZCJB");
		Until(() => UIManager.instance.IsUIExistAndActive<ZcjbUI>());
		Click("ButtonInstruction");
		Click("BtnRight");
		Assert.Equal("2/5", TestScene.Text(UIManager.instance.GetUI<ZcjbIntroduction>(), "PageNum"));
		Click("BtnExit");
		Click("ButtonBet");
		Click("ButtonSpin");
		SpinRefused(amy, 50);
		Leave(amy);

		SetGold(amy, 5000);
		Sit("ZCJB");
		Until(() => UIManager.instance.IsUIExistAndActive<ZcjbUI>());
		ZcjbScene scene = UIManager.instance.GetUI<ZcjbUI>().zcjbScene;
		Click("ButtonBet");
		// Spins of 100 until one wins; each lands the server's screen.
		decimal before = 0;
		for (int spin = 0; spin < 30 && scene.TextScore.text == "0"; spin++)
		{
			before = Gold(amy);
			Click("ButtonSpin");
			Play(() => scene.ButtonScore.interactable || !scene.spinFramework.isPlaying);
			List<int> screen = Screen(amy);
			for (int reel = 0; reel < 5; reel++)
				Assert.Equal(screen.GetRange(reel * 4, 4).ConvertAll(s => s - 1), Reels.Shown(scene.SlotMachine, reel));
		}
		decimal won = Gold(amy) - (before - 100);
		Assert.Equal(won.ToString(), scene.TextScore.text);
		Click("ButtonScore");
		Until(() => Coins() == Gold(amy).ToString("#,0.##"));
		Leave(amy);
	}
}
