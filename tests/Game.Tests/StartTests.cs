using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the start, run as a person runs them: the program's start scene (TestScene), GameMain
/// started on the player loop in real time, the host's TextScreen clicking and typing by the paths
/// that its show prints, against the server stand-in on free loopback ports.
/// </summary>
public partial class StartTests : SceneTests
{
	const string Password = "abc12345";
	static readonly Stopwatch s_Clock = Stopwatch.StartNew();
	static double s_LastFrame;
	static bool s_Started;
	readonly Server m_Server = new Server();
	readonly int m_Port = UtilityConfig.SERVER_PORT;
	readonly string m_Platform = UtilityConfig.PLAYER_PLATFORM_URL;

	public StartTests()
	{
		m_Server.Start(0, 0);
		UtilityConfig.SERVER_PORT = m_Server.Port;
		UtilityConfig.PLAYER_PLATFORM_URL = "http://127.0.0.1:" + m_Server.WebPort + "/";
		// GameMain starts once a run (the engine world is one); a later test enters the login
		// stage again as GameMain.Init enters it.
		GameMain.instance.enabled = true;
		if (s_Started)
		{
			LoginConfig.InitConfig();
			UIManager.instance.InitUIUnit<WaitingUI>();
			StageManager.instance.changeStage(StageType.STAGE_LOGIN);
		}
		s_Started = true;
		Until(() => UIManager.instance.IsUIExistAndActive<LoginUI>());
	}

	public override void Dispose()
	{
		MessageHandler.instance.SocketDisconnect_Form_EverySTAGE("the test ends");
		GameMain.instance.enabled = false;
		m_Server.Stop();
		UtilityConfig.SERVER_PORT = m_Port;
		UtilityConfig.PLAYER_PLATFORM_URL = m_Platform;
		base.Dispose();
	}

	/// <summary>One frame of the player loop that lasts as long as the real time since the last.</summary>
	static void Frame()
	{
		Thread.Sleep(2);
		double now = s_Clock.Elapsed.TotalSeconds;
		PlayerLoop.Frame((float)Math.Min(now - s_LastFrame, 0.25));
		s_LastFrame = now;
	}

