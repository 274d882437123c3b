/*
 * Shows the sprite and label of the item revealed in a dug hole.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoggyDigItem : MonoBehaviour {
	public GearsSprite earth;
    public Image item;
    public Text text;
    public void OnDig(Sprite sprite, string text)
    {
        item.sprite = sprite;
        this.text.text = text;
    }
}
