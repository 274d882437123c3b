/*
 * Spins slots with random symbols until SetResult supplies final ids, then hands out one id per
 * call for each slot until that slot's stack is empty. Before SetResult, or after Init clears the
 * result, GetCurve always returns the curve with the random setter. After SetResult, a slot with
 * nothing left returns null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
/// <summary>
/// 测试用
/// </summary>

public class CurveShowStateWaitResult : CurveShowState
{
    [Serializable]
    public class SymbolSetter : UnityEvent<Transform, int> { }

    [Serializable]
    public class SymbolRandomSetter : UnityEvent<Transform, int> { }

    public AnimationCurve curve;

    public int[] resultGroup;

    public SymbolSetter symbolResultSetter;
    public SymbolRandomSetter symbolRandomSetter;

    List<Stack<int>> result;

    public override AnimationCurve GetCurve(int index, float time, out Action<Transform> symbolSetter)
    {
        symbolSetter = t =>
        {
            symbolRandomSetter.Invoke(t, index);
        };
        if (result == null)
        {
            return curve;
        }
        if (result[index].Count > 0)
        {
            var id = result[index].Pop();
            // Replaces the random setter; id is captured per call, so each symbol gets the id that
            // was popped for it.
            symbolSetter = t =>
            {
                symbolResultSetter.Invoke(t, id);
            };
            return curve;
        }
        return null;
    }

    public void SetResult(IEnumerable<int> result)
    {
        // Splits the flat sequence into consecutive groups sized by resultGroup. Pushing reverses
        // each group: resultGroup {3,3} with ids 1..6 pops 3,2,1 for slot 0 and 6,5,4 for slot 1.
        // Dequeue throws if there are fewer ids than the sum of resultGroup.
        var q = new Queue<int>(result);
        this.result = new List<Stack<int>>();
        foreach (var columnCount in resultGroup)
        {
            var s = new Stack<int>();
            this.result.Add(s);
            for (var i = 0; i < columnCount; i++)
            {
                s.Push(q.Dequeue());
            }
        }
    }

    public override void Init()
    {
        result = null;
    }
}
