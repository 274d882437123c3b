using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using GameServer;

/// <summary>
/// Another player in the lobby: a plain client of the game's own frames (NetSocketManager) on a
/// connection of its own, its character logged in with a login code given to its account on the
/// server; it keeps what the server tells it.
/// </summary>
sealed class OtherPlayer : IDisposable
{
	readonly TcpClient m_Client;
	readonly NetworkStream m_Stream;
	readonly List<KeyValuePair<MessageTypeID, object>> m_Heard = new List<KeyValuePair<MessageTypeID, object>>();

	public OtherPlayer(Server server, GameServer.Character character)
	{
		string code = Guid.NewGuid().ToString("N");
		lock (server.World) character.Account.LoginCode = code;
		m_Client = new TcpClient("127.0.0.1", server.Port);
		m_Stream = m_Client.GetStream();
		new Thread(Read) { IsBackground = true }.Start();
		Send(MessageTypeID.C_KEY_EXCHANGE_REQUEST, code);
		Send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, new CPlayerLoginZoneRequest(character.Guid, code));
	}

	/// <summary>A request of this player's client.</summary>
	public void Send(MessageTypeID id, object message)
	{
		byte[] frame = NetSocketManager.EncodeFrame((int)id, string.Empty, message);
		m_Stream.Write(frame, 0, frame.Length);
	}

	void Read()
	{
		try
		{
			int id;
			string module;
			object message;
			while (NetSocketManager.ReadFrame(m_Stream, out id, out module, out message))
				lock (m_Heard) m_Heard.Add(new KeyValuePair<MessageTypeID, object>((MessageTypeID)id, message));
		}
		catch (IOException) { }
		catch (ObjectDisposedException) { }
	}

	/// <summary>Whether the server told it a message of this id that matches.</summary>
	public bool Heard<T>(MessageTypeID id, Func<T, bool> match)
	{
		lock (m_Heard) return m_Heard.Exists(m => m.Key == id && match((T)m.Value));
	}

	public void Dispose()
	{
		m_Client.Close();
	}
}
