using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameZcjbTests
{
	/// <summary>
	/// The game as the seat opens it: ZcjbUI on its prefab, whose ZcjbScene has the arrays that the
	/// prefab fills (five reels of four, the spins, the 20 symbol cells with their sheets).
	/// </summary>
	static ZcjbScene Open()
	{
		TestScene.Open();
		TestScene.EnterLobby();
		User.instance.userData.Money = User.instance.userData.TrialCoin = 100000;
		ZcjbUI ui = UIManager.instance.GetUI<ZcjbUI>();
		ZcjbScene scene = ui.UIGameObject.AddComponent<ZcjbScene>();
		scene.SlotMachine = Reels.Machine(scene.transform, 5, 4, 13);
		TurnGroup[] groups = { Reels.Group(-0.05f), Reels.Group(0.05f, 0.05f, 0.05f, 0.05f) };
		scene.SpinAnimator = Reels.Animator(scene.SlotMachine, groups, Reels.Spin(0, 1, 0, 0, 0, 0, 0),
			Reels.Spin(1, 4, 0, 1, 2, 3, 4), Reels.Spin(1, 4, 0, 0, 0, 0, 0), Reels.Spin(0, 1, 0, 0, 0, 0, 0), Reels.Spin(1, 4, 0, 0, 0, 0, 0));
		Sprite[] sheet = { (Sprite)Placeholder.Asset(typeof(Sprite), "a"), (Sprite)Placeholder.Asset(typeof(Sprite), "b") };
		foreach (GearsSprite cell in TestScene.Children<GearsSprite>(scene.Symbols, 20))
		{
			cell.array = scene.SlotMachine.GetComponentInChildren<GearsSprite>(true).array;
			cell.gameObject.AddComponent<Image>();
			for (int i = 0; i < 3; i++)
				cell.gameObject.AddComponent<SpritSheet>().array = sheet;
			cell.gameObject.AddComponent<Flash>();
		}
		TestScene.Children<Text>(scene.SymbolsScore, 20);
		foreach (RectTransform bless in TestScene.Children<RectTransform>(scene.Bless, 20))
			for (int i = 0; i < 3; i++)
				bless.gameObject.AddComponent<SpritSheet>().array = sheet;
		foreach (Gears<GameObject> gears in new[] { scene.GearsGameObjectStart, scene.GearsGameObjectAutoPlay })
			gears.array = new[] { new GameObject("Spin"), new GameObject("Stop"), new GameObject("Score") };
		scene.GearsGameObjectStart.index = 0;
		foreach (Transform hidden in new[] { scene.WaitPlayer, scene.FreeGame, scene.FreeGameEnd })
			hidden.gameObject.SetActive(false);
		foreach (GearsSprite gears in new[] { scene.Background, scene.GearsSpriteSlotMachineTitle })
			gears.array = sheet;
		scene.TextScore.text = "0";
		scene.FlashScore.GapList = new float[] { 0, 1e9f };
		scene.FlashScore.EveryUpdateCoin = new float[] { 10 };
		scene.FlashScore.NeedMiliSecond = new float[] { 10 };

		SlotGameDoSeatVerifyResponse seat = new SlotGameDoSeatVerifyResponse();
		seat.setUnfull(7);
		seat.setSymbol(new List<int>(new int[20]));
		UIManager.instance.ShowUI<ZcjbUI>(seat);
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
		if (wilds.Length > 0)
			game.wildmul = new List<ZCJBBounsWildMulData>(wilds);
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
		// Two free games and one more from a retrigger; a free game may come with ways and no wilds.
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
