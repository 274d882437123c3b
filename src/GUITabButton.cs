/*
 * Manages the tab GameObjects registered through AddTabButton. When the selection changes, the
 * selected tab's Button becomes interactable, the previous tab's Button stops being interactable,
 * and the supplied tab and untab delegates are called.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class GUITabButton
{
	private IList<GameObject> _tabbutton = new List<GameObject>();
	/// <summary>
	/// -1 means no tab is selected yet, so the first click fires no untab callback.
	/// </summary>
	private int oldindex = -1;
	private EventTriggerListener.VoidDelegate _tabclick;
	private EventTriggerListener.VoidDelegate _untabclick;
	public GUITabButton(EventTriggerListener.VoidDelegate tabclick, EventTriggerListener.VoidDelegate untabclick)
	{
		_tabclick = tabclick;
		_untabclick = untabclick;
	}

	public void AddTabButton(GameObject go, EffectSound sound_confirm = EffectSound.UI_Confirm, EffectSound sound_choose = EffectSound.UI_Choose)
	{
		EventTriggerListener.Get(go).onClick += ClickTabButton;
		ButtonEffectSoundListener.SetButtonSound(go, sound_confirm, sound_choose);
		_tabbutton.Add(go);
	}

	public void SetTabIndex(int index)
	{
		// Sets the selection without running callbacks or disabling the previously selected tab.
		_tabbutton[index].GetComponentInChildren<Button>().interactable = true;
		oldindex = index;
	}

	private void ClickTabButton(GameObject go)
	{
		var tmpindex = _tabbutton.IndexOf(go);
		if (oldindex != tmpindex)
		{
			if (oldindex != -1)
			{
				_tabbutton[oldindex].GetComponentInChildren<Button>().interactable = false;
				// Both callbacks receive the newly clicked object.
				if (_untabclick != null) _untabclick(go);
			}
			oldindex = tmpindex;
			go.GetComponentInChildren<Button>().interactable = true;
			if (_tabclick != null) _tabclick(go);
		}
	}
}
