/*
 * Creates an InvokeCoroutine from a delay and an action, bound to the MonoBehaviour given at
 * construction, records it in a list and returns it to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvokeCoroutineGroutp
{
    MonoBehaviour monoBehaviour;
    List<InvokeCoroutine> list = new List<InvokeCoroutine>();

    public InvokeCoroutineGroutp(MonoBehaviour monoBehaviour)
    {
        this.monoBehaviour = monoBehaviour;
    }

    public InvokeCoroutine Invoke(float delay, System.Action action)
    {
        InvokeCoroutine invokeCoroutine = new InvokeCoroutine(monoBehaviour, delay, action);
        list.Add(invokeCoroutine);
        return invokeCoroutine;
    }

}
