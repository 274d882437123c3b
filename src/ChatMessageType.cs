/*
 * Sorts chat messages as Text at 0 or Sticker at 1.
 */
using UnityEngine;

public enum ChatMessageType 
{
	Text = 0,
	Sticker,
}
