/*
 * Spins each slot a fixed number of times, given by counts. Each GetCurve call adds one to that
 * slot's counter in dicCount. The call that starts a cycle fires onStart. Once the counter passes
 * counts[slotIndex], the counter resets, onEnd fires and null is returned. Init clears the
 * counters, and SetAllStop makes every later call fire onEnd and return null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// 转动次数控制
/// </summary>
public class CurveShowStateCount : CurveShowState
{
    [Serializable]
    public class SymbolSetter : UnityEvent<Transform, int> { }

    [SerializeField]
    AnimationCurve curve;

    Dictionary<int, int> dicCount = new Dictionary<int, int>();

    [SerializeField]
    int[] counts;

    [SerializeField]
    SymbolSetter symbolSetter;
    [SerializeField]
    SymbolSetter onStart;
    [SerializeField]
    SymbolSetter onEnd;

    bool allStop = false;

    public override void Init()
    {
        allStop = false;
        dicCount.Clear();
    }

    public override AnimationCurve GetCurve(int slotIndex, float time, out Action<Transform> symbolSetter)
    {
        // Set before any return, so callers get a setter even when null is returned.
        symbolSetter = t => this.symbolSetter.Invoke(t, slotIndex);
        if (allStop)
        {
            onEnd.Invoke(null, slotIndex);
            return null;
        }
        if (!dicCount.ContainsKey(slotIndex))
        {
            dicCount[slotIndex] = 0;
        }
        if (dicCount[slotIndex] == 0)
        {
            onStart.Invoke(null, slotIndex);
        }
        dicCount[slotIndex]++;
        // Example: counts[1] = 3 makes calls 1 to 3 return the curve; call 4 makes the counter 4,
        // resets it and returns null.
        if (dicCount[slotIndex] > counts[slotIndex])
        {
            dicCount[slotIndex] = 0;
            onEnd.Invoke(null, slotIndex);
            return null;
        }
        return curve;

    }
    public void SetAllStop()
    {
        allStop = true;
    }
}
