using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameCurveTests
{
	[Fact]
	public void EachReelSpinsUntilItsTurnThenBringsItsResultInLastFirstAndStops()
	{
		Sprite[] sprites = new Sprite[22];
		for (int i = 0; i < sprites.Length; i++)
			sprites[i] = (Sprite)Placeholder.Asset(typeof(Sprite), "symbol" + i);
		// The prefab's states: reels spin one second plus half a second a reel, then take their result.
		CurveSlotShowNormal show = TestScene.Make<CurveSlotShowNormal>(s =>
		{
			CurveShowStateRate spinning = s.transform.Find("Spin").GetComponent<CurveShowStateRate>();
			spinning.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 1));
			spinning.delay = 1;
			spinning.rate = 0.5f;
			CurveShowStateWaitResult landing = s.transform.Find("Result").GetComponent<CurveShowStateWaitResult>();
			landing.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 1));
			landing.resultGroup = new[] { 3, 3 };
			BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(CurveSlotShowNormal).GetField("symbolSprites", own).SetValue(s, sprites);
			typeof(CurveSlotShowNormal).GetField("curveShows", own).SetValue(s, new CurveShowState[] { spinning, landing });
		});
		// Their setters, wired to the show.
		CurveShowStateRate spin = show.GetComponentInChildren<CurveShowStateRate>();
		CurveShowStateWaitResult result = show.GetComponentInChildren<CurveShowStateWaitResult>();
		spin.symbolSetter.AddListener(show.SymbolRandom);
		result.symbolRandomSetter.AddListener(show.SymbolRandom);
		result.symbolResultSetter.AddListener(show.SetSymbol);
		Transform cell = new GameObject("Cell").AddComponent<Image>().transform;

		CurveSlotShowGetter reels = show.GetShow();
		TestScene.Run(1.2f);
		Action<Transform> set;
		// Reel 0's time is over, reel 1 still spins; reel 0 spins on until the result comes.
		Assert.Same(spin.curve, reels(1, out set));
		Assert.Same(result.curve, reels(0, out set));
		set(cell);
		Assert.InRange(show.GetSymbol(cell), 1, 21);

		result.SetResult(new[] { 7, 8, 9, 4, 5, 6 });
		foreach (int symbol in new[] { 9, 8, 7 })
		{
			Assert.NotNull(reels(0, out set));
			set(cell);
			Assert.Equal(symbol, show.GetSymbol(cell));
		}
		Assert.Null(reels(0, out set));
		TestScene.Run(0.4f);
		Assert.Same(result.curve, reels(1, out set));
		set(cell);
		Assert.Equal(6, show.GetSymbol(cell));
		TestScene.Close(show, cell);
	}
}
