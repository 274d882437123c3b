/*
 * Tests the fruit machine's record keeping and a full session against the test game server.
 * GameFruitTests builds server replies as AMFObject members converted to the reply types, then
 * checks how MagicRecord merges one spin's day into the machine's history. A day already in the
 * record is replaced, a new day goes first, and the spin's unopened count replaces the record's
 * leading one. StartTests plays a seat through winning spins, auto play and a spin refused for
 * lack of coins, and checks every landed tray against the server's.
 */
using System.Collections;
using System.Collections.Generic;
using AMF;
using Xunit;

public class GameFruitTests
{
	/// <summary>
	/// Times here are in seconds and Day is the number of seconds in a day, so May1 + Day is the
	/// day after May1.
	/// </summary>
	const long May1 = 1714521600, Day = 86400;

	/// <summary>A server reply as the transport's reader hands it over: members by name.</summary>
	static T Reply<T>(AMFObject members)
	{
		return (T)AMFConvert.ChangeType(members, typeof(T));
	}

	static AMFObject History(long time, int spins, long payout)
	{
		// totalbet is the spin count times 100, that is, a bet of 100 on each spin.
		return new AMFObject { ["time"] = time, ["totalSpin"] = spins, ["payout"] = payout, ["totalbet"] = spins * 100L };
	}

	static SFruitSpinResponse Spin(long time, int spins, int unopened)
	{
		// The score is the string "120" while the line's socre is a number. The test reads the
		// string back through getResult().getScore().
		AMFObject score = new AMFObject { ["score"] = "120", ["line"] = new ArrayList { new AMFObject { ["symbol"] = 3, ["line"] = 2, ["socre"] = 120 } } };
		return Reply<SFruitSpinResponse>(new AMFObject { ["errorCode"] = 1, ["result"] = score, ["history"] = History(time, spins, 120), ["unOpenAllSymbollist"] = unopened });
	}

	static int[] Spins(IHistoryDataResponse record)
	{
		List<int> spins = new List<int>();
		foreach (ISlotHistory day in record.getHistory())
			spins.Add(day.getSpin());
		return spins.ToArray();
	}

	[Fact]
	public void ASpinsDayReplacesThatDayOfTheMachinesRecordANewDayGoesFirstAndItsUnopenedCountLeads()
	{
		// The machine's record as the history request gave it, newest day first.
		IHistoryDataResponse all = Reply<SFruitHistoryDataResponse>(new AMFObject
		{
			["errorCode"] = 1,
			["data"] = new AMFObject { ["historylist"] = new ArrayList { History(May1 + Day, 4, 0), History(May1, 10, 300) }, ["unOpenAllSymbollist"] = new ArrayList { 4, 9, 2 } },
		});
		IHistoryDataResponse one = null;
		SFruitSpinResponse spin = Spin(May1 + Day, 5, 0);
		Assert.Equal("120", spin.getResult().getScore());

		// SetOneData puts the spin's day into one. Record_OneDataUpdate then merges one into all
		// and clears one, as the Null check shows.
		MagicRecord.SetOneData(spin, ref one);
		MagicRecord.Record_OneDataUpdate(ref one, ref all);
		Assert.Null(one);
		// The record was 4 spins on May1 + Day and 10 on May1. The spin's day, May1 + Day with 5
		// spins, replaces the 4 to give 5, 10. Its unopened count of 0 replaces the leading 4 of
		// 4, 9, 2.
		Assert.Equal(new[] { 5, 10 }, Spins(all));
		Assert.Equal(new List<int> { 0, 9, 2 }, all.getUnopen());

		MagicRecord.SetOneData(Spin(May1 + 2 * Day, 1, 1), ref one);
		MagicRecord.Record_OneDataUpdate(ref one, ref all);
		// May1 + 2 Days is not yet in the record, so its single spin goes first. Its unopened
		// count of 1 replaces the leading 0.
		Assert.Equal(new[] { 1, 5, 10 }, Spins(all));
		Assert.Equal(new List<int> { 1, 9, 2 }, all.getUnopen());

		// Before the record has come, the spin's day is the record.
		IHistoryDataResponse none = null;
		MagicRecord.SetOneData(Spin(May1, 7, 3), ref one);
		MagicRecord.Record_OneDataUpdate(ref one, ref none);
		// Because none was null, the merge makes a record that holds only the spin's day, with 7
		// spins.
		Assert.Equal(new[] { 7 }, Spins(none));
	}
}

