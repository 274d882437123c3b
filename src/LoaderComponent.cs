/*
 * Wraps a Loader<T> and passes it the serialized bcn as prototype before every Load. Changes to
 * bcn therefore apply to the next load, and Destroy goes to the same loader.
 */
using System;
using UnityEngine;

[Serializable]
public class LoaderComponent<T> : MonoBehaviour where T : Component
{
    [SerializeField]
    protected T bcn;

    public class Loader : global::Loader<T>
    {

    }
    public T Load()
    {
        loader.prototype = bcn;
        return loader.Load();
    }
    public T Load(Transform parent, bool worldPositionStays)
    {
        loader.prototype = bcn;
        return loader.Load(parent, worldPositionStays);
    }
    public void Destroy()
    {
        loader.Destroy();
    }
    private Loader loader = new Loader();
}
