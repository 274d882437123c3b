using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameMagicTests
{
	static MAGICBingoLine Line(int id, int count, params int[] cells)
	{
		return new MAGICBingoLine { lineid = id, count = count, screenidx = new List<int>(cells) };
	}

	[Fact]
	public void AReplyLaysItsEighteenSymbolsOnTheGridAndKeepsEachLinesWinningCellsInLineOrder()
	{
		SMAGICSpinResponse spin = new SMAGICSpinResponse();
		spin.setErrorCode(1);
		// Rows 6, 5 and 4 on all five columns, row 3 on columns 0, 2 and 4; symbols count from 1.
		spin.setScreensymbol(new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 13, 12, 11, 1, 2, 11, 11, 5 });
		spin.setLine(new MAGICLineResult { lines = new List<MAGICBingoLine> { Line(3, 2, 1, 2, 3, 4), Line(1, 3, 5, 6, 7) } });
		// Bonus A plays a screen of its own with its own lines.
		MAGICBonusAData bonusA = new MAGICBonusAData();
		bonusA.setScreen(new List<int> { 13, 2, 3, 4, 5, 6, 7, 8, 9, 10, 1, 2, 3, 4, 5, 6, 7, 8 });
		bonusA.setLineResult(new MAGICLineResult { lines = new List<MAGICBingoLine> { Line(2, 1, 4, 9) } });
		spin.setBouns(new MAGICBounsResult { bonusA = bonusA });
		Response response = new Response(spin);

		Assert.False(response.isError);
		Assert.Equal(0, response.screen[0][6]);
		Assert.Equal(9, response.screen[4][5]);
		// Symbol 13 shows as 11, the others one down.
		Assert.Equal(11, response.screen[0][4]);
		Assert.Equal(10, response.screen[2][4]);
		Assert.Equal(4, response.screen[4][3]);
		// A tall symbol that ends on the lowest row reaches one row further down.
		Assert.Equal(10, response.screen[0][2]);
		Assert.Equal(11, response.screen[1][2]);
		Assert.Equal(response.screen[3], response.screenResult[3].ToArray());

		Assert.Equal(new[] { 1, 3 }, response.lineResult.lines.ConvertAll(l => l.lineid).ToArray());
		Assert.Equal(new List<int> { 1, 2 }, response.lineResult.lines[1].screenidx);
		Assert.Equal(11, response.screenBonusA[0][6]);
		Assert.Equal(new List<int> { 4 }, response.bonusAlineResult.lines[0].screenidx);
	}

	[Fact]
	public void ABonusTotalShowsOnlyItsOwnFiguresAfterAnEarlierTotalOfAnotherLayout()
	{
		MagicBonusTotalScore total = new GameObject("bonusTotal").AddComponent<MagicBonusTotalScore>();
		total.text = new GameObject("text").AddComponent<Text>();
		total.textScore = new GameObject("textScore").AddComponent<Text>();
		total.textScoreOnly = new GameObject("textScoreOnly").AddComponent<Text>();
		total.Start(100, 3, 300).MoveNext();
		Assert.Equal("100X3", total.text.text);
		total.Start(1500).MoveNext();
		Assert.Equal(new[] { "", "", "1,500" }, new[] { total.text.text, total.textScore.text, total.textScoreOnly.text });
	}

	[Fact]
	public void AFailedReplyIsAnErrorAndLaysNothingOut()
	{
		TestScene.Open();
		SMAGICSpinResponse spin = new SMAGICSpinResponse();
		spin.setErrorCode((int)MessageErrorCode.SUCCESS + 1);
		spin.setScreensymbol(new List<int>(new int[18]));
		Response response = new Response(spin);
		Assert.True(response.isError);
		Assert.Null(response.screen);
		Assert.True(new Response(null).isError);
		TestScene.Close();
	}
}

public partial class StartTests
{
	/// <summary>
	/// Plays a Magic round on from its spin as the player: a crystal or a box when the bonus game
	/// offers them, and next on its total (or, without next, until the total waits for it).
	/// </summary>
	int Bonuses(GameServer.Character character)
	{
		lock (m_Server.World) return GameServer.Seats.SeatOf(character).Days.Sum(day => day.Bonus);
	}

	static void MagicRound(MagicUI ui, bool next)
	{
		MagicGameMain game = ui.UIGameObject.GetComponent<MagicGameMain>();
		Play(() =>
		{
			if (game.crystal.gameObject.activeSelf)
				game.crystals[2].onClick.Invoke();
			foreach (MagicBonusD boxes in ui.UIGameObject.GetComponentsInChildren<MagicBonusD>())
				if (boxes.items[0].interactable)
					boxes.items[0].onClick.Invoke();
			bool total = game.bonusTotal.gameObject.activeSelf && !game.crystal.gameObject.activeSelf && ui.UIGameObject.GetComponentsInChildren<MagicBonusD>().Length == 0;
			if (total && next)
				game.Next();
			return total && !next || ui.mMagicGameManager.scoreButton.gameObject.activeSelf || ui.GetUIComponent<Button>("spin").interactable;
		});
	}

