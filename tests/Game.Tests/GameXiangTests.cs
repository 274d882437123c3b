using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Reels of the older machines as their prefabs lay them out: a SlotMechine over SlotOld reels,
/// each a grid of StateSpriteSheet cells with one SpriteSheetImage a symbol.
/// </summary>
static class OldReels
{
	public static T Machine<T>(int reels, int cells, int symbols) where T : SlotMechine
	{
		Sprite[] frames = { (Sprite)Placeholder.Asset(typeof(Sprite), "f0"), (Sprite)Placeholder.Asset(typeof(Sprite), "f1") };
		GameObject root = new GameObject(typeof(T).Name);
		root.SetActive(false);
		for (int r = 0; r < reels; r++)
		{
			GameObject reel = new GameObject("Reel" + r);
			reel.AddComponent<RectTransform>();
			reel.transform.SetParent(root.transform, false);
			GridLayoutGroup grid = reel.AddComponent<GridLayoutGroup>();
			grid.cellSize = new Vector2(100, 100);
			foreach (Image cell in TestScene.Children<Image>(reel.transform, cells))
			{
				StateSpriteSheet sheet = cell.gameObject.AddComponent<StateSpriteSheet>();
				for (int s = 0; s < symbols; s++)
				{
					SpriteSheetImage symbol = cell.gameObject.AddComponent<SpriteSheetImage>();
					symbol.image = cell;
					symbol.gears.List.AddRange(frames);
					sheet.gears.List.Add(symbol);
				}
			}
			reel.AddComponent<SlotOld>().gridLayoutGroup = grid;
		}
		T machine = root.AddComponent<T>();
		root.SetActive(true);
		PlayerLoop.Frame(0f);
		// The seat's screen, as the game lays it out on entering.
		int[][] seat = new int[reels][];
		for (int r = 0; r < reels; r++)
			seat[r] = new int[cells];
		machine.SlotInit(seat);
		return machine;
	}

	/// <summary>The symbol of a reel's cell, and whether its win animation plays.</summary>
	public static int Symbol(SlotMechine machine, int reel, int cell)
	{
		return machine.listSlot[reel].stateSpriteSheets[cell].gears.Index;
	}

	public static bool Playing(SlotMechine machine, int reel, int cell)
	{
		return machine.listSlot[reel].stateSpriteSheets[cell].gears.Gear.IsInvoking("OnChange");
	}
}

public class GameXiangTests
{
	[Fact]
	public void EachOfTheFifteenReelsStopsOnItsAnswerCountedFromOneAndAllStopEndsTheWaitAtOnce()
	{
		TestScene.Open();
		XiangSlotMechine machine = OldReels.Machine<XiangSlotMechine>(15, 2, 11);
		int[] answers = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 1, 2, 3, 4 };
		int ends = 0;
		Assert.True(machine.TrySpinStart());
		Assert.False(machine.TrySpinStart());
		machine.SpinStop(answers, () => ends++);
		TestScene.Run(2f);
		Assert.Equal(0, ends);
		TestScene.Run(30f, () => ends > 0);

		Assert.Equal(1, ends);
		Assert.False(machine.isSpining);
		for (int reel = 0; reel < 15; reel++)
			Assert.Equal(answers[reel] - 1, OldReels.Symbol(machine, reel, 0));

		// The player's all-stop: every reel lands without the wait.
		ends = 0;
		machine.TrySpinStart();
		TestScene.Run(3f);
		machine.SpinStop(answers, () => ends++);
		machine.SpinAllStop();
		TestScene.Run(1.5f, () => ends > 0);
		Assert.Equal(1, ends);
		TestScene.Close(machine);
	}
}
