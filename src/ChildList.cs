using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The T components of the children of a transform, taken once when the list is made: by child
/// index, or by the child's transform.
/// </summary>
public class ChildList<T>
{
    private readonly List<T> m_List = new List<T>();

    private readonly Dictionary<Transform, T> m_ByChild = new Dictionary<Transform, T>();

    public ChildList(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            T component = child.GetComponent<T>();
            m_List.Add(component);
            m_ByChild.Add(child, component);
        }
    }

    public T this[int index]
    {
        get { return m_List[index]; }
    }

    public T this[Transform child]
    {
        get { return m_ByChild[child]; }
    }
}
