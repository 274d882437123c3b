using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameLnsnTests
{
	static T[] Blanks<T>(Transform parent, int count, string name) where T : Component
	{
		T[] made = TestScene.Children<T>(parent, count, name);
		foreach (T t in made)
			if (t is RectTransform || t is Image) t.gameObject.SetActive(false);
		return made;
	}

	/// <summary>The machine with the arrays that its prefab fills: five reels of five cells, the dragons, the break effects.</summary>
	static LNSNSlotMachine Machine()
	{
		TestScene.Open();
		Sprite[] sprites = new Sprite[13];
		for (int i = 0; i < sprites.Length; i++)
			sprites[i] = (Sprite)Placeholder.Asset(typeof(Sprite), "smb" + i);
		return TestScene.Make<LNSNSlotMachine>(m =>
		{
			m.slotList = new List<LNSNSlot>(TestScene.Children<LNSNSlot>(m.transform, 5, "Reel"));
			foreach (LNSNSlot reel in m.slotList)
			{
				reel.psdnSymbolAry = TestScene.Children<SymbolBase>(reel.transform, 5, "Cell");
				foreach (SymbolBase cell in reel.psdnSymbolAry)
				{
					cell.image = cell.gameObject.AddComponent<Image>();
					cell.symbolSprites = sprites;
					cell.winEffect = new GameObject("Win");
					cell.winEffect.transform.SetParent(cell.transform);
				}
				reel.wildEffect = new GameObject("Wild");
				reel.wildEffect.transform.SetParent(reel.transform);
				reel.wildEffect.SetActive(false);
			}
			m.slotAryBG_Image = TestScene.Children<Image>(m.transform, 5, "ReelBG");
			m.slotAryBG_Sprite = new[] { sprites[0], sprites[1] };
			m.waitingSprite = new[] { sprites[0], sprites[1] };
			m.swimDragonAry = TestScene.Children<Animator>(m.transform, 5, "SwimDragon");
			m.dragonBreakSymbol_RectTransformAry = Blanks<RectTransform>(m.transform, 25, "DragonBreak");
			m.wildBreakSymbol_RectTransformAry = Blanks<RectTransform>(m.transform, 25, "WildBreak");
			m.jasperBreakSymbol_RectTransformAry = Blanks<RectTransform>(m.transform, 25, "JasperBreak");
		});
	}

	static LNSNBingoWay Way(int symbol, int score, params int[] cells)
	{
		return new LNSNBingoWay { symbolid = symbol, score = score, screenidx = new List<int>(cells) };
	}

	static List<LNSNDragonInfo> Dragons(params int[] wildReels)
	{
		List<LNSNDragonInfo> dragons = new List<LNSNDragonInfo>();
		for (int reel = 0; reel < 5; reel++)
			dragons.Add(new LNSNDragonInfo { wheelidx = reel, showild = System.Array.IndexOf(wildReels, reel) >= 0 });
		return dragons;
	}

	static List<int> Screen()
	{
		List<int> screen = new List<int>();
		for (int i = 0; i < 25; i++)
			screen.Add(5 + i % 7);
		return screen;
	}

	[Fact]
	public void ARoundPaysItsWaysJoinedBySymbolTurnsTheDragonsReelsWildAndAddsItsBonusRounds()
	{
		LNSNSlotMachine machine = Machine();
		LnsnUI ui = UIManager.instance.ShowUI<LnsnUI>();
		machine.SetState(new LNSNNormalState(machine, ui), Screen().ToArray(), null, null);
		machine.StartSpin(1);
		TestScene.Run(0.5f);

		SLNSNSpinResponse spin = new SLNSNSpinResponse();
		spin.setScreensymbol(Screen());
		spin.setDragon(Dragons(2));
		spin.setWay(new List<LNSNBingoWay> { Way(5, 30, 0, 5, 10), Way(6, 10, 1, 6), Way(5, 20, 0, 6, 10) });
		LNSNBounsResult bonus = new LNSNBounsResult { bounstype = "BOUNS_343" };
		bonus.freegame.Add(new LNSNBounsData { screen = Screen(), dragon = Dragons(), way = new List<LNSNBingoWay> { Way(7, 15, 2, 7), Way(8, 25, 3, 8) }, score = 40 });
		bonus.freegame.Add(new LNSNBounsData { screen = Screen(), dragon = Dragons(4), score = 0 });
		spin.setBouns(bonus);
		machine.ReceiveSpinResponse(spin);

		TestScene.Run(5f, () => machine.gameData.IsBonus);
		// The ways of one symbol show as one: 30 + 20 and 10.
		Assert.Equal(60, machine.gameData.TempScore);
		Assert.True(machine.slotList[2].wildEffect.activeSelf);
		Assert.False(machine.slotList[1].wildEffect.activeSelf);

		TestScene.Run(15f, () => machine.slotList[2].psdnSymbolAry[3].gameObject.activeSelf == false);
		// The bonus reels of BOUNS_343: 3, 4, 3, 4, 3 cells.
		Assert.Equal(new[] { 3, 4, 3, 4, 3 }, machine.slotList.ConvertAll(r => r.GridSize).ToArray());

		TestScene.Run(60f, () => machine.State is LNSNNormalState && ui.UIState == LNSN_Game_State.SHOW_RESULT);
		Assert.Equal("40", machine.bonusGameEnd_Text.text);
		Assert.Equal(100, ui.Score);
		Assert.Equal(new[] { 3, 4, 5, 4, 3 }, machine.slotList.ConvertAll(r => r.GridSize).ToArray());
		TestScene.Close(machine);
	}
}
