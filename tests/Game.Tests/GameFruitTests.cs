using System.Collections;
using System.Collections.Generic;
using AMF;
using Xunit;

public class GameFruitTests
{
	const long May1 = 1714521600, Day = 86400;

	/// <summary>A server reply as the transport's reader hands it over: members by name.</summary>
	static T Reply<T>(AMFObject members)
	{
		return (T)AMFConvert.ChangeType(members, typeof(T));
	}

	static AMFObject History(long time, int spins, long payout)
	{
		return new AMFObject { ["time"] = time, ["totalSpin"] = spins, ["payout"] = payout, ["totalbet"] = spins * 100L };
	}

	static SFruitSpinResponse Spin(long time, int spins, int unopened)
	{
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

		MagicRecord.SetOneData(spin, ref one);
		MagicRecord.Record_OneDataUpdate(ref one, ref all);
		Assert.Null(one);
		Assert.Equal(new[] { 5, 10 }, Spins(all));
		Assert.Equal(new List<int> { 0, 9, 2 }, all.getUnopen());

		MagicRecord.SetOneData(Spin(May1 + 2 * Day, 1, 1), ref one);
		MagicRecord.Record_OneDataUpdate(ref one, ref all);
		Assert.Equal(new[] { 1, 5, 10 }, Spins(all));
		Assert.Equal(new List<int> { 1, 9, 2 }, all.getUnopen());

		// Before the record has come, the spin's day is the record.
		IHistoryDataResponse none = null;
		MagicRecord.SetOneData(Spin(May1, 7, 3), ref one);
		MagicRecord.Record_OneDataUpdate(ref one, ref none);
		Assert.Equal(new[] { 7 }, Spins(none));
	}
}
