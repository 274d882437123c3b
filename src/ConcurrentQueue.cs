/*
 * Wraps a Queue<T> so every access holds the queue's SyncRoot lock. TryDequeue returns false with
 * default(T) when the queue is empty instead of throwing.
 */
using System.Collections.Generic;
using System.Collections;

public class ConcurrentQueue<T>
{
    private Queue<T> m_queue;
    private object lockObject;

    public ConcurrentQueue()
    {
        m_queue = new Queue<T>();
        lockObject = ((ICollection)m_queue).SyncRoot;
    }

    /// <summary>
    /// Only a snapshot: another thread may change it before the caller acts on it.
    /// </summary>
    public int Count
    {
        get
        {
            lock (lockObject)
            {
                return m_queue.Count;
            }
        }
    }

    public void Enqueue(T t)
    {
        lock (lockObject)
        {
            m_queue.Enqueue(t);
        }
    }

    public bool TryDequeue(out T t)
    {
        t = default(T);

        lock (lockObject)
        {
            if (m_queue.Count > 0)
            {
                t = m_queue.Dequeue();
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}
