/*
 * Shows a full-screen mask on the second layer that waits for a single click. The click runs the
 * caller's callback, hides the mask and, when asked, passes the same click on to whatever UI sits
 * under the pointer. Callers use the static ShowMainstageMaskBtn and Hide helpers, which go
 * through UIManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;


public class FullScreenUI : UIBase
{
	public FullScreenUI () : base (Layer.Second)
	{
	}

	public override bool HandleEvent (GameEventArgs evt)
	{
		return true;
	}

	public static void ShowMainstageMaskBtn (Action callBack, bool isTransparentClick)
	{
		UIManager.instance.ShowUI<FullScreenUI> ().showUI (callBack, isTransparentClick);
	}

	public static void Hide ()
	{
		UIManager.instance.HideUI<FullScreenUI> ();
	}

	/// <summary>
	/// args[0] must be an Action and args[1] a bool; the casts throw on anything else.
	/// </summary>
	public override void showUI (params object[] args)
	{
		base.showUI ();
		Action callBack = (Action)args [0];
		bool isTransparentClick = (bool)args [1];
		GameObject mask = GetUIComponent<GameObject> ("Mask");
		UnityEngine.Events.UnityAction<BaseEventData> call = null;
		// The handler stores a reference to itself in call so it can unregister after firing once.
		// Without the Remove, every later show would add one more handler to the same mask.
		call = EventListener.Get (mask).Add ((e) => {
			callBack ();
			Hide ();
			if (isTransparentClick)
				TransparentClick((PointerEventData)e);
			EventListener.Get(mask).Remove(call, EventTriggerType.PointerClick);
		}, EventTriggerType.PointerClick);
	}

	/// <summary>
	/// Raycasts at the click position through the scene's EventSystem and fires the PointerClick
	/// listeners of every object hit, with the pointer delta zeroed first.
	/// </summary>
	void TransparentClick (PointerEventData leftData)
	{
		EventSystem es = UIGameObject.transform.root.GetComponentInChildren<EventSystem> ();
		List<RaycastResult> resault = new List<RaycastResult> ();
		leftData.delta = Vector2.zero;
		es.RaycastAll (leftData, resault);
		foreach (RaycastResult res in resault) {
			EventListener.Get (res.gameObject).Invoke (EventTriggerType.PointerClick);
		}
	}
}
