/*
 * Tests SpriteSheet, which steps through the sprites in State.List on each PlayerLoop frame and
 * puts the current one on its Image. With four frames each lasts a quarter second, and time left
 * past a step is carried into the next. StopAt holds one frame however long the loop runs, until
 * Play resumes stepping.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpriteSheetTests
{
	static Sprite[] Frames(SpriteSheet sheet, int count)
	{
		Sprite[] frames = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			frames[i] = (Sprite)Placeholder.Asset(typeof(Sprite), "frame" + i);
			sheet.State.List.Add(frames[i]);
		}
		return frames;
	}

	[Fact]
	public void ALoopingSheetShowsEachFrameForItsShareOfASecond()
	{
		SpriteSheet sheet = new GameObject("symbol").AddComponent<SpriteSheet>();
		Sprite[] frames = Frames(sheet, 4);
		sheet.Loop = true;

		PlayerLoop.Frame(0.1f);   // 0.1 s: still the first frame
		PlayerLoop.Frame(0.3f);   // 0.4 s: one frame on, 0.15 s carried
		Assert.Equal(1, sheet.State.Index);
		PlayerLoop.Frame(0.5f);   // 0.65 s: two frames on
		Assert.Equal(3, sheet.State.Index);
		Assert.Same(frames[3], sheet.GetComponent<Image>().sprite);

		// The 0.15 s carried plus 0.25 s is one step on from index 3, and with Loop set the index
		// wraps to 0.
		PlayerLoop.Frame(0.25f);  // wraps to the first frame
		Assert.Equal(0, sheet.State.Index);
		Object.DestroyImmediate(sheet.gameObject);
	}

	[Fact]
	public void StopAtHoldsTheFrameUntilPlay()
	{
		SpriteSheet sheet = new GameObject("symbol").AddComponent<SpriteSheet>();
		Sprite[] frames = Frames(sheet, 4);
		sheet.Loop = true;
		PlayerLoop.Frame(0.1f);

		sheet.StopAt(2);
		PlayerLoop.Frame(1f);
		Assert.Equal(2, sheet.State.Index);
		Assert.Same(frames[2], sheet.GetComponent<Image>().sprite);

		// After Play, one quarter second moves the index from 2 to 3.
		sheet.Play();
		PlayerLoop.Frame(0.25f);
		Assert.Equal(3, sheet.State.Index);
		Object.DestroyImmediate(sheet.gameObject);
	}
}
