using UnityEngine;
using UnityEngine.UI;
public class GearsSprite : Gears<Sprite>
{
	public Image image;
	public override void OnChange(Sprite sprite)
	{
		(image=image??GetComponent<Image>()??gameObject.AddComponent<Image>()).sprite = sprite;
	}
}
