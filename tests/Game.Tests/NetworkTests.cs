/*
 * Tests the client's messaging against LoopbackServer, a real TCP listener on the loopback address
 * that the game's server settings point to while a test runs. Tests send through MessageHandler,
 * read the request frames on the server end, write replies, and pump frames with FramesUntil until
 * callbacks run. They also cover timeouts and dropping late replies, refusal before the key
 * exchange and after a disconnect, the server dropping the connection, and the frame format's
 * end-of-stream rules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class NetworkTests : SceneTests
{
	/// <summary>
	/// Created per test, so each test gets its own port and redirected settings.
	/// </summary>
	readonly LoopbackServer m_Server = new LoopbackServer();

	public NetworkTests()
	{
		UIManager.instance.SetWaitingUIshow(false);
	}

	public override void Dispose()
	{
		// The server goes first: it disconnects MessageAction and restores the host and port
		// before the base teardown runs.
		m_Server.Dispose();
		base.Dispose();
	}

	/// <summary>Runs frames that take no time (so no timeout moves on) until the condition holds.</summary>
	static void FramesUntil(Func<bool> condition)
	{
		// Frames advance no game time, so a request's timeout never fires here; the wall clock
		// caps the wait at 5 seconds.
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition())
		{
			Assert.True(clock.ElapsedMilliseconds < 5000, "timed out");
			// The short sleep gives the socket side time to deliver bytes between frames.
			Thread.Sleep(5);
			PlayerLoop.Frame(0f);
			// UI updates run with the frame so overlays show and hide as they would in play.
			UIManager.instance.Update(0f);   // as GameMain.Update does each frame
		}
	}

	[Fact]
	public void ARequestReachesTheServerAndItsReplyReachesItsCallback()
	{
		m_Server.Connect();
		WaitingUI waiting = UIManager.instance.InitUIUnit<WaitingUI>();
		GUID guid = new GUID { firstId = 7, secId = 8, lastId = 300000000 };
		object reply = null;
		// send returns true when the request went out.
		Assert.True(MessageHandler.instance.send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT,
			new CPlayerLoginZoneRequest(guid, "code"), r => reply = r, null, true));

		CPlayerLoginZoneRequest request = (CPlayerLoginZoneRequest)m_Server.Read(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST);
		// The GUID's text is its three ids joined by "|".
		Assert.Equal("7|8|300000000", request.getUserId().ToString());
		Assert.Equal("code", request.getVerifyCode());
		// The waiting overlay must be up while the reply is pending.
		FramesUntil(() => !waiting.IsHide());   // the overlay is up while the request waits

		SSimplePlayer player = new SSimplePlayer();
		player.setGuid(guid);
		player.setAccountId(guid);
		player.setName("玩家");
		ItemField item = new ItemField();
		item.setItemId("card");
		item.setCount(3);
		player.setItemFields(new List<ItemField> { item });
		SPlayerLoginZoneResult result = new SPlayerLoginZoneResult();
		result.setResult((int)MessageErrorCode.SUCCESS);
		result.setServerTime(1765700000123L);
		result.setPlayer(player);
		// The reply is written straight to the socket, with no frames pumped, so the callback runs
		// only in FramesUntil.
		m_Server.Write(MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, result);

		FramesUntil(() => reply != null);
		SPlayerLoginZoneResult got = (SPlayerLoginZoneResult)reply;
		Assert.Equal(1765700000123L, got.getServerTime());
		Assert.Equal("玩家", got.getPlayer().getName());
		Assert.Equal("7|8|300000000", got.getPlayer().getGuid().ToString());
		// Guid and account id were set from one object, and after decoding they are still one
		// instance.
		Assert.Same(got.getPlayer().getGuid(), got.getPlayer().getAccountId());
		Assert.Equal("card", got.getPlayer().getItemFields()[0].getItemId());
		Assert.Equal(3, got.getPlayer().getItemFields()[0].getCount());
		// The reply ended the request's wait.
		Assert.False(MessageHandler.instance.IsInMessageType(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST));
		// The overlay hides once nothing waits.
		FramesUntil(() => waiting.IsHide());
	}

	[Fact]
	public void ARequestWithNoReplyTimesOutAndALateReplyIsDropped()
	{
		m_Server.Connect();
		object reply = null;
		object timedOut = null;
		// A timeout of 1 second, with a timeout callback.
		MessageHandler.instance.send(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT,
			new CPlayerLoginZoneRequest(null, "code"), r => reply = r, r => timedOut = r, false, ModuleIDType.DYNAMIC, "", TimeoutState.TIMEOUT_NONE, 1f);
		m_Server.Read(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST);

		// 0.6 seconds is under the timeout; the second 0.6 brings it to 1.2, past 1, so the
		// timeout callback gets the original request.
		PlayerLoop.Frame(0.6f);
		Assert.Null(timedOut);
		PlayerLoop.Frame(0.6f);
		Assert.Equal("code", ((CPlayerLoginZoneRequest)timedOut).getVerifyCode());
		// The timeout also puts up the message box with the timeout text.
		MessageBoxUI box = UIManager.instance.GetUI<MessageBoxUI>();
		Assert.False(box.IsHide());
		Assert.Equal("連線逾時，請稍後再試\n(MSG:1002001)", TestScene.Text(box, "System/Window_OK/Text"));

		bool after = false;
		MessageHandler.instance.AddBoradcastListener(MessageTypeID.S_PERIOD_SYNC_INFO, r => after = true);
		// A late reply, then a broadcast behind it on the same stream. Once the broadcast has
		// arrived, the reply before it has been handled, and it must not reach the callback.
		m_Server.Write(MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, new SPlayerLoginZoneResult());
		m_Server.Write(MessageTypeID.S_PERIOD_SYNC_INFO, 0);   // a message after it, to know that it came
		FramesUntil(() => after);
		MessageHandler.instance.RemoveBoradcastListener(MessageTypeID.S_PERIOD_SYNC_INFO);
		Assert.Null(reply);
	}

	[Fact]
	public void ASendIsRefusedUntilTheKeyExchangeIsDoneAndWhileDisconnected()
	{
		bool answered = false;
		// Connected, but the key exchange is not answered yet, so a send is refused.
		MessageHandler.instance.SocketConnectServer();
		m_Server.Accept();
		object key = m_Server.Read(MessageTypeID.C_KEY_EXCHANGE_REQUEST);
		Assert.True(MessageAction.IsConnected());
		Assert.False(MessageHandler.instance.send(MessageTypeID.C_GET_OP_ID_REQUEST, MessageTypeID.S_GET_OP_ID_RESPONSE, null, r => answered = true, r => answered = true));

		// Echoing the client's key data back completes the exchange.
		m_Server.Write(MessageTypeID.S_KEY_EXCHANGE_RESPONSE, key);
		FramesUntil(MessageAction.IsKeyChangeCompleted);
		// After a disconnect, sends are refused again.
		MessageAction.Disconnect();
		Assert.False(MessageHandler.instance.send(MessageTypeID.C_GET_OP_ID_REQUEST, MessageTypeID.S_GET_OP_ID_RESPONSE, null, r => answered = true, r => answered = true));

		// Nothing was sent, and nothing waits for a reply or a timeout.
		Assert.False(MessageHandler.instance.IsInMessageType(MessageTypeID.C_GET_OP_ID_REQUEST));
		// A frame longer than the socket timeout would have fired any pending timeout.
		PlayerLoop.Frame(UtilityConfig.SOCKET_TIMEOUT + 1f);
		Assert.False(answered);
		// Nothing reached the server after the key exchange request before the game closed the
		// socket.
		Assert.Equal(0, m_Server.ReadToEnd());
	}

	[Fact]
	public void AConnectionThatTheServerDropsShowsTheDisconnectBoxThatLeadsBackToLogin()
	{
		// Starts at the login stage so the disconnect box has a stage to return to.
		StageManager.instance.init();
		StageManager.instance.changeStage(StageType.STAGE_LOGIN);
		m_Server.Connect();
		// A request is left pending when the server drops the connection.
		MessageHandler.instance.send(MessageTypeID.C_GET_OP_ID_REQUEST, MessageTypeID.S_GET_OP_ID_RESPONSE, null, r => { });

		m_Server.Drop();
		MessageBoxUI box = UIManager.instance.GetUI<MessageBoxUI>();
		FramesUntil(() => !box.IsHide());
		Assert.Equal("與伺服器連線中斷，請重新登入", TestScene.Text(box, "System/Window_Disconnect_OK/Text"));
		// The disconnect cleared the pending request, so no timeout box follows.
		Assert.False(MessageHandler.instance.IsInMessageType(MessageTypeID.C_GET_OP_ID_REQUEST));   // no timeout box over it

		// OK on the disconnect box clears the disconnect state and shows the login screen.
		TestScene.Click(box.GetUIComponent<GameObject>("System/Window_Disconnect_OK/OKBtn"));
		Assert.False(MessageHandler.instance.IsDisconnect);
		Assert.False(MessageAction.IsCheckConnect());
		Assert.Equal(StageType.STAGE_LOGIN, StageManager.instance.getNowStageType());
		Assert.True(UIManager.instance.IsUIExistAndActive<LoginUI>());
	}

	[Fact]
	public void AStreamEndsBetweenFramesAndAFrameCutShortIsAnError()
	{
		// One frame holding a message type, a module name and an integer body of 5000.
		byte[] frame = NetSocketManager.EncodeFrame((int)MessageTypeID.S_PERIOD_SYNC_INFO, "lobby", 5000);
		int id;
		string module;
		object message;

		MemoryStream whole = new MemoryStream(frame);
		// The first read decodes the frame whole; the second read, at a clean end between frames,
		// returns false.
		Assert.True(NetSocketManager.ReadFrame(whole, out id, out module, out message));
		Assert.Equal((MessageTypeID.S_PERIOD_SYNC_INFO, "lobby", (object)5000), ((MessageTypeID)id, module, message));
		Assert.False(NetSocketManager.ReadFrame(whole, out id, out module, out message));

		// Cut by one byte, the frame ends mid-way, and reading it throws instead of returning
		// false.
		MemoryStream cut = new MemoryStream(frame, 0, frame.Length - 1);
		Assert.Throws<EndOfStreamException>(() => NetSocketManager.ReadFrame(cut, out id, out module, out message));
	}
}

/// <summary>
/// The test's end of the connection: a listener on the loopback that the settings point the game
/// at while the test runs, reading and writing frames as the server does.
/// </summary>
sealed class LoopbackServer : IDisposable
{
	/// <summary>
	/// Port 0 lets the system pick a free port, which the constructor gives to the settings.
	/// </summary>
	readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
	/// <summary>
	/// Field initialisers run before the constructor body, so these keep the settings as they were,
	/// for Dispose to put back.
	/// </summary>
	readonly string m_Host = UtilityConfig.SERVER_HOST;
	readonly int m_Port = UtilityConfig.SERVER_PORT;
	TcpClient m_Client;
	NetworkStream m_Stream;

	public LoopbackServer()
	{
		m_Listener.Start();
		UtilityConfig.SERVER_HOST = "127.0.0.1";
		UtilityConfig.SERVER_PORT = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
	}

	public void Accept()
	{
		// Waits up to 5 seconds for the game's socket to connect.
		Task<TcpClient> accept = m_Listener.AcceptTcpClientAsync();
		Assert.True(accept.Wait(5000), "the game did not connect");
		m_Client = accept.Result;
		m_Stream = m_Client.GetStream();
		// Reads give up after 5 seconds instead of blocking the test.
		m_Stream.ReadTimeout = 5000;
	}

	/// <summary>Connects the game's MessageHandler and answers its key exchange.</summary>
	public void Connect()
	{
		MessageHandler.instance.SocketConnectServer();
		Accept();
		// Answers the key exchange by echoing the request's own data.
		Write(MessageTypeID.S_KEY_EXCHANGE_RESPONSE, Read(MessageTypeID.C_KEY_EXCHANGE_REQUEST));
		// Completion is polled on the wall clock without frames, so it happens on the socket side.
		Stopwatch clock = Stopwatch.StartNew();
		while (!MessageAction.IsKeyChangeCompleted())
		{
			Assert.True(clock.ElapsedMilliseconds < 5000, "no key exchange");
			Thread.Sleep(5);
		}
	}

	public object Read(MessageTypeID expected)
	{
		int id;
		string module;
		object message;
		// A read must yield a whole frame of the expected type.
		Assert.True(NetSocketManager.ReadFrame(m_Stream, out id, out module, out message));
		Assert.Equal(expected, (MessageTypeID)id);
		return message;
	}

	public void Write(MessageTypeID id, object message)
	{
		// Server frames carry an empty module name.
		byte[] frame = NetSocketManager.EncodeFrame((int)id, string.Empty, message);
		m_Stream.Write(frame, 0, frame.Length);
	}

	/// <summary>The number of bytes that came before the game closed its end.</summary>
	public int ReadToEnd()
	{
		MemoryStream rest = new MemoryStream();
		// CopyTo reads until the game closes its end, or fails at the read timeout.
		m_Stream.CopyTo(rest);
		return (int)rest.Length;
	}

	public void Drop()
	{
		// Closing the client end makes the game see the server drop it.
		m_Client.Close();
	}

	public void Dispose()
	{
		// Disconnects the game before closing the server end, then puts the settings back.
		MessageAction.Disconnect();
		if (m_Client != null) m_Client.Close();
		m_Listener.Stop();
		UtilityConfig.SERVER_HOST = m_Host;
		UtilityConfig.SERVER_PORT = m_Port;
	}
}
