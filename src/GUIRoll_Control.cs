/*
 * Pairs an animator controller with an untyped extra parameter for a roll.
 */
using UnityEngine;

public struct GUIRoll_Control {
	public RuntimeAnimatorController control;
	/// <summary>
	/// Being typed as object, addparm must be cast back by whoever reads it.
	/// </summary>
	public object addparm;
}
