/*
 * Abstract UIBase for game screens that passes its layer to the base and handles every event by
 * returning true.
 */
using UnityEngine;
using DG.Tweening;

public abstract class GameUI : UIBase
{
	public GameUI (Layer layer) : base(layer)
	{
	}
		
	public override bool HandleEvent (GameEventArgs evt)
	{
		return true;
	}


}