public partial class StartTests
{
	[Fact]
	public void AFruitSeatIsCheckedWithItsOwnReplyItsSpinsLandTheServersTrayAndPayTheirWinAutoPlayPlaysItsRoundsAndTooFewCoinsAreRefused()
	{
		// amy is a character on the test server who starts with 10000 gold.
		GameServer.Character amy = Account("amy01", "Amy", 10000);
		EnterLobby("amy01");
		Sit("FRUIT");
		Until(() => UIManager.instance.IsUIExistAndActive<FruitTrayUI>());
		FruitTrayUI ui = UIManager.instance.GetUI<FruitTrayUI>();
		SlotMenu menu = ui.slotMenu;
		// The seat data kept on User must be the fruit machine's own verify reply type.
		Assert.IsType<SFruitDoSeatVerifyResponse>(User.instance.seatData.CurrentSeatData);
		// Each cell shows the sprite of its symbol on the machine's tray.
		System.Action landed = () =>
		{
			List<int> tray = Screen(amy);
			for (int cell = 0; cell < FruitTrayUI.CELLS; cell++)
			{
				GearsSprite gears = ui.GetUIComponent<GearsSprite>("Tray/Cell" + cell);
				// array holds the symbol sprites in order, so symbol s on the server's tray must
				// show array[s - 1]. For example, symbol 3 shows array[2].
				Assert.Same(gears.array[tray[cell] - 1], gears.image.sprite);
			}
		};
		landed();
		Click("slotMenu/bet");
		// Spins of 100 until one wins; each lands the server's tray.
		decimal before = 0;
		// Spins at most 60 times until the menu shows a win. before keeps the gold from just
		// before the last spin.
		for (int spin = 0; spin < 60 && menu.Score == 0; spin++)
		{
			before = Gold(amy);
			Click("slotMenu/spin");
			Play(() => !ui.isPlaying || menu.scoreButton.gameObject.activeSelf);
			landed();
		}
		// The win is the gold gained over the last spin plus its bet of 100. For example, with
		// 5000 before and 5100 after, Score is 5100 - 4900 = 200.
		Assert.Equal(Gold(amy) - (before - 100), menu.Score);
		Assert.Equal(menu.Score.ToString(), FruitController.Instance.SpinResult.getResult().getScore());
		Click("slotMenu/score");
		// Pressing score collects the win. The coins text must then match the server's gold
		// formatted as #,0.## (10,120 for 10120), and play must have ended.
		Until(() => Coins() == Gold(amy).ToString("#,0.##") && !ui.isPlaying);

		// Two rounds of auto play: two more spins on the server.
		int spins;
		// Reads the spin count of the seat's first day while holding the server world's lock.
		lock (m_Server.World) spins = GameServer.Seats.SeatOf(amy).Days[0].Spins;
		Click("slotMenu/autoplaySet");
		UIManager.instance.GetUI<AutoPlayUI>().SetAutoRound("2");
		Click("AutoPlayUI/StartBtn");
		// Waits until auto play has stopped and either play has ended or a win is waiting on its
		// score button, which the next lines press.
		Play(() => !menu.isAutoPlay && (!ui.isPlaying || menu.scoreButton.gameObject.activeSelf));
		if (ui.isPlaying)
			Click("slotMenu/score");
		Play(() => !ui.isPlaying);
		Assert.Equal(2, FruitController.Instance.AutoPlayData.playcount);
		// The two auto rounds must add exactly two spins to the server's first day.
		lock (m_Server.World) Assert.Equal(spins + 2, GameServer.Seats.SeatOf(amy).Days[0].Spins);

		// With 50 gold, which is below the bet of 100, the test expects the spin to be refused and
		// the gold to stay at 50.
		SetGold(amy, 50);
		Click("slotMenu/spin");
		SpinRefused(amy, 50);
		Leave(amy);
	}
}