	[Fact]
	public void AMagicSeatRefusesASpinThatTheCoinsDoNotCoverLandsTheServersScreenAndPaysTheWinItShows()
	{
		GameServer.Character amy = Account("amy01", "Amy", 50);
		EnterLobby("amy01");
		Sit("MAGIC");
		Until(() => UIManager.instance.IsUIExistAndActive<MagicUI>());
		Click("MagicUI/bet");
		Click("MagicUI/spin");
		SpinRefused(amy, 50);
		Leave(amy);

		SetGold(amy, 5000);
		Sit("MAGIC");
		Until(() => UIManager.instance.IsUIExistAndActive<MagicUI>());
		MagicUI ui = UIManager.instance.GetUI<MagicUI>();
		SlotMenu menu = ui.mMagicGameManager;
		SlotMachine machine = ui.UIGameObject.GetComponent<MagicGameMain>().spinAnimator.SlotMachine;
		Button spinButton = ui.GetUIComponent<Button>("spin");
		// The reels show the machine's screen: its rows from the top, the last one on the even
		// reels only, a symbol one down on the reels.
		System.Action landed = () =>
		{
			List<int> screen = Screen(amy);
			for (int reel = 0; reel < 5; reel++)
			{
				// The bonus symbol (13) shows as 11.
				List<int> shown = new List<int> { screen[reel], screen[5 + reel], screen[10 + reel] };
				if (reel % 2 == 0)
					shown.Add(screen[15 + reel / 2]);
				shown = shown.ConvertAll(s => s == 13 ? 11 : s - 1);
				Assert.Equal(shown.ToArray(), Reels.Shown(machine, reel)[0..shown.Count]);
			}
		};
		landed();
		Click("MagicUI/bet");
		// Spins of 100 until one wins a line; each lands the server's screen.
		decimal before = 0;
		for (int spin = 0; spin < 40 && ui.GetUIComponent<Transform>("lines").childCount == 0; spin++)
		{
			if (menu.scoreButton.gameObject.activeSelf)
				Click("MagicUI/score");
			Play(() => spinButton.interactable && !menu.scoreButton.gameObject.activeSelf);
			before = Gold(amy);
			int bonuses = Bonuses(amy);
			Click("MagicUI/spin");
			MagicRound(ui, true);
			if (Bonuses(amy) == bonuses)   // bonus game A leaves a screen of its own
				landed();
		}
		Assert.Equal(Gold(amy) - (before - 100), menu.Score);
		Assert.Equal(menu.Score.ToString(), TestScene.Text(ui, "scoreMoney"));
		Assert.NotEqual(0, ui.GetUIComponent<Transform>("lines").childCount);   // the lines won
		// The win goes into the coins as it is collected.
		Assert.Equal((before - 100).ToString("#,0.##"), Coins());
		Click("MagicUI/score");
		Until(() => Coins() == Gold(amy).ToString("#,0.##") && spinButton.interactable);
		Assert.Equal("0", TestScene.Text(ui, "scoreMoney"));
		Leave(amy);
	}

	[Fact]
	public void AMagicBonusGameThatTheServerDrawsIsPickedByThePlayerShowsItsTotalUntilNextIsPaidAndRecorded()
	{
		GameServer.Character amy = Account("amy01", "Amy", 100000);
		EnterLobby("amy01");
		Sit("MAGIC");
		Until(() => UIManager.instance.IsUIExistAndActive<MagicUI>());
		MagicUI ui = UIManager.instance.GetUI<MagicUI>();
		SlotMenu menu = ui.mMagicGameManager;
		MagicGameMain game = ui.UIGameObject.GetComponent<MagicGameMain>();
		GameServer.Machine seat;
		lock (m_Server.World) seat = GameServer.Seats.SeatOf(amy);
		Click("MagicUI/bet");
		// Spins of 100 until the server draws a bonus game (a bonus symbol on reels 1 and 3).
		decimal before = 0;
		Func<bool> bonus = () => { lock (m_Server.World) return seat.Unfull.Count > 1; };
		for (int spins = 0; !bonus() && spins < 100; spins++)
		{
			if (menu.scoreButton.gameObject.activeSelf)
				Click("MagicUI/score");
			Play(() => ui.GetUIComponent<Button>("spin").interactable);
			before = Gold(amy);
			Click("MagicUI/spin");
			Play(() => bonus() || menu.scoreButton.gameObject.activeSelf || ui.GetUIComponent<Button>("spin").interactable);
		}
		MagicRound(ui, false);
		UnityEngine.PlayerLoop.Frame(5f);
		Assert.True(game.bonusTotal.gameObject.activeSelf);
		string total = !string.IsNullOrEmpty(game.bonusTotal.textScore.text) ? game.bonusTotal.textScore.text.Substring(1) : game.bonusTotal.textScoreOnly.text;
		Click("bonusTotal/next");
		Play(() => menu.scoreButton.gameObject.activeSelf || ui.GetUIComponent<Button>("spin").interactable);
		Assert.Equal(Gold(amy) - (before - 100), menu.Score);
		Assert.InRange(int.Parse(total, System.Globalization.NumberStyles.AllowThousands), 0, menu.Score);
		if (menu.Score > 0)
			Click("MagicUI/score");
		Until(() => Coins() == Gold(amy).ToString("#,0.##"));
		Click("MagicUI/history");
		Until(() => UIManager.instance.IsUIExistAndActive<MagicRecord>());
		lock (m_Server.World) Assert.Equal(seat.Days[0].Spins.ToString(), TestScene.Text(UIManager.instance.GetUI<MagicRecord>(), "BackGround/Tables/Table (1)/Item (0)/TotalRotation"));
		Click("MagicRecord/CloseBtn");
		Leave(amy);
	}
}
