/*
 * Shows the chosen sprite on an Image, using the assigned one, else one on this object, else a
 * newly added one.
 */
using UnityEngine;
using UnityEngine.UI;
public class GearsSprite : Gears<Sprite>
{
	public Image image;
	public override void OnChange(Sprite sprite)
	{
		if (image == null) image = GetComponent<Image>();
		if (image == null) image = gameObject.AddComponent<Image>();
		image.sprite = sprite;
	}
}
