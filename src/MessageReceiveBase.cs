/// <summary>
/// Base of everything that listens for server messages (stages, screens, MessageReceive): it
/// registers itself with GameEventManger for a message id, and the network hands each arriving
/// message to HandleEvent, possibly off the main thread.
/// </summary>
public abstract class MessageReceiveBase : IEventListener
{
    public string moduleID { set; get; }

    /// <summary>
    /// Returns true when the event was handled; a listener that overrides nothing handles none.
    /// </summary>
    public virtual bool HandleEvent(GameEventArgs evt)
    {
        return false;
    }

    public void addEventListener(MessageTypeID id, IEventListener listener)
    {
        GameEventManger.instance.addEventListener((int)id, listener);
    }

    public void removeEventListener(MessageTypeID id, IEventListener listener)
    {
        GameEventManger.instance.removeEventListener((int)id, listener);
    }
}
