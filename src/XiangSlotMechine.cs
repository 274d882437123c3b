/*
 * Sequences reel starts and stops through two SpinTempo objects that Start wires into the base
 * hooks, plays reel sounds, and turns callers' answers into the per-reel arrays the base methods
 * take. TrySpinStart records the time that SpinStop and SpinAllStop use to size the first stop
 * delay.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class XiangSlotMechine : SlotMechine
{
    //常態結束順序
	private int[] spinTemopOrder = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };

    public float spinStartTempoRate = 0.2f;

    public float spinShowRate = 1f;

    public float spinStopTempoRate = 0.2f;

    public float speed = 1f;

    private SpinTempo spinTempoStart;

    private SpinTempo spinTempoStop;

    private bool spinShowAllStop = false;

    private System.DateTime timeTempStart;

    private float spinRateFirstTemp;

    public System.Action<int> tempActionSlotStop;

    void Start()
    {
		bool allStopAudio = true;
		this.spinTempoStart = new SpinTempo(this, 1f, this.spinTemopOrder, delegate (int index)
		{
       
            // The rate is 0 for the first index and spinStartTempoRate after it, and index 0 also
            // re-arms allStopAudio for the coming stop.
            this.spinTempoStart.rate = ((index == 0) ? 0f : this.spinStartTempoRate);
			if (index == 0)
			{
				allStopAudio = true;
			}
		});
		System.DateTime oldTime = System.DateTime.Now;
		this.spinTempoStop = new SpinTempo(this, 1f, this.spinTemopOrder, delegate (int index)
		{
			// In all-stop mode the rate is 0; otherwise it is spinRateFirstTemp for the first
			// index and spinStopTempoRate after it.
			this.spinTempoStop.rate = ((!this.spinShowAllStop) ? ((index == 0) ? spinRateFirstTemp : this.spinStopTempoRate) : 0f);
			new InvokeCoroutine(this, this.spinTempoStop.rate + 0.1f, delegate
			{
				// After a start has reset allStopAudio, normal mode plays the stop sound only for
				// indexes 0, 2 and so on up to 14. In all-stop mode the first callback here clears
				// allStopAudio and plays it, and later callbacks return, so it sounds once.
				if (this.spinShowAllStop && !allStopAudio)
				{
					return;
				}
				if (this.spinShowAllStop)
				{
					allStopAudio = false;
				}
				int[] array = new int[] { 1, 3, 5, 7, 9, 11, 13, 15 };
				foreach (int item2 in array)
				{
					if (index + 1 == item2)
					{
						AudioManager.instance.EffectSound_Play(EffectSound.Play_event_stop, false, 0f, 0.8f);
						return;
					}
				}
				if (!allStopAudio)
				{
					AudioManager.instance.EffectSound_Play(EffectSound.Play_event_stop, false, 0f, 0.8f);
				}
			});
      });
		base.onSpinShowStart = new System.Action<System.Action<int>>(spinTempoStart.Tempo);
		base.onSpinShowStop = delegate (System.Action<int> actionInt)
		{
			tempActionSlotStop = actionInt;
			spinTempoStop.Tempo(actionInt);
		};
		foreach (SlotOld containerItemOfList in this.listSlot)
		{
			int index = this.listSlot.IndexOf(containerItemOfList);
			// count chooses the tween: 0 gives InBack with 0.3, a negative count OutBack with 0.3,
			// and a positive one Linear with 0.1. 1.70158 is DOTween's default back overshoot.
			containerItemOfList.onSpinShow = delegate (int count, System.Func<int> getter, System.Action<int> setter, System.Action onEnd)
			{
				if (count == 0)
				{
					SlotOld.MakeDOTweenSpinShow(Ease.InBack, 0.3f, null, 1.70158f).Invoke(getter, setter, onEnd);
				}
				else if (count < 0)
				{
					SlotOld.MakeDOTweenSpinShow(Ease.OutBack, 0.3f, null, 1.70158f).Invoke(getter, setter, delegate
					{
						onEnd();
					});
				}
				else
				{
					SlotOld.MakeDOTweenSpinShow(Ease.Linear, 0.1f, null, 1.70158f).Invoke(getter, setter, onEnd);
				}
			};
		}
	}

    public void SpinAllStop(bool isAutoPlay = false)
    {
        // Time left of the planned spin: with 5 reels, a rate of 0.2, spinShowRate 1 and 1.5 s
        // elapsed, 0.2 × 5 + 1 − 1.5 = 0.5 s. It turns negative once more time has passed.
        spinRateFirstTemp = spinStartTempoRate * listSlot.Count + spinShowRate - (float)(System.DateTime.Now - timeTempStart).TotalSeconds;
        spinShowAllStop = true;
        if (isAutoPlay)
        {
            spinTempoStop.invokeCoroutine.ChangeDelay(spinRateFirstTemp);
        }
        else
        {
            spinTempoStop.invokeCoroutine.End();
        }
    }

    public void SpinStop(int[] answers, System.Action onEnd = null)
    {
        spinShowAllStop = false;
        List<int[]> intArray = new List<int[]>();
        foreach (int answer in answers)
        {
            // Answers are 1-based symbols, and each becomes a one-element, 0-based row for its
            // reel, so {3, 1} becomes {{2}, {0}}.
            intArray.Add(new int[] { answer - 1 });
        }
        spinRateFirstTemp = spinStartTempoRate * listSlot.Count + spinShowRate - (float)(System.DateTime.Now - timeTempStart).TotalSeconds;
        TrySpinStop(intArray.ToArray(), onEnd);
    }

    public bool TrySpinStart(System.Action callBack = null)
    {
        foreach (SlotOld slot in listSlot)
        {
            // Each slot gets a new randomItem array holding 0 through 10.
            slot.randomItem = listSlot[3].randomItem = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        }
        timeTempStart = System.DateTime.Now;
        uint audioID = AudioManager.instance.EffectSound_Play(EffectSound.Play_event_reelrunning_1, false, 0f, 0.8f);
        // Adding to a null callBack yields just this delegate, so the reel sound is stopped
        // whenever the base calls callBack.
        callBack += delegate 
        {
            AudioManager.instance.EffectSound_StopByPlayingID(audioID);
        };
        return base.TrySpinStart(callBack);
    }

    public void SlotPlay(bool[] answers, bool showFirstSymbol = true)
    {
        List<bool[]> intArray = new List<bool[]>();
        foreach (bool answer in answers)
        {
            intArray.Add(new bool[] { answer });
        }
        base.SlotPlay(intArray.ToArray(), showFirstSymbol);
    }

    /// <summary>
    /// Reel indexes become flags: answers 0 and 2 on 5 reels give {true, false, true, false,
    /// false}, and an index outside the reels throws.
    /// </summary>
    public void SlotPlay(params int[] answers)
    {
        bool[] bitArray = new bool[listSlot.Count];
        foreach (int answer in answers)
        {
            bitArray[answer] = true;
        }
        SlotPlay(bitArray);
    }

    public void SymbolPlayAll(bool isAllPlay, bool showFirstSymbol = true)
    {
        bool[] bitArray = new bool[listSlot.Count];
        for (int i = 0; i < listSlot.Count; i++)
        {
            bitArray[i] = isAllPlay;
        }
        SlotPlay(bitArray, showFirstSymbol);
    }
}
