using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes copies of a prototype and keeps them until Destroy, which destroys every copy that this
/// loader made.
/// </summary>
public class Loader<T> where T : Component
{
    public T prototype;

    private readonly List<T> m_loaded = new List<T>();

    public T Load()
    {
        T copy = Object.Instantiate(prototype);
        m_loaded.Add(copy);
        return copy;
    }

    public T Load(Transform parent, bool worldPositionStays)
    {
        T copy = Object.Instantiate(prototype, parent, worldPositionStays);
        m_loaded.Add(copy);
        return copy;
    }

    public void Destroy()
    {
        foreach (T copy in m_loaded)
        {
            if (copy != null)
                Object.Destroy(copy.gameObject);
        }
        m_loaded.Clear();
    }
}
