/*
 * Schedules reel animations. Selecting a spin by index queues it on each enabled reel, and Play
 * runs that spin's turn group on a reel as a chain of DOTween tweens of turnPercent. Each reel
 * holds one playing spin and a waiting list. When a tween completes, the reel switches to a
 * waiting spin whose DelayTurn is met, repeats the turn, or moves to the next turn. OnValidate
 * sizes per-reel arrays to the slots and mirrors the setup to and from JSON.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System.Linq;

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SpinAnimator : Gears<Spin>
{
	public bool Enable = false;

	public UnityEvent OnEnd;

	public TurnGroup[] TurnGroups;

	[Name("array")]
	public int Spin = 0;

	public SlotMachine SlotMachine;

	public string Output;

	public bool InputEnable;

	public string Input;

	private List<Spin>[] spinsWaiting;

	private Spin[] spinsPlaying;

    /// <summary>
    /// Per-reel queues of predefined symbols: Start fills five reels with 0, 1, 2 and 3, and Play
    /// dequeues from them.
    /// </summary>
    public Queue<int>[] result = new Queue<int>[5];

	private Queue<Spin> queueSpin = new Queue<Spin>();

	private void Start()
	{
        result[0] = new Queue<int>(new int[] { 0,1,2,3 });
        result[1] = new Queue<int>(new int[] { 0, 1, 2, 3 });
        result[2] = new Queue<int>(new int[] { 0, 1, 2, 3 });
        result[3] = new Queue<int>(new int[] { 0, 1, 2, 3 });
        result[4] = new Queue<int>(new int[] { 0, 1, 2, 3 });
    }

	public override void OnChange(Spin spin)
	{
		Array.Resize(ref spinsWaiting, SlotMachine.Slots.Length);
		Array.Resize(ref spinsPlaying, SlotMachine.Slots.Length);
		for (int i = 0; i < spinsWaiting.Length; i++)
		{
			spinsWaiting[i] = spinsWaiting[i] ?? new List<Spin>();
		}
		var tempSpin = spin;
		for (int i = 0; i < tempSpin.Enable.Length; i++)
		{
			// The spin this reel would run just before the new one: the last waiting spin, else
			// the one playing.
			var spinPlayingTemp = spinsWaiting[i].Count > 0 ? spinsWaiting[i][spinsWaiting[i].Count - 1] : spinsPlaying[i];
			var index = i;
			if (!tempSpin.Enable[i])
			{
				continue;
			}
			if (tempSpin.DelayTurn[i] < 0)
			{
				continue;
			}
			// A Stack spin only joins a reel that is already playing.
			if (tempSpin.Stack && spinsPlaying[i] == null)
			{
				continue;
			}
			// Insert or Add on a reel with nothing queued needs the current group's last turn to
			// loop; an idle reel simply starts the spin.
			if ((tempSpin.Insert || tempSpin.Add) && spinsWaiting[i].Count == 0 && spinPlayingTemp != null && !TurnGroups[spinPlayingTemp.TurnGroupIndex].Turns[TurnGroups[spinPlayingTemp.TurnGroupIndex].Turns.Length - 1].Loop)
			{
				continue;
			}
			if (spinsPlaying[i] == null)
			{
                Play(tempSpin, i);
			}
			else if (tempSpin.Insert && spinsWaiting[i].Count > 0)
			{
				// An Insert spin replaces everything already waiting, while Add, plain spins and
				// an Insert meeting an empty list are appended below.
				spinsWaiting[i].Clear();
				spinsWaiting[i].Add(tempSpin);
			}
			else
			{
				spinsWaiting[i].Add(tempSpin);
			}
		}
	}

	private void Play(Spin spin, int slotIndex, int turnIndex = 0, int turnLoop = 0)
	{
		var turnGroup = TurnGroups[spin.TurnGroupIndex];
		var turn = turnGroup.Turns[turnIndex];
		var turnGroupEvent = spin.TurnGroupsEvent[slotIndex];
		var turnEvent = turnGroupEvent.TurnsEvent[turnIndex];
		var first = turnIndex == 0 && turnLoop == 0;
		// Set before the start event, so a spin selected inside a handler is queued on this reel
		// instead of played over it, and the check below can pick it up.
		spinsPlaying[slotIndex] = spin;
		var indexTemp = index;
		if (first)
		{
			turnGroupEvent.OnStart.Invoke();
		}
        // Index changes here only if the group start handler selected another spin, and that spin
        // takes over at once only when its DelayTurn is 0.
        if (indexTemp != index)
        {
            var spinNew = spinsWaiting[slotIndex].Count > 0 ? spinsWaiting[slotIndex][0] : null;
    		if (spinNew != null && turnLoop >= spinNew.DelayTurn[slotIndex])
    		{
    			spinsWaiting[slotIndex].RemoveAt(0);
    			Play(spinNew, slotIndex);
    			return;
    		}
        }
		turnEvent.OnStart.Invoke();
		// Predefined results are used only when the group's last turn does not loop, the reel has
		// no more children than the group has turns, and its queue is not empty. Otherwise
		// CreatTurn gets -1 and draws a random symbol.
		if (!turnGroup.Turns[turnGroup.Turns.Length - 1].Loop && SlotMachine.Slots[slotIndex].transform.childCount <= turnGroup.Turns.Length && result[slotIndex] != null && result[slotIndex].Count>0)
		{
			SlotMachine.TurnCreators[slotIndex](result[slotIndex].Dequeue());
		}
		else
		{
			SlotMachine.TurnCreators[slotIndex](-1);
		}
		// Tweens turnPercent from the 0 set by CreatTurn up to 1 over turn.Speed seconds.
		// Overshoot scales DOTween's default back overshoot of 1.70158, so an Overshoot of 2 gives
		// 3.40316.
		DOTween.To(() => SlotMachine.TurnGetters[slotIndex](), (percent) => SlotMachine.TurnSetters[slotIndex](percent), 1, turn.Speed).SetEase(turn.Ease, turn.Overshoot * 1.70158f).OnComplete(() =>
		{
			spinsPlaying[slotIndex] = null;
			turnEvent.OnEnd.Invoke();
			var spinNew = spinsWaiting[slotIndex].Count > 0 ? spinsWaiting[slotIndex][0] : null;
			// With DelayTurn 2, the passes at turnLoop 0 and 1 replay the same turn through the
			// branch below, and the waiting spin starts after the pass at turnLoop 2.
			if (spinNew != null && turnLoop >= spinNew.DelayTurn[slotIndex])
			{
				spinsWaiting[slotIndex].RemoveAt(0);
				Play(spinNew, slotIndex);
				return;
			}
			if (spinNew != null && turnLoop < spinNew.DelayTurn[slotIndex])
			{
				Play(spin, slotIndex, turnIndex, ++turnLoop);
				return;
			}
			// A looping turn repeats with the same turnLoop, so it keeps running until some spin
			// waits on this reel.
			if (turn.Loop)
			{
				Play(spin, slotIndex, turnIndex, turnLoop);
				return;
			}
			if (++turnIndex < turnGroup.Turns.Length)
			{
				Play(spin, slotIndex, turnIndex);
				return;
			}
			var spinPlayingsOld = spinsPlaying;
			turnGroupEvent.OnEnd.Invoke();
			if (spinsPlaying.Where(playing => playing != null).Count() == 0 && OnEnd != null)
			{
				OnEnd.Invoke();
			}
		});
	}

	public void OnValidate()
	{
		base.OnValidate();
		if (!Enable)
		{
			return;
		}
		foreach (var spinTemp in array)
		{
			Array.Resize(ref spinTemp.Enable, SlotMachine.Slots.Length);
			Array.Resize(ref spinTemp.DelayTurn, SlotMachine.Slots.Length);
			Array.Resize(ref spinTemp.TurnGroupsEvent, SlotMachine.Slots.Length);
			foreach (var turnGroupEvent in spinTemp.TurnGroupsEvent)
			{
				Array.Resize(ref turnGroupEvent.TurnsEvent, TurnGroups[spinTemp.TurnGroupIndex].Turns.Length);
			}
		}
		base.OnValidate();
		var tempJsonObject = new SpinAnimatorJsonObject() { TurnGroups = TurnGroups, Spins = array };
		Output = JsonConvert.SerializeObject(tempJsonObject);
		if (InputEnable)
		{
			InputEnable = false;
			tempJsonObject = JsonConvert.DeserializeObject<SpinAnimatorJsonObject>(Input);
			TurnGroups = tempJsonObject.TurnGroups;
			// Event bindings are copied by position from the current spins, so only data comes
			// from Input. Spins beyond the current count keep what the JSON gave them.
			for (int i = 0; i < Math.Min(array.Length, tempJsonObject.Spins.Length); i++)
			{
				tempJsonObject.Spins[i].OnStart = array[i].OnStart;
				tempJsonObject.Spins[i].OnEnd = array[i].OnEnd;
				tempJsonObject.Spins[i].TurnGroupsEvent = array[i].TurnGroupsEvent;
			}
			array = tempJsonObject.Spins;
		}
	}

	public class SpinAnimatorJsonObject
	{
		public TurnGroup[] TurnGroups;
		public Spin[] Spins;
	}
}

[Serializable]
public class Spin
{
	public string Name;
	[Name("TurnGroups")]
    public int TurnGroupIndex = 0;
	public bool Stack;
    public bool Insert;
	public bool Add;
    public bool[] Enable;
    public int[] DelayTurn;
	public UnityEvent OnStart;
	public UnityEvent OnEnd;
	public TurnGroupEvent[] TurnGroupsEvent;

	/// <summary>
	/// The JSON round trip copies the data fields, while the UnityEvents and TurnGroupsEvent are
	/// assigned by reference, so the clone shares handlers with the original.
	/// </summary>
	public Spin Clone()
	{
		var clone = JsonConvert.DeserializeObject<Spin>(JsonConvert.SerializeObject(this));
		clone.OnStart = this.OnStart;
		clone.OnEnd = this.OnEnd;
		clone.TurnGroupsEvent = this.TurnGroupsEvent;
		return clone;
	}
}

[Serializable]
public class TurnGroupEvent
{
	public UnityEvent OnStart;
	public UnityEvent OnEnd;
	public TurnEvent[] TurnsEvent;
}

[Serializable]
public class TurnEvent
{
	public UnityEvent OnStart;
	public UnityEvent OnEnd;
}

[Serializable]
public class TurnGroup
{
	public string Name;
	public Turn[] Turns;
}

[Serializable]
public class Turn
{
	public Ease Ease;
	/// <summary>
	/// Used as the tween duration in seconds, so larger values turn slower.
	/// </summary>
	public float Speed;
	public bool Loop;
	public float Overshoot = 1;
}

[Serializable]
public class NameAttribute : PropertyAttribute
{
    public int selected;
    public string arrayName;

    public NameAttribute(string arrayName)
    {
        this.arrayName = arrayName;
    }
}
