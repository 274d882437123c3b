/*
 * Tests two mahjong pieces. The first is the listening-tiles viewer, which lays out one tile per
 * waiting tile ID, centres the row and sizes its background. The second is the delayed discard
 * toggle, whose on/off state is the static IsDelay.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameMahjongTests
{
	[Fact]
	public void TheWaitingTilesLineUpCentredOnTheirFacesAndTheBackgroundFitsThemButIsAtLeast300Wide()
	{
		TestScene.Open();
		// 43 placeholder sprites, one per face index, so each shown tile's sprite can be matched
		// by identity.
		Sprite[] faces = new Sprite[43];
		for (int i = 0; i < faces.Length; i++)
			faces[i] = (Sprite)Placeholder.Asset(typeof(Sprite), "tile" + i);
		// The table's tile prefab holds the 39 faces and the four frames.
		TingPaiViewer viewer = TestScene.Make<TingPaiViewer>(v =>
		{
			// The tile prefab is a private field of the controller, so reflection reaches it to
			// give it these faces before the viewer is used.
			TileData tile = (TileData)typeof(MGDH_Controller).GetField("tilePrefab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(v.main);
			tile.tileSprite = faces;
		});

		viewer.Show(new List<int> { 5, 12, 30 });
		TileData[] tiles = viewer.tingPaiPos.GetComponentsInChildren<TileData>();
		Assert.Equal(new[] { 5, 12, 30 }, System.Array.ConvertAll(tiles, t => t.TileID));
		Assert.Same(faces[12], tiles[1].frontImage.sprite);
		// Tiles sit 93 apart from x = 0: 0, 93 and 186.
		Assert.Equal(new[] { 0f, 93f, 186f }, System.Array.ConvertAll(tiles, t => t.GetComponent<RectTransform>().anchoredPosition.x));
		// The row of three is 279 wide, so shifting its container by -279 / 2 = -139.5 centres it.
		Assert.Equal(-139.5f, viewer.tingPaiPos.anchoredPosition.x);
		// Three tiles make the background 359 wide, which is above the 300 floor.
		Assert.Equal(359f, viewer.scaleBG.sizeDelta.x);
		Assert.True(viewer.gameObject.activeSelf);

		// A new wait replaces the tiles.
		viewer.Show(new List<int> { 7 });
		// Unity destroys objects at the end of a frame, so one frame runs before the old tiles are
		// counted.
		PlayerLoop.Frame(0f);
		Assert.Single(viewer.tingPaiPos.GetComponentsInChildren<TileData>());
		// A single tile fits in less than 300, so the background stays at its 300 minimum.
		Assert.Equal(300f, viewer.scaleBG.sizeDelta.x);
		TestScene.Close(viewer);
	}

	[Fact]
	public void TheDelayedDiscardTogglesForThePlayerIsLockedInAutoPlayAndEndsWhenTheTurnPasses()
	{
		TestScene.Open();
		TingPaiDelayDiscard delay = TestScene.Make<TingPaiDelayDiscard>();
		// The test calls the button's click listener directly rather than through the UI event
		// system.
		EventTriggerListener normal = EventTriggerListener.Get(delay.NormalBtn.gameObject);

		delay.Show(true, false);
		Assert.True(delay.gameObject.activeSelf);
		Assert.True(delay.NormalBtn.interactable);
		// Turning the delay on sets the static IsDelay and swaps the normal button for the disable
		// button.
		normal.onClick(delay.NormalBtn.gameObject);
		Assert.True(TingPaiDelayDiscard.IsDelay);
		Assert.True(delay.DisableBtn.gameObject.activeSelf);
		Assert.False(delay.NormalBtn.gameObject.activeSelf);
		// Shown again in the same wait, the delay holds.
		delay.Show(true, false);
		// Showing again during the same wait does not reset IsDelay.
		Assert.True(TingPaiDelayDiscard.IsDelay);

		// Change clears the delay and hides the toggle.
		delay.Change();
		Assert.False(TingPaiDelayDiscard.IsDelay);
		Assert.False(delay.gameObject.activeSelf);

		// In auto play the toggle shows but is locked: the button is not interactable and its
		// listener is disabled.
		delay.main.IsAutoPlay = true;
		delay.Show(true, false);
		Assert.False(delay.NormalBtn.interactable);
		Assert.False(normal.enabled);
		TestScene.Close(delay);
	}
}
