/*
 * Shows a state label from the string table and picks the bar sprite from a color: magenta gives
 * purple, red and yellow their own sprites, and any other color keeps the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGStateSwitch : MonoBehaviour
{

	[SerializeField]
	Image		Bar;
	[SerializeField]
	Text		State;
	[SerializeField]
	Sprite		BarPurple;
	[SerializeField]
	Sprite		BarRed;
	[SerializeField]
	Sprite		BarYellow;

  public void SetState(Color cLabelColor, int iStringIndex)
  {
		if (cLabelColor == Color.magenta)
    {
			Bar.sprite = BarPurple;
    }
		else if (cLabelColor == Color.red)
    {
			Bar.sprite = BarRed;
    }
		else if (cLabelColor == Color.yellow)
    {
			Bar.sprite = BarYellow;
    }
    State.text = StringTable_AMFConfig.instance.GetString(iStringIndex);
  }
}