	/// <summary>Runs frames until the condition holds; after 15 s the test fails with the screen.</summary>
	static void Until(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > 15)
			{
				TextWriter console = Console.Out;
				StringWriter screen = new StringWriter();
				Console.SetOut(screen);
				TextScreen.Show();
				Console.SetOut(console);
				Assert.Fail("timed out; the screen:\n" + screen);
			}
			Frame();
		}
	}

	/// <summary>A command of TextScreen, run a step a frame once its object is on the screen.</summary>
	static void Command(Func<IEnumerator> command)
	{
		IEnumerator steps = null;
		Until(() =>
		{
			try
			{
				steps = steps ?? command();
				return !steps.MoveNext();
			}
			catch (ArgumentException)
			{
				steps = null;
				return false;
			}
		});
	}

	static void Click(string path)
	{
		Command(() => TextScreen.Click(path));
	}

	static void Type(string path, string text)
	{
		Command(() => TextScreen.Type(path + " " + text));
	}

	/// <summary>The message box shows the string-table text of id; OK closes it.</summary>
	static void Refused(int id)
	{
		Until(() => TestScene.Message() == TestScene.Text(id));
		Click("Window_OK/OKBtn");
	}

	static void LogIn(string account, string password)
	{
		Type("LoginPage/Account_Input", account);
		Type("LoginPage/Password_Input", password);
		Click("LoginPage/LoginBtn");
	}

	/// <summary>Logs the account in and chooses its first character on the select screen.</summary>
	static void EnterLobby(string account)
	{
		LogIn(account, Password);
		Click("GridGroup/Grid1");
		Until(() => UIManager.instance.IsUIExistAndActive<MainStageUI>());
	}

	/// <summary>An account on the server, with a character of that name if one is given.</summary>
	GameServer.Character Account(string account, string character = null, decimal gold = 0)
	{
		lock (m_Server.World)
		{
			Account made = m_Server.World.AddAccount(account, Password);
			if (character == null) return null;
			GameServer.Character player = m_Server.World.AddCharacter(made, character, false, "head1");
			player.Level = 3;   // past the trial coins
			player.GoldCoin = gold;
			return player;
		}
	}

	bool Online(GameServer.Character character)
	{
		lock (m_Server.World) return character.IsOnline;
	}

	[Fact]
	public void LaunchBringsUpTheLoginScreenWithTheTextsOfTheStringTable()
	{
		LoginUI login = UIManager.instance.GetUI<LoginUI>();
		Assert.Equal(TestScene.Text(1102013), TestScene.Text(login, "LoginPage/Account_Input/Placeholder"));
		Assert.Equal(TestScene.Text(21923), TestScene.Text(login, "LoginPage/Password_Input/Placeholder"));
		Assert.Equal(TestScene.Text(1103001), TestScene.Text(login, "LoginPage/LoginBtn/Text"));
		Assert.Equal(TestScene.Text(1103002), TestScene.Text(login, "LoginPage/RegisterBtn/Text"));
		Assert.Equal(TestScene.Text(1103003), TestScene.Text(login, "LoginPage/ForgetBtn/Text"));
		Assert.False(UIManager.instance.IsUIExistAndActive<LoadingUI>());
	}

	[Fact]
	public void ANewAccountRegistersByPhoneAndLogsInButNotWithAnEmptyAccountOrAWrongPassword()
	{
		Click("LoginPage/RegisterBtn");
		Type("Register_Number_Input", "0912345678");
		Type("Phone_RegisterPage/Password_Setting_Input", Password);
		Type("Phone_RegisterPage/Password_Confirm_Input", Password);
		Click("SMSBtn");
		string code = null;
		Until(() => { lock (m_Server.World) return (code = m_Server.World.SmsCodes.Values.FirstOrDefault()) != null; });
		Type("VerifyCode_Input", code);
		Click("Phone_RegisterPage/RegisterBtn");
		Until(() => UIManager.instance.IsUIExistAndActive<CreatePlayerUI>());   // logged in, with no character yet
		Click("CreatePlayerUI/CancelBtn");

		LogIn("", Password);
		Refused(1102013);
		LogIn("0912345678", "wrong999");
		Refused(1103005);
		LogIn("0912345678", Password);
		Until(() => UIManager.instance.IsUIExistAndActive<CreatePlayerUI>());
	}

	[Fact]
	public void ANewCharacterIsCreatedByTheNameRulesAndEntersTheLobby()
	{
		Account("bob01");
		Account("amy01", "Taken1");
		LogIn("bob01", Password);
		Click("FirstUserPage/ConfirmBtn");
		Refused(1205001);
		Type("FirstUserPage/NameInput", "一二三四五六七");   // 14 units: a wide character counts 2
		Click("FirstUserPage/ConfirmBtn");
		Refused(9000094);
		Type("FirstUserPage/NameInput", "Taken1");
		Click("FirstUserPage/ConfirmBtn");
		Refused(10003);
		Type("FirstUserPage/NameInput", "王小明ab");
		Click("FirstUserPage/ConfirmBtn");
		Until(() => UIManager.instance.IsUIExistAndActive<MainStageUI>());
		lock (m_Server.World) Assert.True(m_Server.World.FindCharacterByName("王小明ab").IsOnline);
	}

	[Fact]
	public void TheLobbyShowsTheChosenCharactersNameOnItsCardAndItsCoinsAsTheServerHoldsThem()
	{
		GameServer.Character amy = Account("amy01", "Amy", 1234567);
		EnterLobby("amy01");
		MainStageUI lobby = UIManager.instance.GetUI<MainStageUI>();
		Assert.Equal(TestScene.Text(1101001), TestScene.Text(UIManager.instance.GetUI<LoadingUI>(), "TxtTips"));   // the loading screen came up on the way
		Assert.Equal("1,234,567", TestScene.Text(lobby, "GameInfoUI/Money/txt"));
		Click("GameInfoUI/Head");
		Until(() => UIManager.instance.IsUIExistAndActive<PlayerInfoUI>());
		Assert.Equal("Amy", TestScene.Text(UIManager.instance.GetUI<PlayerInfoUI>(), "Frame/Info/Name"));

		lock (m_Server.World)
		{
			amy.GoldCoin = 2000;
			Accounts.TellAttributes(amy, null, PlayerAttributeType.GOLD_COIN);
		}
		Until(() => TestScene.Text(lobby, "GameInfoUI/Money/txt") == "2,000");
	}

	[Fact]
	public void QuitAsksForConfirmationThenDisconnectsCleanly()
	{
		GameServer.Character amy = Account("amy01", "Amy");
		EnterLobby("amy01");
		Application.Quit();
		Until(() => TestScene.Message() == TestScene.Text(10010));
		Assert.False(Application.quitRequested);
		Assert.True(Online(amy));

		Click("Window_YesNo/YesBtn");
		Assert.True(Application.quitRequested);
		Assert.False(MessageAction.IsConnected());
		Until(() => !Online(amy));
		Assert.False(MessageHandler.instance.IsDisconnect);
	}
}
