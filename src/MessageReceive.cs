using System.Collections.Generic;

/// <summary>
/// The reply callbacks that MessageHandler.send registers: a callback waits for one reply id and
/// runs once, on the main thread; a broadcast callback runs for every message of its id until it
/// is removed.
/// </summary>
public class MessageReceive : MessageReceiveBase
{
    private class Listener
    {
        public VoidDelegate callback;
        public bool broadcast;
    }

    private readonly Dictionary<MessageTypeID, List<Listener>> m_listeners = new Dictionary<MessageTypeID, List<Listener>>();
    private readonly Queue<GameEventArgs> m_queue = new Queue<GameEventArgs>();

    public void addEventListener(MessageTypeID msgTypeIDSend, MessageTypeID msgTypeIDReceive, VoidDelegate callback)
    {
        Add(msgTypeIDReceive, new Listener { callback = callback });
    }

    /// <summary>
    /// Sets the one broadcast callback of this id, replacing an earlier one.
    /// </summary>
    public void UpdateEventListenerForBroadcast(MessageTypeID msgTypeIDReceive, VoidDelegate callback)
    {
        lock (m_listeners)
        {
            List<Listener> list;
            if (m_listeners.TryGetValue(msgTypeIDReceive, out list))
                list.RemoveAll(l => l.broadcast);
        }
        Add(msgTypeIDReceive, new Listener { callback = callback, broadcast = true });
    }

    private void Add(MessageTypeID id, Listener listener)
    {
        lock (m_listeners)
        {
            List<Listener> list;
            if (!m_listeners.TryGetValue(id, out list))
            {
                list = new List<Listener>();
                m_listeners.Add(id, list);
                addEventListener(id, this);
            }
            list.Add(listener);
        }
    }

    public void removeEventListener(MessageTypeID msgTypeIDReceive)
    {
        lock (m_listeners)
        {
            if (m_listeners.Remove(msgTypeIDReceive))
                removeEventListener(msgTypeIDReceive, this);
        }
    }

    public void removeAllEventListener()
    {
        lock (m_listeners)
        {
            foreach (MessageTypeID id in m_listeners.Keys)
                removeEventListener(id, this);
            m_listeners.Clear();
        }
        lock (m_queue)
            m_queue.Clear();
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        lock (m_queue)
            m_queue.Enqueue(evt);
        return true;
    }

    /// <summary>
    /// Hands on the messages that arrived and runs their callbacks; MessageHandler.Update calls it
    /// each frame. A message's callbacks run before the next message goes to its listeners, so that
    /// what a reply makes (the lobby's chat window, on the zone login) hears what follows it.
    /// </summary>
    public void MessageDequeue()
    {
        do
        {
            RunCallbacks();
        } while (MessageAction.DispatchNext());
    }

    private void RunCallbacks()
    {
        while (true)
        {
            GameEventArgs evt;
            lock (m_queue)
            {
                if (m_queue.Count == 0)
                    return;
                evt = m_queue.Dequeue();
            }
            MessageTypeID id = (MessageTypeID)evt.messageId;
            List<Listener> called;
            lock (m_listeners)
            {
                List<Listener> list;
                if (!m_listeners.TryGetValue(id, out list))
                    continue;
                called = new List<Listener>(list);
                list.RemoveAll(l => !l.broadcast);
                if (list.Count == 0)
                {
                    m_listeners.Remove(id);
                    removeEventListener(id, this);
                }
            }
            foreach (Listener listener in called)
            {
                if (listener.callback != null)
                    listener.callback(evt.data);
            }
        }
    }
}
