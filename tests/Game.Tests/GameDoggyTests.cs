using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameDoggyTests
{
	static DOGGYDigAwardInfo Award(int type, long add = 0, long after = 0)
	{
		return new DOGGYDigAwardInfo { awardType = type, addMoney = add, afterMoney = after };
	}

	/// <summary>The dig board as its prefab holds it: three dogs, their places and scores, six holes, the item prefab.</summary>
	static DoggyBonusDig Board()
	{
		Sprite[] sprites = new Sprite[4];
		for (int i = 0; i < sprites.Length; i++)
			sprites[i] = (Sprite)Placeholder.Asset(typeof(Sprite), "award" + i);
		return TestScene.Make<DoggyBonusDig>(d =>
		{
			System.Type type = typeof(DoggyBonusDig);
			BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
			type.GetField("scores", own).SetValue(d, TestScene.Children<Text>(d.transform, 3, "Score"));
			Transform[] places = new Transform[3];
			DoggySpine[] dogs = new DoggySpine[3];
			for (int i = 0; i < 3; i++)
			{
				places[i] = d.transform.Find("Place" + i);
				dogs[i] = places[i].Find("Dog").GetComponent<DoggySpine>();
				dogs[i].looks = new[] { new GameObject("Look0"), new GameObject("Look1"), new GameObject("Look2") };
			}
			type.GetField("dogPositions", own).SetValue(d, places);
			type.GetField("spines", own).SetValue(d, dogs);
			type.GetField("itemSprites", own).SetValue(d, sprites);
			DoggyDigItem prototype = Placeholder.Prefab("Item").GetComponent<DoggyDigItem>();
			object pool = type.GetField("itemPool", own).GetValue(d);
			FieldInfo field = typeof(Pool<DoggyDigItem>).GetField("prototype", own);
			// The prefab links the pool to its item prefab, in place of the blank item made in the board.
			Object.DestroyImmediate(((DoggyDigItem)field.GetValue(pool)).gameObject);
			field.SetValue(pool, prototype);
			for (int i = 0; i < 6; i++)
			{
				DoggyDigItem hole = d.transform.Find("Holes/Hole" + i).GetComponent<DoggyDigItem>();
				hole.gameObject.AddComponent<RectTransform>();
				// The earth is the hole's own sheet, which a dig turns to its dug frame.
				hole.earth = hole.GetComponent<GearsSprite>();
				hole.earth.array = new[] { sprites[0], sprites[1] };
				hole.earth.index = 0;
			}
		});
	}

	static string Award(Transform hole)
	{
		return hole.GetComponentsInChildren<DoggyDigItem>()[1].text.text;
	}

	[Fact]
	public void TheDogsDigInTurnEachScoreTakesItsDogsNewMoneyTheFatalAwardLeavesItAndTheLeftHolesShowTheirAwards()
	{
		TestScene.Open();
		DoggyBonusDig board = Board();
		DOGGYDigGame dig = new DOGGYDigGame();
		dig.playerStartMoney.AddRange(new long[] { 100, 200, 300 });
		// Dog 0 finds 50, dog 1's turn finds nothing, dog 2 a double, dog 0 the fatal award.
		dig.digProcess.AddRange(new[] { Award(2, 50, 150), Award(0), Award(3, 0, 600), Award(1, 0, 0) });
		dig.leftHoles.AddRange(new[] { Award(2, 70), Award(3), Award(1) });

		TestScene.Play(board, board.StartGame(dig, true));

		Text[] scores = (Text[])typeof(DoggyBonusDig).GetField("scores", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(board);
		Assert.Equal(new[] { "150.00", "200.00", "600.00" }, System.Array.ConvertAll(scores, t => t.text));
		Transform holes = board.transform.Find("Holes");
		Assert.Equal("50", Award(holes.GetChild(0)));
		Assert.Equal("X2", Award(holes.GetChild(1)));
		Assert.Equal("70", Award(holes.GetChild(3)));
		Assert.Equal("X2", Award(holes.GetChild(4)));
		for (int i = 0; i < 6; i++)
			Assert.Equal(1, holes.GetChild(i).GetComponent<DoggyDigItem>().earth.index);
		TestScene.Close(board);
	}
}
