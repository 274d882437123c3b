/*
 * Relays animation-event calls (Trigger, Stop, OnComplete) to optional callbacks set by other
 * code.
 */
using UnityEngine;

public class Animator_Event : MonoBehaviour {

	public bool onDestory;
	public delegate void Event();
	public Event TriggerEvent;
	public Event StopEvent;
	public Event CompeleteEvent;

	public void Trigger()
	{
		if(TriggerEvent != null)
			TriggerEvent();
	}

	public void Stop()
	{
		if (StopEvent != null) {
			StopEvent();
		}
		GetComponent<Animator>().Stop();
	}

	public void OnComplete()
	{
		// The object is deactivated before the callback runs, and onDestory destroys it only when
		// a completion callback is set.
		this.gameObject.SetActive(false);
		if (CompeleteEvent != null)
		{
			CompeleteEvent();
			
			if (onDestory) 
			{
				GameObject.Destroy(this.gameObject);
			}
		}
	}

	public void ClearEvent()
	{
		CompeleteEvent = null;
		StopEvent = null;
	}
}
