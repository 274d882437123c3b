/*
 * Extension helpers that run an Action on a MonoBehaviour after a delay or repeatedly. The
 * name-based pair hand Unity only the delegate's method name. The coroutine pair wrap the delegate
 * in an iterator, start it, and return it so the caller can pass it to StopCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal static class InvokeAction
{
    public static void Invoke(this MonoBehaviour monoBehaviour, Action action, float time)
    {
        // Unity looks this name up among monoBehaviour's own methods, so the delegate's target
        // object is not used.
        monoBehaviour.Invoke(action.Method.Name, time);
    }

    public static string InvokeRepeating(this MonoBehaviour monoBehaviour, Action action, float time, float repeatRate)
    {
        monoBehaviour.InvokeRepeating(action.Method.Name, time, repeatRate);
        return action.Method.Name;
    }

    public static IEnumerator InvokeCoroutine(this MonoBehaviour monoBehaviour, Action action, float time)
    {
        IEnumerator oldCoroutine = IEnumeratorWait(action, time);
        monoBehaviour.StartCoroutine(oldCoroutine);
        return oldCoroutine;
    }

    public static IEnumerator InvokeRepeatingCoroutine(this MonoBehaviour monoBehaviour, Action action, float time, float repeatRate)
    {
        IEnumerator oldCoroutine = IEnumeratorRepeating(action, time, repeatRate);
        monoBehaviour.StartCoroutine(oldCoroutine);
        return oldCoroutine;
    }

    private static IEnumerator IEnumeratorRepeating(Action action, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        // Repeats until the coroutine is stopped: the first call comes after time seconds, then
        // one every repeatRate seconds.
        while (true)
        {
            action();
            yield return new WaitForSeconds(repeatRate);
        }
    }

    private static IEnumerator IEnumeratorWait(Action action, float time)
    {
        yield return new WaitForSeconds(time);
 
        action();
    }
}
