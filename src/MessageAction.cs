using System;
using System.Collections.Generic;

/// <summary>
/// The connection as the game sees it: whether it is up and its key exchange done, sending a
/// message to a server module, and the messages that arrived, handed to the listeners on the main
/// thread (MessageReceive.MessageDequeue pumps them each frame).
/// </summary>
public static class MessageAction
{
    /// <summary>
    /// The module that the connection is logged into now (User.ModuleID keeps it up to date).
    /// </summary>
    public static string moduleID = string.Empty;

    private static NetSocketManager s_socket;
    private static volatile bool s_keyChangeCompleted;
    private static string s_sessionKey;
    private static bool s_checkConnect;
    private static readonly Queue<GameEventArgs> s_received = new Queue<GameEventArgs>();

    public static bool IsConnected()
    {
        return s_socket != null && s_socket.Connected;
    }

    public static bool IsKeyChangeCompleted()
    {
        return IsConnected() && s_keyChangeCompleted;
    }

    /// <summary>
    /// Whether a lost connection is to be noticed: from a completed key exchange until the game
    /// disconnects on purpose.
    /// </summary>
    public static bool IsCheckConnect()
    {
        return s_checkConnect;
    }

    internal static void OnConnected(NetSocketManager socket)
    {
        lock (s_received)
            s_received.Clear();
        s_socket = socket;
        s_keyChangeCompleted = false;
        s_sessionKey = Guid.NewGuid().ToString("N");
        socket.Send((int)MessageTypeID.C_KEY_EXCHANGE_REQUEST, string.Empty, s_sessionKey);
    }

    /// <summary>
    /// One try to connect again with the socket manager that was made before.
    /// </summary>
    public static bool Reconnect()
    {
        return s_socket != null && s_socket.StartClient();
    }

    public static void Disconnect()
    {
        s_checkConnect = false;
        s_keyChangeCompleted = false;
        if (s_socket != null)
            s_socket.Close();
    }

    public static bool sendMessage(int messageTypeID, object message, ModuleIDType mid, string gameTypeMID = "")
    {
        if (!IsKeyChangeCompleted())
            return false;
        return s_socket.Send(messageTypeID, ModuleOf(mid, gameTypeMID), message);
    }

    /// <summary>
    /// The server module a request goes to.
    /// </summary>
    private static string ModuleOf(ModuleIDType mid, string gameTypeMID)
    {
        switch (mid)
        {
            case ModuleIDType.LOBBY:
                return User.instance.LobbyModuleID;
            case ModuleIDType.GAME_TYPE_ONLY:
                return gameTypeMID;
            case ModuleIDType.CHAT_ONLY:
                return "chat";
            case ModuleIDType.HONBO:
                return "honbo";
            default:
                return string.IsNullOrEmpty(gameTypeMID) ? moduleID : gameTypeMID;
        }
    }

    /// <summary>
    /// Called on the socket's thread for each frame that arrives.
    /// </summary>
    internal static void OnReceive(int messageTypeID, object message)
    {
        if (messageTypeID == (int)MessageTypeID.S_KEY_EXCHANGE_RESPONSE)
        {
            s_keyChangeCompleted = s_sessionKey != null && s_sessionKey.Equals(message);
            s_checkConnect |= s_keyChangeCompleted;
            return;
        }
        lock (s_received)
            s_received.Enqueue(new GameEventArgs(messageTypeID, message));
    }

    /// <summary>
    /// Hands the next message that arrived to its listeners; false when none has. The main thread
    /// calls it each frame. A message ends the timeout of the request that it answers.
    /// </summary>
    public static bool DispatchNext()
    {
        GameEventArgs evt;
        lock (s_received)
        {
            if (s_received.Count == 0)
                return false;
            evt = s_received.Dequeue();
        }
        if (MessageHandler.instance != null)
            MessageHandler.instance.RemoveTimeoutCB((MessageTypeID)evt.messageId);
        GameEventManger.instance.dispatchEvent(evt);
        return true;
    }
}
