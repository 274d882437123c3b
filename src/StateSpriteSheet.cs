/*
 * Picks which SpriteSheetImage of a cell is live: selecting one enables only that component and
 * resets its animation to the first frame.
 */
using UnityEngine;
using System;

public class StateSpriteSheet : MonoBehaviour
{
	public GearsSpriteSheet gears = new GearsSpriteSheet();
	public StateSpriteSheet()
	{
		gears.OnChange = OnChange;
	}
	private void OnChange(SpriteSheetImage spriteSheetImage)
	{
		foreach (SpriteSheetImage spriteSheetImageTemp in gears.List)
		{
			spriteSheetImageTemp.enabled = spriteSheetImageTemp == spriteSheetImage;
		}
		spriteSheetImage.gears.Index = 0;
	}
	[Serializable]
	public class GearsSpriteSheet : GearsOld<SpriteSheetImage>
	{
		public GearsSpriteSheet() : base(null)
		{
		}
	}
}
