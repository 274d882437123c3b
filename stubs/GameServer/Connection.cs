// The stand-in for the game's server: one client's connection. It reads the client's frames on a
// thread of its own and hands them to the server; it sends replies and notices as frames of the
// same form. It knows the account and the character logged in on it.
using System;
using System.IO;
using System.Net.Sockets;

namespace GameServer
{
    public class Connection
    {
        private readonly Server m_server;
        private readonly TcpClient m_client;
        private readonly NetworkStream m_stream;
        private readonly object m_sendLock = new object();
        private volatile bool m_closed;

        public readonly int Id;
        public bool KeyExchanged;

        /// <summary>
        /// The account logged in with its login code (C_PLAYER_LOGIN_ZONE_REQUEST).
        /// </summary>
        public Account Account;

        /// <summary>
        /// The character logged in on this connection.
        /// </summary>
        public Character Character;

        /// <summary>
        /// The zone that the character switches to and the code of its zone login.
        /// </summary>
        public string NextZone;
        public string ZoneCode;

        /// <summary>
        /// The client's clock at its last heartbeat (milliseconds), 0 before the first.
        /// </summary>
        public long LastHeartbeat;

        /// <summary>
        /// Whether the client said it went to the background.
        /// </summary>
        public bool InBackground;

        public Connection(Server server, int id, TcpClient client)
        {
            m_server = server;
            Id = id;
            m_client = client;
            m_stream = client.GetStream();
        }

        public Server Server
        {
            get { return m_server; }
        }

        public World World
        {
            get { return m_server.World; }
        }

        internal void Start()
        {
            new System.Threading.Thread(ReadLoop) { IsBackground = true, Name = "GameServer.Connection" + Id }.Start();
        }

        private void ReadLoop()
        {
            try
            {
                int messageTypeID;
                string module;
                object message;
                while (NetSocketManager.ReadFrame(m_stream, out messageTypeID, out module, out message))
                    m_server.Dispatch(this, messageTypeID, module, message);
            }
            catch (IOException)
            {
                // The client dropped the connection.
            }
            catch (Exception e)
            {
                if (!m_closed)
                    Server.Log(Describe() + " read failed: " + e);
            }
            Close();
        }

        /// <summary>
        /// Sends one message to this client.
        /// </summary>
        public void Send(MessageTypeID id, object message)
        {
            Send(id, message, this);
        }

        /// <summary>
        /// Sends one message to this client while answering a request of the from connection
        /// (the request's log line names it).
        /// </summary>
        public void Send(MessageTypeID id, object message, Connection from)
        {
            if (m_closed)
                return;
            byte[] frame = NetSocketManager.EncodeFrame((int)id, string.Empty, message);
            m_server.Trace(this, id, from);
            bool sent = false;
            lock (m_sendLock)
            {
                if (m_closed)
                    return;
                try
                {
                    m_stream.Write(frame, 0, frame.Length);
                    sent = true;
                }
                catch (IOException)
                {
                    // The client is gone; the connection closes below.
                }
            }
            if (!sent)
                Close();
        }

        public void Close()
        {
            lock (m_sendLock)
            {
                if (m_closed)
                    return;
                m_closed = true;
                m_client.Close();
            }
            m_server.Closed(this);
        }

        public bool IsClosed
        {
            get { return m_closed; }
        }

        /// <summary>
        /// "#n" with the account and character logged in, for the log.
        /// </summary>
        public string Describe()
        {
            string text = "#" + Id;
            if (Account != null)
                text += " " + Account.Name;
            if (Character != null)
                text += "/" + Character.Name;
            return text;
        }
    }
}
