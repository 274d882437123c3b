/*
 * Reuses Unity objects: Get takes back an instance that was returned, or clones the prototype when
 * none is left. Return enqueues an instance only if it is not already queued, so one object cannot
 * be handed out twice. The pool does not reset or activate instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池
/// </summary>
/// <typeparam name="T"></typeparam>
[Serializable]
public class Pool<T> where T:UnityEngine.Object
{
    [SerializeField]
    T prototype;

    Queue<T> queue = new Queue<T>();

    public T Get()
    {
        if (queue.Count > 0)
        {
            return queue.Dequeue();
        }
        return UnityEngine.Object.Instantiate(prototype);
    }

    public void Return(T clone)
    {
        // Contains scans the whole queue, so Return gets slower as the pool grows.
        if (!queue.Contains(clone))
        {
            queue.Enqueue(clone);
        }
    }
}

[Serializable]
public class DoggySpinePool : Pool<DoggySpine>
{

}

[Serializable]
public class RectTransformPool : Pool<RectTransform>
{

}

[Serializable]
public class DoggySymbolPool : Pool<DoggySymbol>
{

}
