/*
 * Gathers the Slot children once and caches per-reel delegates that read or write a reel's
 * turnPercent or call its CreatTurn, so tweens can address reels by index. SetSymbol passes one
 * symbol row per reel and ignores rows beyond the reel count.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class SlotMachine : MonoBehaviour
{
	#region Turn

	private Slot[] slots;

	private Func<float>[] getters;

	private Action<float>[] setters;

	private Action<int>[] endders;

	public Slot[] Slots
	{
		get
		{
			if (slots != null)
			{
				return slots;
			}
			// Cached after the first call, so Slot children added later are not seen, and the
			// delegate arrays keep this length.
			return slots = GetComponentsInChildren<Slot>();
		}
	}

	public Func<float>[] TurnGetters
	{
		get
		{
			if (getters != null)
			{
				return getters;
			}
			getters = new Func<float>[Slots.Length];
			for (int i = 0; i < Slots.Length; i++)
			{
				// A per-iteration copy, so each closure keeps its own reel index instead of the
				// loop variable's final value.
				int temp = i;
				getters[temp] = () => Slots[temp].turnPercent;
			}
			return getters;
		}
	}

	public Action<float>[] TurnSetters
	{
		get
		{
			if (setters != null)
			{
				return setters;
			}
			setters = new Action<float>[Slots.Length];
			for (int i = 0; i < Slots.Length; i++)
			{
				int temp = i;
				setters[temp] = (p) => Slots[temp].turnPercent = p;
			}
			return setters;
		}
	}
	public Action<int>[] TurnCreators
	{
		get
		{
			if (endders != null)
			{
				return endders;
			}
			endders = new Action<int>[Slots.Length];
			for (int i = 0; i < Slots.Length; i++)
			{
				int temp = i;
				endders[temp] = (answer) => Slots[temp].CreatTurn(answer);
			}
			return endders;
		}
	}
	#endregion

	public void SetSymbol(int[][] symbols)
	{
		for (int i = 0; i < symbols.Length; i++)
		{
			if (i >= Slots.Length)
			{
				break;
			}
			Slots[i].SetSymbol(symbols[i]);
		}
	}
}
