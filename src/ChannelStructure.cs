/*
 * Switches a channel entry's look. SetBottom hides bg on the bottom entry; OnSelect then either
 * locks the Button (while bg is visible) or toggles bg_bot (while bg is hidden).
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelStructure : MonoBehaviour {

    public GameObject bg;
    public GameObject bg_bot;

	public void SetBottom(bool isBottom)
    {
        if (isBottom)
            bg.SetActive(false);
        else
            bg.SetActive(true);
    }

    /// <summary>
    /// Chooses its branch from bg's current state, so SetBottom has to run first.
    /// </summary>
    public void OnSelect(bool isSelect)
    {
        if(isSelect)
        {
            if (bg.activeSelf)
                GetComponent<Button>().interactable = false;
            else
                bg_bot.SetActive(true);
        }
        else
        {
            if (bg.activeSelf)
                GetComponent<Button>().interactable = true;
            else
                bg_bot.SetActive(false);
        }
    }
}
