/*
 * Sequences per-reel actions for SlotMechine: Tempo turns spinOrder into a chain of steps run
 * through Series, each calling onSlotSpin, then after a delay of rate calling the given action
 * with that reel's index before starting the next step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class SpinTempo
{

    SlotMechine m_slotMechine;
    /// <summary>
    /// slot spining順序
    /// </summary>
    public int[] spinOrder;
    public float rate;
    public Action<int> onSlotSpin;
    public SpinTempo(SlotMechine slotMechine, float rate = 0, int[] spinOrder = null, Action<int> onSlotSpin = null)
    {
        this.m_slotMechine = slotMechine;
        this.rate = rate;

        // Without an order, reels go left to right: four reels give {0,1,2,3}.
        if (spinOrder == null)
        {
            spinOrder = new int[m_slotMechine.listSlot.Count];
            for (int i = 0; i < m_slotMechine.listSlot.Count; i++)
            {
                spinOrder[i] = i;
            }
        }

        this.spinOrder = spinOrder;
        this.onSlotSpin = onSlotSpin;

    }

    public InvokeCoroutine invokeCoroutine;
    public void Tempo(Action<int> getterSpin)
    {
        List<System.Action<System.Action>> list = new List<Action<Action>>();
        foreach (var item in spinOrder)
        {
            int i = item;
            // The next step starts from the InvokeCoroutine's action, so steps are spaced by rate;
            // an empty spinOrder leaves Series an empty array to index.
            list.Add(nextTempo =>
            {
                if (onSlotSpin != null)
                    onSlotSpin(i);
                invokeCoroutine = new InvokeCoroutine(m_slotMechine, rate, () =>
                    {
                        getterSpin(i);
                        nextTempo();
                    });
            });
        }
        Series.InvokeSeries(list.ToArray());
    }
}
