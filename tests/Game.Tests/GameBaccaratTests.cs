using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameBaccaratTests
{
	// Card indexes of the table: 13 a suit, ace first.
	const int Ace = 0, Five = 4, Eight = 7, Nine = 8, Ten = 9, King = 12;

	static BacrMainConsole Table()
	{
		TestScene.Open();
		// The table as the seat opens it: BacrUI's object carries the console, its prefab the rest.
		BacrUI ui = UIManager.instance.GetUI<BacrUI>();
		ui.RegisterMessage();
		ui.ShowUI();
		PlayerLoop.Frame(0f);
		return ui.UIGameObject.GetComponent<BacrMainConsole>();
	}

	static void Close()
	{
		UIManager.instance.GetUI<BacrUI>().RemoveMessage();
		TestScene.Close();
	}

	/// <summary>A step notice of the table's server, as the transport hands it on.</summary>
	static void Notice(MessageTypeID id, object message)
	{
		GameEventManger.instance.dispatchEvent(new GameEventArgs((int)id, message));
		PlayerLoop.Frame(0f);
	}

	static List<BacrCard> Cards(params int[] indexes)
	{
		return new List<int>(indexes).ConvertAll(i => new BacrCard { index = i });
	}

	static decimal Bet(BacrMainConsole console, params (Bacr_Table.TableArea area, int value)[] bets)
	{
		List<BacrBetInfo> self = new List<BacrBetInfo>();
		foreach ((Bacr_Table.TableArea area, int value) in bets)
			self.Add(new BacrBetInfo { betType = (byte)area, betValue = value });
		Notice(MessageTypeID.S_BACR_INIT_DATA, new SBacrInitData { currentStep = (byte)Bacr_DataBase.GamblingStep.PLAYER_BET, roundNumber = "1", tableSetting = new BacrTableSettingInfo { coin1Value = 10 }, selfBetInfoList = self, gameRecordList = InstanceMaker<Bacr_DataBase>.Instance.BacrGameResult });
		return console.table.SelfBetTotal;
	}

	static SBacrCalculateScoreStart Result(byte winner, bool playerPair = false)
	{
		return new SBacrCalculateScoreStart { gameResult = new BacrGameResult { Winner = winner, PlayerPair = playerPair }, playerPayRate = "1", playerPairPayRate = "11", bankerPairPayRate = "11", bankerPayRate = "0.95", tiePayRate = "8" };
	}

	[Fact]
	public void EachSideSpeaksItsPointTheLastDigitOfItsCardValuesWithTensAndFacesCountingNothing()
	{
		BacrMainConsole console = Table();
		Notice(MessageTypeID.S_BACR_DEALT_START, new SBacrDealtStart { dealtCardList = Cards(Nine, King, 13 + Eight, 26 + Five) });
		Notice(MessageTypeID.S_BACR_OPEN_CARD_START, new SBacrOpenCardStart());
		TestScene.Run(30f, () => console.pointText_B.text != "");
		// Nine and eight: 17, point 7. King and five: point 5.
		Assert.Equal("7", console.pointText_P.text);
		Assert.Equal("5", console.pointText_B.text);

		// The player's third card, an ace of another suit: 18, point 8; a ten adds nothing.
		Notice(MessageTypeID.S_BACR_HITS_START, new SBacrHitsStart { playerCards = Cards(Nine, 13 + Eight, 39 + Ace), bankerCards = Cards(King, 26 + Five, 13 + Ten) });
		TestScene.Run(30f, () => console.pointText_P.text == "8" && console.pointText_B.text == "5");
		Assert.Equal("8", console.pointText_P.text);
		Assert.Equal("5", console.pointText_B.text);
		Close();
	}

	[Fact]
	public void AWinningAreaPaysItsBetTimesItsRateOnTopATieGivesPlayerAndBankerBetsBackAndTheRoadGrows()
	{
		BacrMainConsole console = Table();
		InstanceMaker<Bacr_DataBase>.Instance.BacrGameResult = new List<BacrGameResult>();
		Assert.Equal(160, Bet(console, (Bacr_Table.TableArea.P, 100), (Bacr_Table.TableArea.PP, 10), (Bacr_Table.TableArea.T, 50)));
		Assert.True(console.HasBetInRound());
		// Player wins with a pair: 100 + 100, 10 + 110; the tie bet is lost.
		Notice(MessageTypeID.S_BACR_CALCULATE_SCORE_START, Result(0, true));
		Assert.Equal("320", console.winText.text);
		Assert.False(console.HasBetInRound());

		Bet(console, (Bacr_Table.TableArea.P, 100), (Bacr_Table.TableArea.B, 200), (Bacr_Table.TableArea.T, 50));
		Notice(MessageTypeID.S_BACR_CALCULATE_SCORE_START, Result(3));
		Assert.Equal("390", console.winText.text);

		Bet(console, (Bacr_Table.TableArea.P, 100), (Bacr_Table.TableArea.B, 200), (Bacr_Table.TableArea.T, 50), (Bacr_Table.TableArea.BP, 20));
		Notice(MessageTypeID.S_BACR_CALCULATE_SCORE_START, Result(4));
		Assert.Equal("750", console.winText.text);

		// A round on the player's lost bets shows no win.
		Bet(console, (Bacr_Table.TableArea.B, 100));
		Notice(MessageTypeID.S_BACR_CALCULATE_SCORE_START, Result(0));
		Assert.Equal("", console.winText.text);
		Assert.Equal(new byte[] { 1, 2, 3, 1, 0, 0 }, console.board.data.Board_list);
		Close();
	}
}
