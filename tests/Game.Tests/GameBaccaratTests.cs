using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameBaccaratTests
{
	// Card indexes of the table: 13 a suit, ace first.
	const int Ace = 0, Five = 4, Eight = 7, Nine = 8, Ten = 9, King = 12;

	static BacrMainConsole Table()
	{
		TestScene.Open();
		// The card faces come from the game's bundle, loaded as the game's entry loads it.
		string bundle = Path.Combine(Application.persistentDataPath, "bacr.unity3d");
		File.WriteAllText(bundle, "UnityFS blank bundle");
		AssetBundleCreateRequest load = AssetBundle.LoadFromFileAsync(bundle);
		PlayerLoop.Frame(0f);
		ResourceCenter.assetBundleTable[AssetBundleSource.BACR] = load.assetBundle;

		// The table as the seat opens it: BacrUI's object carries the console, whose prefab fills the arrays.
		BacrUI ui = UIManager.instance.GetUI<BacrUI>();
		BacrMainConsole console = ui.UIGameObject.GetComponent<BacrMainConsole>();
		console.waitTexts = new[] { new GameObject("Waiting"), new GameObject("Shuffle") };
		Bacr_Table table = console.table;
		table.areaButtons = TestScene.Children<Button>(table.transform, 5, "Area");
		table.totalBetTexts = TestScene.Children<Text>(table.transform, 5, "Total");
		table.selfBetTexts = TestScene.Children<Text>(table.transform, 5, "Self");
		table.chipButtons = TestScene.Children<Button>(table.transform, 5, "Chip");
		table.chipTexts = TestScene.Children<Text>(table.transform, 5, "ChipText");
		Bacr_PokerShow show = console.pokerShow;
		show.sActionText = new Sprite[5];
		show.DealPoker = new Bacr_PokerShow.PokerObject[6];
		for (int i = 0; i < show.DealPoker.Length; i++)
			show.DealPoker[i] = Card(show, "Deal" + i);
		show.mVeiwCard = Card(show, "View");
		show.DisOnePoker = Card(show, "DisOne");
		ui.RegisterMessage();
		ui.ShowUI();
		PlayerLoop.Frame(0f);
		return console;
	}

	static Bacr_PokerShow.PokerObject Card(Bacr_PokerShow show, string name)
	{
		Transform card = show.transform.Find(name);
		SkinnedMeshRenderer mesh = card.Find("Mesh").GetComponent<SkinnedMeshRenderer>();
		// A card mesh has four materials, the face on the last.
		Material[] materials = new Material[4];
		for (int i = 0; i < materials.Length; i++)
			materials[i] = (Material)Placeholder.Asset(typeof(Material), name + i);
		mesh.materials = materials;
		Poker_AnimEvent anim = card.GetComponent<Poker_AnimEvent>();
		anim.Anim_Name = name;
		return new Bacr_PokerShow.PokerObject { texture = mesh, mAnim = anim };
	}

	static void Close()
	{
		UIManager.instance.GetUI<BacrUI>().RemoveMessage();
		ResourceCenter.assetBundleTable.Remove(AssetBundleSource.BACR);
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
