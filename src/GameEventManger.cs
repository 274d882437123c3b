using System.Collections.Generic;

/// <summary>
/// The table of who listens for which message id. The network hands each arriving message to
/// dispatchEvent, possibly off the main thread, so every use of the table takes its lock.
/// </summary>
public class GameEventManger
{
    public static readonly Dictionary<int, List<IEventListener>> eventTable = new Dictionary<int, List<IEventListener>>();

    private static readonly GameEventManger m_instance = new GameEventManger();

    public static GameEventManger instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// A listener is kept once per message id, however often it is added.
    /// </summary>
    public void addEventListener(int messageId, IEventListener listener)
    {
        lock (eventTable)
        {
            List<IEventListener> listeners;
            if (!eventTable.TryGetValue(messageId, out listeners))
            {
                listeners = new List<IEventListener>();
                eventTable.Add(messageId, listeners);
            }
            if (!listeners.Contains(listener))
                listeners.Add(listener);
        }
    }

    public void removeEventListener(int messageId, IEventListener listener)
    {
        lock (eventTable)
        {
            List<IEventListener> listeners;
            if (eventTable.TryGetValue(messageId, out listeners))
            {
                listeners.Remove(listener);
                if (listeners.Count == 0)
                    eventTable.Remove(messageId);
            }
        }
    }

    public void removeAllEventListener()
    {
        lock (eventTable)
        {
            eventTable.Clear();
        }
    }

    /// <summary>
    /// Hands the message to every listener of its id, over a copy of the list, so a listener may
    /// add or remove listeners while it handles the message. Returns whether any handled it.
    /// </summary>
    public bool dispatchEvent(GameEventArgs evt)
    {
        IEventListener[] listeners;
        lock (eventTable)
        {
            List<IEventListener> list;
            if (!eventTable.TryGetValue(evt.messageId, out list))
                return false;
            listeners = list.ToArray();
        }

        bool handled = false;
        foreach (IEventListener listener in listeners)
        {
            if (listener.HandleEvent(evt))
                handled = true;
        }
        return handled;
    }

    /// <summary>
    /// The answer of a web request (P31RestKit.NetAsync.serverResponse): an error is logged, a
    /// result that carries a message goes to its listeners.
    /// </summary>
    public void ResponseCallback(string error, object result)
    {
        if (!string.IsNullOrEmpty(error))
        {
            Debuger.LogError("ResponseCallback error: " + error);
            return;
        }

        GameEventArgs evt = result as GameEventArgs;
        if (evt != null)
            dispatchEvent(evt);
    }
}
