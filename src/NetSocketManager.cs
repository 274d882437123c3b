using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using AMF;

/// <summary>
/// The TCP connection to the game server at the address the settings give
/// (UtilityConfig.SERVER_HOST / SERVER_PORT). A frame is a 4-byte big-endian length, then three
/// AMF3 values: the message type id, the module the message goes to, and the message object.
/// Frames are read on a thread of their own and handed to MessageAction.
/// </summary>
public class NetSocketManager
{
    private TcpClient m_client;
    private NetworkStream m_stream;
    private Thread m_receiveThread;
    private readonly object m_sendLock = new object();

    public NetSocketManager(MessageHandler handler)
    {
        AMFClassRegistry.RegisterAssembly(typeof(NetSocketManager).Assembly);
        StartClient();
    }

    public bool Connected
    {
        get { return m_client != null && m_client.Connected; }
    }

    /// <summary>
    /// Connects (dropping any earlier connection) and starts the key exchange; returns whether the
    /// server was reached.
    /// </summary>
    public bool StartClient()
    {
        Close();
        TcpClient client = new TcpClient();
        try
        {
            if (!client.ConnectAsync(UtilityConfig.SERVER_HOST, UtilityConfig.SERVER_PORT).Wait(TimeSpan.FromSeconds(UtilityConfig.SOCKET_TIMEOUT)))
                throw new TimeoutException("connect timed out");
        }
        catch (Exception e)
        {
            client.Close();
            Debuger.LogError("Socket connect to " + UtilityConfig.SERVER_HOST + ":" + UtilityConfig.SERVER_PORT + " failed: " + e.GetBaseException().Message);
            return false;
        }

        m_client = client;
        m_stream = client.GetStream();
        m_receiveThread = new Thread(ReceiveLoop) { IsBackground = true, Name = "NetSocketManager" };
        m_receiveThread.Start(client);
        MessageAction.OnConnected(this);
        return true;
    }

    public bool Send(int messageTypeID, string module, object message)
    {
        byte[] frame = EncodeFrame(messageTypeID, module, message);
        lock (m_sendLock)
        {
            try
            {
                m_stream.Write(frame, 0, frame.Length);
                return true;
            }
            catch (Exception e)
            {
                Debuger.LogError("Socket send failed: " + e.Message);
                Close();
                return false;
            }
        }
    }

    public void Close()
    {
        TcpClient client = m_client;
        m_client = null;
        m_stream = null;
        if (client != null)
            client.Close();
    }

    private void ReceiveLoop(object state)
    {
        TcpClient client = (TcpClient)state;
        try
        {
            NetworkStream stream = client.GetStream();
            int messageTypeID;
            string module;
            object message;
            while (ReadFrame(stream, out messageTypeID, out module, out message))
                MessageAction.OnReceive(messageTypeID, message);
        }
        catch (Exception e)
        {
            if (client == m_client)
                Debuger.LogError("Socket receive failed: " + e.Message);
        }
        // The server closed the connection, or it broke: IsConnected now says so.
        if (client == m_client)
            Close();
    }

    public static byte[] EncodeFrame(int messageTypeID, string module, object message)
    {
        MemoryStream body = new MemoryStream();
        AMF3Writer writer = new AMF3Writer(body);
        writer.WriteValue(messageTypeID);
        writer.WriteValue(module ?? string.Empty);
        writer.WriteValue(message);
        byte[] frame = new byte[4 + body.Length];
        int length = (int)body.Length;
        frame[0] = (byte)(length >> 24);
        frame[1] = (byte)(length >> 16);
        frame[2] = (byte)(length >> 8);
        frame[3] = (byte)length;
        body.Position = 0;
        body.Read(frame, 4, length);
        return frame;
    }

    /// <summary>
    /// Reads one frame; false when the stream ended before a new frame began.
    /// </summary>
    public static bool ReadFrame(Stream stream, out int messageTypeID, out string module, out object message)
    {
        messageTypeID = 0;
        module = null;
        message = null;
        byte[] header = new byte[4];
        if (!ReadFully(stream, header, true))
            return false;
        int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
        byte[] body = new byte[length];
        ReadFully(stream, body, false);
        AMF3Reader reader = new AMF3Reader(new MemoryStream(body));
        messageTypeID = Convert.ToInt32(reader.ReadValue());
        module = (string)reader.ReadValue();
        message = reader.ReadValue();
        return true;
    }

    private static bool ReadFully(Stream stream, byte[] buffer, bool endAllowed)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n <= 0)
            {
                if (read == 0 && endAllowed)
                    return false;
                throw new EndOfStreamException("connection closed inside a frame");
            }
            read += n;
        }
        return true;
    }
}
