/*
 * Keeps the slots spinning for staggered lengths of time. A slot gets the curve while elapsed time
 * is under delay + rate * index, and null after that or after SetAllStop.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 轮盘依次转动控制
/// </summary>
public class CurveShowStateRate : CurveShowState
{
    [Serializable]
    public class SymbolSetter : UnityEvent<Transform, int> { }

    public AnimationCurve curve;
    public float delay;
    public float rate;

    public SymbolSetter symbolSetter;

    bool allStop = false;

    public override void Init()
    {
        allStop = false;
    }

    public override AnimationCurve GetCurve(int index, float time, out Action<Transform> symbolSetter)
    {
        symbolSetter = t => this.symbolSetter.Invoke(t, index);
        if (allStop)
        {
            return null;
        }
        // Example: delay 1, rate 0.5, index 2 gives the curve until 2 seconds have passed.
        if (time < delay + rate * index)
        {
            return curve;
        }
        return null;

    }
    public void SetAllStop()
    {
        allStop = true;
    }
}
