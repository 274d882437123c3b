using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The T components of the children of a transform: by the child's index as the children stand
/// now (a reel turns its cells round, so the index of a row's cell stays the row's), or by the
/// child's transform.
/// </summary>
public class ChildList<T>
{
    private readonly Transform m_Parent;

    private readonly Dictionary<Transform, T> m_ByChild = new Dictionary<Transform, T>();

    public ChildList(Transform parent)
    {
        m_Parent = parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            m_ByChild.Add(child, child.GetComponent<T>());
        }
    }

    public T this[int index]
    {
        get { return m_ByChild[m_Parent.GetChild(index)]; }
    }

    public T this[Transform child]
    {
        get { return m_ByChild[child]; }
    }
}
