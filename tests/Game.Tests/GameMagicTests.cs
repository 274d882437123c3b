using System.Collections.Generic;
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

	[Fact]
	public void TheMagicNumberBonusLightsAMultiplierForEachHiddenOneOpenedAndEndsOnThePrize()
	{
		TestScene.Open();
		MagicBonusD bonus = TestScene.Make<MagicBonusD>(b =>
		{
			b.multiples = TestScene.Children<Text>(b.transform, 3, "Multiple");
			foreach (Text multiple in b.multiples)
			{
				multiple.gameObject.AddComponent<Shadow>();
				multiple.gameObject.AddComponent<Shadow>();
			}
			b.items = new List<Button>();
			for (int i = 0; i < 5; i++)
				b.items.Add(b.transform.Find("Box" + i).GetComponent<Button>());
		});
		List<Button> boxes = new List<Button>(bonus.items);
		foreach (Button box in boxes)
			box.image = box.GetComponent<Image>();
		int won = -1;
		// Auto play opens the boxes in order: a multiplier, an empty box, the prize.
		TestScene.Play(bonus, bonus.Play(new List<int> { 2, 3, 5 }, new List<int> { -1, 0, 30, -1, 7 }, () => true, score => won = score));

		Assert.Equal("X2", bonus.multiples[0].text);
		Assert.Equal(2, bonus.multiple);
		Assert.Equal(30, bonus.itemScore);
		Assert.Equal(30, won);
		// The boxes left show what they held.
		Assert.Equal("X?", boxes[3].GetComponentInChildren<Text>().text);
		Assert.Equal("7", boxes[4].GetComponentInChildren<Text>().text);
		TestScene.Close(bonus);
	}
}
