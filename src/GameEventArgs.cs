using System;

/// <summary>
/// One server message as the listeners get it: its message id (a MessageTypeID value) and the
/// message object.
/// </summary>
public class GameEventArgs : EventArgs
{
    public int messageId;
    public object data;

    public GameEventArgs(int messageId, object data)
    {
        this.messageId = messageId;
        this.data = data;
    }
}
