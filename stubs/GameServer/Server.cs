// The stand-in for the game's server: the game server itself. It listens on 127.0.0.1, takes the
// client's frames (NetSocketManager.EncodeFrame / ReadFrame: the message type id, the module and
// the message object in AMF3), answers the key exchange, and hands every other request to the
// handler that the area files (Accounts, Lobby, Bank, Chat, ...) register for its id. Handlers
// run one at a time under the world's lock and answer from the world's state. One line is
// printed per request: the request and the replies and notices it gave.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AMF;

namespace GameServer
{
    public delegate void Handler(Connection connection, object message);

    public class Server
    {
        public readonly World World = new World();

        private readonly Dictionary<MessageTypeID, Handler> m_handlers = new Dictionary<MessageTypeID, Handler>();
        private readonly List<Connection> m_connections = new List<Connection>();
        private TcpListener m_listener;
        private Platform m_platform;
        private int m_nextConnectionId;
        private List<string> m_trace;
        private static readonly object s_logLock = new object();

        public Server()
        {
            AMFClassRegistry.RegisterAssembly(typeof(MessageHandler).Assembly);
            Accounts.Register(this);
            Lobby.Register(this);
            Bank.Register(this);
            Deposit.Register(this);
            Chat.Register(this);
            Social.Register(this);
            Gifts.Register(this);
            Items.Register(this);
            Rewards.Register(this);
            Honbo.Register(this);
            Seats.Register(this);
            SpinZcjb.Register(this);
            SpinMagic.Register(this);
            SpinWarship.Register(this);
            SpinLnsn.Register(this);
            Xiang.Register(this);
            Fruit.Register(this);
            Halloween.Register(this);
            Baccarat.Register(this);
            Quanotra.Register(this);
            Mahjong.Register(this);
            Doggy.Register(this);
            Sgjs.Register(this);
            DebugCommands.Register(this);
        }

        /// <summary>
        /// The ports listened on: the ones asked for, or free ones when 0 was asked for.
        /// </summary>
        public int Port { get; private set; }

        public int WebPort
        {
            get { return m_platform.Port; }
        }

        public void On(MessageTypeID request, Handler handler)
        {
            m_handlers[request] = handler;
        }

        public void Start(int port, int webPort)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            m_platform = new Platform(World);
            m_platform.Start(webPort);
            Log("game server on 127.0.0.1:" + Port + ", account platform on http://127.0.0.1:" + m_platform.Port + "/");
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer.Accept" }.Start();
        }

        public void Stop()
        {
            if (m_listener != null)
                m_listener.Stop();
            m_listener = null;
            if (m_platform != null)
                m_platform.Stop();
            List<Connection> open;
            lock (m_connections)
                open = new List<Connection>(m_connections);
            foreach (Connection connection in open)
                connection.Close();
        }

        private void AcceptLoop()
        {
            TcpListener listener = m_listener;
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                Connection connection = new Connection(this, Interlocked.Increment(ref m_nextConnectionId), client);
                lock (m_connections)
                    m_connections.Add(connection);
                connection.Start();
            }
        }

        /// <summary>
        /// One frame from a client.
        /// </summary>
        internal void Dispatch(Connection connection, int messageTypeID, string module, object message)
        {
            MessageTypeID id = (MessageTypeID)messageTypeID;
            if (id == MessageTypeID.C_KEY_EXCHANGE_REQUEST)
            {
                lock (World)
                {
                    m_trace = new List<string>();
                    connection.KeyExchanged = true;
                    connection.Send(MessageTypeID.S_KEY_EXCHANGE_RESPONSE, message);
                    LogRequest(connection, id, m_trace);
                    m_trace = null;
                }
                return;
            }

            if (!connection.KeyExchanged)
            {
                LogRequest(connection, id, null, "refused: no key exchange yet");
                return;
            }

            Handler handler;
            if (!m_handlers.TryGetValue(id, out handler))
            {
                LogRequest(connection, id, null, "not answered: the stand-in has no handler for it");
                return;
            }

            lock (World)
            {
                m_trace = new List<string>();
                try
                {
                    handler(connection, message);
                    LogRequest(connection, id, m_trace);
                }
                catch (Exception e)
                {
                    LogRequest(connection, id, m_trace, "failed: " + e);
                }
                finally
                {
                    m_trace = null;
                }
            }
        }

        /// <summary>
        /// Called by a connection for each message it sends, so that the request's line names it.
        /// </summary>
        internal void Trace(Connection to, MessageTypeID id, Connection from)
        {
            if (m_trace == null)
                return;
            string entry = (int)id + " " + id;
            if (to != from)
                entry += " (to #" + to.Id + ")";
            m_trace.Add(entry);
        }

        /// <summary>
        /// A connection ended: its character goes offline.
        /// </summary>
        internal void Closed(Connection connection)
        {
            lock (m_connections)
                m_connections.Remove(connection);
            lock (World)
            {
                string who = connection.Describe();
                Accounts.Logout(connection);
                Log(who + " disconnected");
            }
        }

        private void LogRequest(Connection connection, MessageTypeID id, List<string> sent, string note = null)
        {
            StringBuilder line = new StringBuilder();
            line.Append(connection.Describe()).Append(' ').Append((int)id).Append(' ').Append(id);
            if (sent != null && sent.Count > 0)
                line.Append(" -> ").Append(string.Join(", ", sent));
            else if (note == null)
                line.Append(" -> (no reply)");
            if (note != null)
                line.Append(" ").Append(note);
            Log(line.ToString());
        }

        public static void Log(string line)
        {
            lock (s_logLock)
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
        }
    }
}
