/*
 * Tests the generic slot spin flow and the slot menu around it. Framework wires a
 * SlotGameSpinFramework whose Send answers at once with pay(), and whose show steps log to steps
 * and call their end callback right away, so a whole round runs inside the start call. The menu
 * tests drive the Warship screen's SlotMenu for the bet, auto play limits and big win tiers. A
 * ScoreMachine test checks the coin count-up, and a SpinAnimator test checks how queued results
 * land top first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameSlotFrameworkTests
{
	/// <summary>
	/// steps records each show step in order, and pay supplies each round's win.
	/// </summary>
	static SlotGameSpinFramework<int> Framework(List<string> steps, Func<int> pay)
	{
		SlotGameSpinFramework<int> spin = new SlotGameSpinFramework<int>();
		// The reply comes back synchronously with pay() as the won amount.
		spin.Send = onPaid => onPaid(pay());
		foreach (SlotGameSpinFramework<int>.ShowData show in new[] { spin.Manual, spin.Auto })
		{
			// The prefix tells which of the two ShowData ran the start.
			string mode = show == spin.Manual ? "manual " : "auto ";
			show.StartCheck = () => true;
			show.StartShow = () => steps.Add(mode + "start");
			// Each step ends at once, so the round moves straight to the next step.
			show.StopShow = (won, end) => { steps.Add("stop"); end(); };
			show.WinShow = (won, end) => { steps.Add("win " + won); end(); };
			// The end step logs nothing, which is why it is missing from the expected lists.
			show.EndShow = (won, end) => end();
			show.ScoreShow = (won, end) => { steps.Add("score"); end(); };
			show.Clear = () => steps.Add("clear");
		}
		return spin;
	}

	[Fact]
	public void AManualRoundShowsItsStepsInTurnAndTakesNoSecondStartUntilItsScoreIsTaken()
	{
		List<string> steps = new List<string>();
		SlotGameSpinFramework<int> spin = Framework(steps, () => 40);
		// The score step keeps its end callback instead of calling it, which holds the round open
		// at the score.
		Action takeScore = null;
		spin.Manual.ScoreShow = (won, end) => { steps.Add("score"); takeScore = end; };

		Assert.True(spin.TryManualStart());
		Assert.True(spin.isPlaying);
		// A second start while the round is still playing is refused.
		Assert.False(spin.TryManualStart());
		takeScore();

		Assert.False(spin.isPlaying);
		// After the score is taken, clear runs and the framework takes a new start.
		Assert.Equal(new[] { "manual start", "stop", "win 40", "score", "clear" }, steps);
		Assert.True(spin.TryManualStart());
	}

	[Fact]
	public void AutoPlayStartsRoundsUntilTheRoundsCheckSaysStopAndAFailedStartCheckEndsIt()
	{
		TestScene.Open();
		List<string> steps = new List<string>();
		int round = 0;
		// Each round pays 10 more: the rounds pay 10, 20 and 30.
		SlotGameSpinFramework<int> spin = Framework(steps, () => ++round * 10);
		// Auto play goes on while the last win is below 30. The rounds pay 10 (go on), 20 (go on)
		// and 30 (stop), so exactly three rounds run.
		spin.CheckAutoPlay = won => won < 30;

		spin.AutoStart();
		Assert.Equal(3, round);
		Assert.False(spin.isAutoPlay);
		Assert.False(spin.isPlaying);
		// The first auto round logs the same steps as a manual one, with the auto prefix.
		Assert.Equal(new[] { "auto start", "stop", "win 10", "score", "clear" }, steps.GetRange(0, 5));

		// No money for the bet: the start check fails, nothing is sent, auto play stays off.
		spin.Auto.StartCheck = () => false;
		// A failing start check means Send is never called, so round stays at 3.
		spin.AutoStart();
		Assert.Equal(3, round);
		Assert.False(spin.isAutoPlay);
		TestScene.Close();
	}
}

public class GameSlotMenuTests
{
	/// <summary>The slot menu of the Warship screen, as a seat opens it.</summary>
	static SlotMenu Menu()
	{
		// The menu of the Warship screen as opened by GameWarshipTests.Open.
		return GameWarshipTests.Open().slotMenu;
	}

	static Button Button(SlotMenu menu, string name)
	{
		return menu.transform.Find(name).GetComponent<Button>();
	}

	[Fact]
	public void TheBetButtonStepsTheBetUpToItsMaximumThenBackToOneAndABetOpensTheSpin()
	{
		SlotMenu menu = Menu();
		// The bet text is Bet * 100: one click gives Bet 1, shown as 100. A nonzero bet enables
		// spin.
		Button(menu, "bet").onClick.Invoke();
		Assert.Equal("100", menu.getBetMoneyText.text);
		Assert.True(Button(menu, "spin").interactable);

		// betMax jumps to the top bet of 20, shown as 2000; one more bet click wraps back to 1.
		Button(menu, "betMax").onClick.Invoke();
		Assert.Equal(20, menu.SlotBet.Bet);
		Assert.Equal("2000", menu.getBetMoneyText.text);
		Button(menu, "bet").onClick.Invoke();
		Assert.Equal(1, menu.SlotBet.Bet);

		// Leaving the table clears the bet, which locks the spin again.
		menu.gameObject.SetActive(false);
		// Deactivating the menu zeroes the bet and disables the spin button.
		Assert.Equal(0, menu.SlotBet.Bet);
		Assert.False(Button(menu, "spin").interactable);
		TestScene.Close(menu);
	}

	[Fact]
	public void AutoPlayStartsWithTheChosenRoundsAndStopsOnTheLastRoundOrAPassedWinOrCoinLimit()
	{
		SlotMenu menu = Menu();
		// Money and trial coins are both set, so the limits below are computed from 100000
		// whichever of the two is read.
		User.instance.userData.Money = User.instance.userData.TrialCoin = 100000;
		int spins = 0;
		// Counts the spins that the menu fires.
		menu.onSpin.AddListener(m => spins++);
		Button(menu, "bet").onClick.Invoke();
		Button(menu, "autoplaySet").onClick.Invoke();

		AutoPlayUI ui = UIManager.instance.GetUI<AutoPlayUI>();
		ui.SetAutoRound("3");
		// The big-score limit is typed with a thousands separator, "2,000", and read as 2000.
		ui.GetUIComponent<InputField>("Options/Option3/Input").onEndEdit.Invoke("2,000");
		ui.GetUIComponent<Button>("StartBtn").onClick.Invoke();

		// Starting auto play fires its first spin at once, and the count holds the chosen three
		// rounds.
		Assert.Equal(1, spins);
		Assert.True(menu.isAutoPlay);
		Assert.Equal(3, menu.AutoCount);
		// The bet of 100 sets the untouched limits: coins 200 bets up or down.
		Assert.Equal(120000, menu.autoPlayData.valueCoinOver);
		// Untouched coin limits are 200 bets either side: 100000 ± 200 × 100 gives 120000 above
		// and 80000 below.
		Assert.Equal(80000, menu.autoPlayData.valueCoinLess);
		Assert.True(menu.autoPlayData.isScoreover);
		// The big-score stop is on with the typed 2000.
		Assert.Equal(2000, menu.GetAutoPlayData<SlotOptionBase>().getBigScoreMoney());

		// A score equal to the limit goes on; 2001 passes it, so auto play stops and its option
		// data is dropped.
		menu.Score = 2000;
		Assert.True(menu.CheckAutoPlay());
		menu.Score = 2001;
		Assert.False(menu.CheckAutoPlay());
		Assert.False(menu.isAutoPlay);
		Assert.Null(menu.GetAutoPlayData<SlotOptionBase>());

		// A typed floor for the coins: a round that leaves them below it stops auto play.
		Button(menu, "autoplaySet").onClick.Invoke();
		// A coin floor of 95,000: at 94999 coins the next check stops auto play.
		ui.GetUIComponent<InputField>("Options/Option2/Input").onEndEdit.Invoke("95,000");
		ui.GetUIComponent<Button>("StartBtn").onClick.Invoke();
		menu.Score = 0;
		Assert.True(menu.CheckAutoPlay());
		User.instance.userData.Money = User.instance.userData.TrialCoin = 94999;
		Assert.False(menu.CheckAutoPlay());

		// The count is of the rounds left after the one played: auto play ends when it is 0.
		User.instance.userData.Money = User.instance.userData.TrialCoin = 100000;
		Button(menu, "autoplaySet").onClick.Invoke();
		ui.GetUIComponent<Button>("StartBtn").onClick.Invoke();
		// AutoCount is the rounds left after the one just played: 1 goes on and 0 stops.
		menu.AutoCount = 1;
		Assert.True(menu.CheckAutoPlay());
		menu.AutoCount = 0;
		Assert.False(menu.CheckAutoPlay());
		TestScene.Close(menu);
	}

	[Fact]
	public void ABigWinShowsTheTierThatTheScoreReachesInBetsAndNoneBelowFiftyBets()
	{
		TestScene.Open();
		SlotMenu menu = TestScene.Make<SlotMenu>();
		// Four placeholder title sprites, one per tier, so the chosen tier shows as the sheet's
		// index.
		BigWinAnim anim = TestScene.Make<BigWinAnim>();
		SpriteSheetOld title = anim.transform.Find("title").GetComponent<SpriteSheetOld>();
		for (int i = 0; i < 4; i++)
			title.State.List.Add((Sprite)Placeholder.Asset(typeof(Sprite), "tier" + i));
		menu.bigWinAnimation = anim;
		Text score = anim.transform.Find("scoreText").GetComponent<Text>();

		// The tier follows the score in bets of 100. 5000 is 50 bets, the Big floor; 7999 is still
		// Big; 8000 (80 bets) is Super; 12000 (120 bets) is Wowwsc; and 15000 (150 bets) is Wow.
		foreach ((int won, WinType tier) in new[] { (5000, WinType.Big), (7999, WinType.Big), (8000, WinType.Super), (12000, WinType.Wowwsc), (15000, WinType.Wow) })
		{
			menu.Score = won;
			TestScene.Play(menu, menu.BigWin(100));
			// The title's sprite index equals the tier's enum value.
			Assert.Equal((int)tier, title.State.Index);
			Assert.Equal(won.ToString(), score.text);
		}
		// 4999 is under 50 bets, so no animation plays and the text keeps the last win, 15000.
		menu.Score = 4999;
		TestScene.Play(menu, menu.BigWin(100));
		Assert.Equal("15000", score.text);
		TestScene.Close(menu, anim);
	}

	[Fact]
	public void TheScoreMachineCountsItsNumberToTheCoinAndThenCallsBack()
	{
		ScoreMachine machine = TestScene.Make<ScoreMachine>();
		machine.text.text = "0";
		bool done = false;
		// A linear count from 0 to 1000 over one second, calling back at the end.
		machine.JumpCoinTo(1000, 1f, DG.Tweening.Ease.Linear, () => done = true);
		TestScene.Run(0.5f);
		int halfway = int.Parse(machine.text.text);
		// Half a second into a linear count lands near 500; the range allows for frame steps.
		Assert.InRange(halfway, 400, 600);
		// Waits for the callback; the text must then show the exact target.
		TestScene.Run(1f, () => done);
		Assert.True(done);
		Assert.Equal("1000", machine.text.text);
		Object.DestroyImmediate(machine.gameObject);
	}
}

static class Reels
{
	/// <summary>The symbol of each cell of a reel, top first.</summary>
	public static int[] Shown(SlotMachine machine, int reel)
	{
		// Reads inactive cells too, so the count is the reel's full set of cells.
		return Array.ConvertAll(machine.Slots[reel].GetComponentsInChildren<GearsSprite>(true), c => c.index);
	}
}

public class GameSpinAnimatorTests : SceneTests
{
	[Fact]
	public void TheStopSpinTakesOverAfterItsDelayTurnsAndLaysEachReelsQueuedResultOutTopFirst()
	{
		TestScene.EnterLobby();
		SlotGameDoSeatVerifyResponse seat = new SlotGameDoSeatVerifyResponse();
		// Twenty zero symbols fill the five reels of four cells each.
		seat.setSymbol(new List<int>(new int[20]));
		// ZCJB's reels as its prefab lays them out: spin 0 loops, spin 1 stops reel r after r turns, in four turns.
		SlotMachine machine = UIManager.instance.ShowUI<ZcjbUI>(seat).zcjbScene.SlotMachine;
		SpinAnimator animator = machine.GetComponent<SpinAnimator>();
		List<int> stopped = new List<int>();
		for (int r = 0; r < 5; r++)
		{
			int reel = r;
			// r is copied to reel so each listener records its own reel index.
			animator.array[1].TurnGroupsEvent[r].OnEnd.AddListener(() => stopped.Add(reel));
		}
		int ends = 0;
		animator.OnEnd.AddListener(() => ends++);

		// Spin 0 loops without end, so one second passes with no OnEnd.
		animator.index = 0;
		TestScene.Run(1f);
		Assert.Equal(0, ends);
		// Queued bottom first, as a game queues a screen.
		animator.result = new Queue<int>[5];
		// Each reel's queue is r+3, r+2, r+1, r, bottom first; the stop lays it out top first as r
		// to r+3.
		for (int r = 0; r < 5; r++)
			animator.result[r] = new Queue<int>(new[] { r + 3, r + 2, r + 1, r });
		// Switching to spin 1 stops reel r after r turns, so the reels end in order 0 to 4.
		animator.index = 1;
		TestScene.Run(5f, () => ends > 0);

		// Each reel's stop event fired once, in reel order, followed by a single animator end.
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, stopped);
		Assert.Equal(1, ends);
		// Reel 0 shows 0 to 3 from the top, and reel 4 shows 4 to 7.
		Assert.Equal(new[] { 0, 1, 2, 3 }, Reels.Shown(machine, 0));
		Assert.Equal(new[] { 4, 5, 6, 7 }, Reels.Shown(machine, 4));
	}
}
