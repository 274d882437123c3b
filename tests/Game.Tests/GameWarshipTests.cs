using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AMF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameWarshipTests
{
	const int Scatter = 21;

	static AnimationCurve Step(float seconds)
	{
		return new AnimationCurve(new Keyframe(0, 0), new Keyframe(seconds, 1));
	}

	static WarshipSlotMachine Machine()
	{
		TestScene.Open();
		return TestScene.Make<WarshipSlotMachine>(w =>
		{
			TestScene.Link(ref w.gamemain.slotMachine, w);
			Fill(w);
		});
	}

	/// <summary>What the prefab holds: five reels of seven cells, the scatter effects, the symbols, the curves, both farms on the top rows.</summary>
	static void Fill(WarshipSlotMachine w)
	{
		TestScene.Link(ref w.gamemain.lines.slotMachine, w);
		w.gamemain.farms = new[] { w.transform.Find("Farm0").GetComponent<Warship_DragFarm>(), w.transform.Find("Farm1").GetComponent<Warship_DragFarm>() };
		foreach (Warship_DragFarm farm in w.gamemain.farms)
			TestScene.Link(ref farm.m_GameMain, w.gamemain);
		TestScene.Link(ref w.gamemain.farms[0].Other_DragFarm, w.gamemain.farms[1]);
		TestScene.Link(ref w.gamemain.farms[1].Other_DragFarm, w.gamemain.farms[0]);
		w.slotMachine.slots = new CurveSlotMachine.Slot[5];
		w.Scatters = new Warship_Scatter[5];
		for (int i = 0; i < 5; i++)
		{
			Transform column = w.slotMachine.transform.Find("Reel" + i);
			TestScene.Children<Image>(column, 7);
			GridLayoutGroup grid = column.GetComponent<GridLayoutGroup>();
			grid.cellSize = new Vector2(100, 100);
			w.slotMachine.slots[i] = new CurveSlotMachine.Slot { rectTransform = (RectTransform)column, gridLayoutGroup = grid };
			w.Scatters[i] = w.transform.Find("Scatter" + i).GetComponent<Warship_Scatter>();
			w.Scatters[i].SymbolEffects = TestScene.Children<Warship_symbolEffect>(w.Scatters[i].m_Parent.transform, 30, "Effect");
		}
		w.symbols = new Sprite[15];
		for (int i = 0; i < w.symbols.Length; i++)
			w.symbols[i] = (Sprite)Placeholder.Asset(typeof(Sprite), "symbol" + i);
		w.loop = w.listenCurve = Step(0.05f);
		w.stop = Step(0.1f);
	}

	/// <summary>Seconds from the result to the last reel's stop.</summary>
	static float Spin(WarshipSlotMachine machine, List<int> symbols)
	{
		bool ended = false;
		machine.Spin(() => ended = true, out Action<Stack<int>[]> setResult, out Action allStop);
		TestScene.Run(0.5f);
		float start = Time.time;
		setResult(WarshipGameMain.ToReels(symbols));
		TestScene.Run(30f, () => ended);
		Assert.True(ended);
		return Time.time - start;
	}

	static List<int> Screen(params int[] scatterCells)
	{
		List<int> symbols = new List<int>();
		for (int i = 0; i < 30; i++)
			symbols.Add(1 + i % 11);
		foreach (int cell in scatterCells)
			symbols[cell] = Scatter;
		return symbols;
	}

	[Fact]
	public void TheReelsLandOnTheResultTopFirstAndTwoScattersInAFarmKeepTheLaterReelsSpinningLonger()
	{
		WarshipSlotMachine machine = Machine();
		float plain = Spin(machine, Screen(0));
		Assert.InRange(plain, 4f, 6f);
		// Reel 1 shows its six symbols below the cell that came in last; 12 to 19 show as symbol 0.
		Transform reel = machine.slotMachine.slots[1].rectTransform;
		for (int row = 0; row < 6; row++)
			Assert.Same(machine.symbols[Screen(0)[6 + row]], reel.GetChild(row + 1).GetComponent<Image>().sprite);

		// Scatters in the left farm (rows 0 to 2) on reels 0 and 1: reels 2, 3 and 4 wait 2, 4 and 6 seconds more.
		float suspense = Spin(machine, Screen(1, 8));
		Assert.InRange(suspense - plain, 5.5f, 6.5f);
		// A scatter below the farm's rows counts for nothing.
		Assert.InRange(Spin(machine, Screen(1, 10)) - plain, -0.5f, 0.5f);
		TestScene.Close(machine);
	}

	[Fact]
	public void AutoPlayOfTwoRoundsAsksTheServerForTwoSpins()
	{
		TestScene.Open();
		TestScene.EnterLobby();
		User.instance.userData.Money = User.instance.userData.TrialCoin = 100000;
		using (SpinServer server = new SpinServer())
		{
			WarshipGameMain game = TestScene.Make<WarshipGameMain>(g =>
			{
				TestScene.Link(ref g.slotMachine.gamemain, g);
				Fill(g.slotMachine);
				foreach (string gears in new[] { "start", "autoplay" })
				{
					GearsGameObject stateGears = g.slotMenu.transform.Find(gears).GetComponent<GearsGameObject>();
					stateGears.array = new[] { new GameObject("Idle"), new GameObject("On"), new GameObject("Score"), new GameObject("Count") };
				}
			});
			game.slotMenu.transform.Find("bet").GetComponent<Button>().onClick.Invoke();
			game.slotMenu.transform.Find("autoplaySet").GetComponent<Button>().onClick.Invoke();
			AutoPlayUI ui = UIManager.instance.GetUI<AutoPlayUI>();
			ui.SetAutoRound("2");
			ui.GetUIComponent<Button>("StartBtn").onClick.Invoke();

			// The replies come in real time: frames run with a pause until the rounds are over.
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			while ((game.slotMenu.isAutoPlay || game.isPlaying) && clock.ElapsedMilliseconds < 20000)
			{
				PlayerLoop.Frame(0.1f);
				Thread.Sleep(1);
			}
			TestScene.Run(1f);
			Assert.False(game.isPlaying);
			Assert.Equal(2, server.Spins);
			TestScene.Close(game);
		}
	}

	/// <summary>The game server on this machine, as far as a Warship seat needs it: it takes the connection and answers each spin with a screen that wins nothing.</summary>
	sealed class SpinServer : IDisposable
	{
		readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
		readonly string m_Host = UtilityConfig.SERVER_HOST;
		readonly int m_Port = UtilityConfig.SERVER_PORT;
		TcpClient m_Client;
		public volatile int Spins;

		public SpinServer()
		{
			m_Listener.Start();
			UtilityConfig.SERVER_HOST = "127.0.0.1";
			UtilityConfig.SERVER_PORT = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
			MessageHandler.instance.SocketConnectServer();
			m_Client = m_Listener.AcceptTcpClient();
			new Thread(Answer) { IsBackground = true }.Start();
			for (int i = 0; i < 500 && !MessageAction.IsKeyChangeCompleted(); i++)
				Thread.Sleep(10);
			Assert.True(MessageAction.IsKeyChangeCompleted());
		}

		void Answer()
		{
			NetworkStream stream = m_Client.GetStream();
			AMFObject reply = new AMFObject { ["errorCode"] = (int)MessageErrorCode.SUCCESS, ["symbol"] = new System.Collections.ArrayList(Screen()), ["winLines"] = new System.Collections.ArrayList() };
			try
			{
				while (NetSocketManager.ReadFrame(stream, out int id, out string module, out object message))
				{
					if (id == (int)MessageTypeID.C_KEY_EXCHANGE_REQUEST)
						Write(stream, MessageTypeID.S_KEY_EXCHANGE_RESPONSE, message);
					if (id == (int)MessageTypeID.C_WARSHIP_SPIN)
					{
						Spins++;
						Write(stream, MessageTypeID.S_WARSHIP_SPIN, AMFConvert.ChangeType(reply, typeof(SWARSHIPSpinResponse)));
					}
				}
			}
			catch (Exception) { }
		}

		static void Write(NetworkStream stream, MessageTypeID id, object message)
		{
			byte[] frame = NetSocketManager.EncodeFrame((int)id, string.Empty, message);
			stream.Write(frame, 0, frame.Length);
		}

		public void Dispose()
		{
			MessageAction.Disconnect();
			m_Client.Close();
			m_Listener.Stop();
			UtilityConfig.SERVER_HOST = m_Host;
			UtilityConfig.SERVER_PORT = m_Port;
		}
	}
}
