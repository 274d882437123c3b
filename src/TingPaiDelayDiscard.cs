/*
 * Shows a toggle for delaying the discard. Its value lives in the static isDelay, which every
 * instance shares and IsDelay exposes. Two buttons stand for the two values, and either one flips
 * it. Show refreshes the buttons only while the value is off, and Change clears the value and
 * swaps the player and NPC flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class TingPaiDelayDiscard : MonoBehaviour
{		
	public MGDH_Controller main;
	public Button DisableBtn;
	public Button NormalBtn;

	private bool isPlayerState = false;
	private bool isNpcState = false;

	private static bool isDelay = false;//关闭听牌后打牌

	public static bool IsDelay
	{
		get
		{
			return isDelay;
		}
	}

	void Awake()
	{
		gameObject.SetActive(false);

		//打牌时长关闭不听切牌，自動開啟
		EventTriggerListener.Get(NormalBtn.gameObject).onClick += OnDelayDiscardClick;
        ButtonEffectSoundListener.SetButtonSound(NormalBtn.gameObject, EffectSound.UI_Choose, EffectSound.None);
		//打牌時開啟不听切牌，自動關閉
		EventTriggerListener.Get(DisableBtn.gameObject).onClick += OnDelayDiscardClick; 
        ButtonEffectSoundListener.SetButtonSound(DisableBtn.gameObject, EffectSound.UI_Choose, EffectSound.None);

	}

	public void Show(bool playerState, bool npcState)
	{
		isPlayerState=playerState;
		isNpcState=npcState;
		gameObject.SetActive(playerState);
		// When isDelay is already true the buttons are left alone, so an active delay survives
		// another call to Show.
		if(playerState && !isDelay)
		{
			ReSet();
		}
	}

	public void Change()
	{
		isDelay=false;
		bool temp=isPlayerState;
		isPlayerState = isNpcState;
		isNpcState=temp;
		Show(isPlayerState, isNpcState);
	}

	public void ReSet()
	{
		isDelay = false;
		NormalBtn.gameObject.SetActive(!isDelay);
		DisableBtn.gameObject.SetActive(isDelay);
		NormalBtn.interactable = !main.IsAutoPlay;
		// Clicks arrive through EventTriggerListener, not Button.onClick, so the listener itself
		// is disabled during auto-play.
		NormalBtn.GetComponent<EventTriggerListener>().enabled = !main.IsAutoPlay;
	}

	private void OnDelayDiscardClick(GameObject obj)
	{
		isDelay = !isDelay;
		NormalBtn.gameObject.SetActive(!isDelay);
		DisableBtn.gameObject.SetActive(isDelay);
	}

}
