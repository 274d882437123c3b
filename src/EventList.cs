using System;
using System.Collections.Generic;

/// <summary>
/// A list that calls its handlers after each Add, Insert, Remove and RemoveAt made through it.
/// </summary>
public class EventList<T> : List<T>
{
    private event Action m_onChange;

    public EventList(IEnumerable<T> collection) : base(collection)
    {
    }

    /// <summary>
    /// Whether the handler is already registered.
    /// </summary>
    public bool checkEvent(Action handler)
    {
        return m_onChange != null && Array.IndexOf(m_onChange.GetInvocationList(), handler) >= 0;
    }

    /// <summary>
    /// Registers the handler for every kind of change.
    /// </summary>
    public void setAllEvent(Action handler)
    {
        m_onChange += handler;
    }

    public new void Add(T item)
    {
        base.Add(item);
        Changed();
    }

    public new void Insert(int index, T item)
    {
        base.Insert(index, item);
        Changed();
    }

    public new bool Remove(T item)
    {
        bool removed = base.Remove(item);
        if (removed)
            Changed();
        return removed;
    }

    public new void RemoveAt(int index)
    {
        base.RemoveAt(index);
        Changed();
    }

    private void Changed()
    {
        if (m_onChange != null)
            m_onChange();
    }
}
