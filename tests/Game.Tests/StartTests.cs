/*
 * Runs the whole client from its start scene in real time against an in-process GameServer.Server,
 * acting as a player would. The constructor starts the server on the ports it reports after
 * Start(0, 0), points UtilityConfig at them and waits for the login screen. The helpers turn
 * TextScreen's path-based clicks and typing into steps run frame by frame. Dispose disconnects,
 * stops the server, restores the config and fails the test if the captured error log holds an
 * exception. Tests build accounts and characters directly in m_Server.World under its lock, then
 * act through the screens and check both the screen texts and the server's state.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of the start, run as a person runs them: the program's start scene (TestScene), GameMain
/// started on the player loop in real time, the host's TextScreen clicking and typing by the paths
/// that its show prints, against the server stand-in on free loopback ports.
/// </summary>
public partial class StartTests : SceneTests
{
	/// <summary>
	/// The one password used for every account that Account creates and for every login made
	/// through EnterLobby.
	/// </summary>
	const string Password = "abc12345";
	/// <summary>
	/// These three fields are static because the player loop and GameMain persist across tests:
	/// frame timing continues from the previous test, and s_Started records whether GameMain has
	/// already started.
	/// </summary>
	static readonly Stopwatch s_Clock = Stopwatch.StartNew();
	static double s_LastFrame;
	static bool s_Started;
	readonly Server m_Server = new Server();
	/// <summary>
	/// The values saved here are restored in Dispose after the constructor overwrites them.
	/// </summary>
	readonly int m_Port = UtilityConfig.SERVER_PORT;
	readonly string m_Platform = UtilityConfig.PLAYER_PLATFORM_URL;
	readonly TextWriter m_Error = Console.Error;
	readonly StringWriter m_Log = new StringWriter();   // the engine's log, which no exception may reach

	public StartTests()
	{
		// The error output is redirected before anything starts, so exceptions logged during
		// start-up are also checked in Dispose.
		Console.SetError(m_Log);
		m_Server.Start(0, 0);
		// Points the client at the server's game port and at its web port, which serves as the
		// player platform.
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
		// Every test begins on the login screen, waited for with the 30 s limit.
		Until(() => UIManager.instance.IsUIExistAndActive<LoginUI>());
	}

	public override void Dispose()
	{
		// Disconnects the client before the server stops.
		MessageHandler.instance.SocketDisconnect_Form_EverySTAGE("the test ends");
		GameMain.instance.enabled = false;
		m_Server.Stop();
		UtilityConfig.SERVER_PORT = m_Port;
		UtilityConfig.PLAYER_PLATFORM_URL = m_Platform;
		base.Dispose();
		// Console.Error is restored only after base.Dispose, so any errors from the base teardown
		// still land in the checked log.
		Console.SetError(m_Error);
		// The failure message is the log from the first "[Exception]" onward. Math.Max keeps
		// Substring from receiving -1 when the text is absent, because the message argument is
		// built even when the assertion passes.
		Assert.True(!m_Log.ToString().Contains("[Exception]"), m_Log.ToString().Substring(Math.Max(0, m_Log.ToString().IndexOf("[Exception]"))));
	}

	/// <summary>One frame of the player loop that lasts as long as the real time since the last.</summary>
	static void Frame()
	{
		// The 2 ms sleep makes real time advance between frames.
		Thread.Sleep(2);
		double now = s_Clock.Elapsed.TotalSeconds;
		// The frame's delta is capped at 0.25 s. A 1 s gap, such as after a long assertion,
		// becomes a 0.25 s frame, and so does the first frame of a run, when s_LastFrame is 0.
		PlayerLoop.Frame((float)Math.Min(now - s_LastFrame, 0.25));
		s_LastFrame = now;
	}

	/// <summary>Runs frames until the condition holds; after 30 s (a baccarat round steps on the server's timer) the test fails with the screen.</summary>
	static void Until(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			// On timeout, TextScreen.Show's output is captured by swapping Console.Out and is
			// restored before Assert.Fail throws. The failure then carries the screen as text.
			if (clock.Elapsed.TotalSeconds > 30)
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
		// The enumerator lives outside the lambda, so each call of the condition runs one more
		// step of the same command.
		IEnumerator steps = null;
		Until(() =>
		{
			try
			{
				// A new enumerator is made only when none is running. MoveNext returning false
				// means the command has finished.
				steps = steps ?? command();
				return !steps.MoveNext();
			}
			catch (ArgumentException)
			{
				// An ArgumentException from the command is taken to mean its object is not there
				// yet. The command is dropped and restarted from its first step on the next frame.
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
		// TextScreen.Type receives the path and the text as one string joined by a space.
		Command(() => TextScreen.Type(path + " " + text));
	}

	/// <summary>The message box shows the string-table text of id; OK closes it.</summary>
	static void Told(int id)
	{
		// Waits for that exact table text and then closes the box, so the next step starts with no
		// message open.
		Until(() => TestScene.Message() == TestScene.Text(id));
		Click("Window_OK/OKBtn");
	}

	static void Refused(int id)
	{
		// The same wait and OK click as Told, used where the text is a refusal.
		Told(id);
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
		// Grid1 is the first character on the select screen.
		LogIn(account, Password);
		Click("GridGroup/Grid1");
		Until(() => UIManager.instance.IsUIExistAndActive<MainStageUI>());
		// The deposit ad loads in the next frames, and the client loads one screen at a time.
		int frames = 0;
		// The counter reaches 6 on the sixth check, so five frames run after the lobby appears.
		Until(() => ++frames > 5);
	}

	/// <summary>An account on the server, with a character of that name if one is given.</summary>
	GameServer.Character Account(string account, string character = null, decimal gold = 0)
	{
		lock (m_Server.World)
		{
			Account made = m_Server.World.AddAccount(account, Password);
			// With no character name given, only the account is made and the result is null.
			if (character == null) return null;
			GameServer.Character player = m_Server.World.AddCharacter(made, character, false, "head1");
			player.Level = 3;   // past the trial coins
			player.GoldCoin = gold;
			return player;
		}
	}

	bool Online(GameServer.Character character)
	{
		// The online flag is read under the world's lock, as every server state in these tests is.
		lock (m_Server.World) return character.IsOnline;
	}

	[Fact]
	public void LaunchBringsUpTheLoginScreenWithTheTextsOfTheStringTable()
	{
		LoginUI login = UIManager.instance.GetUI<LoginUI>();
		// Each text on the login page must equal its string-table entry.
		Assert.Equal(TestScene.Text(1102013), TestScene.Text(login, "LoginPage/Account_Input/Placeholder"));
		Assert.Equal(TestScene.Text(21923), TestScene.Text(login, "LoginPage/Password_Input/Placeholder"));
		Assert.Equal(TestScene.Text(1103001), TestScene.Text(login, "LoginPage/LoginBtn/Text"));
		Assert.Equal(TestScene.Text(1103002), TestScene.Text(login, "LoginPage/RegisterBtn/Text"));
		Assert.Equal(TestScene.Text(1103003), TestScene.Text(login, "LoginPage/ForgetBtn/Text"));
		Assert.False(UIManager.instance.IsUIExistAndActive<LoadingUI>());

		// The start scene's notifications: the window left lets the server push through; back, the
		// reminders are cancelled and the push is blocked again (the Android stand-ins' log lines).
		int start = m_Log.ToString().Length;
		// The log length before the pause is the start offset. Text logged during the pause is
		// split from text logged after the resume by the length of the paused part.
		PlayerLoop.SendApplicationMessage("OnApplicationPause", true);
		string paused = m_Log.ToString().Substring(start);
		PlayerLoop.SendApplicationMessage("OnApplicationPause", false);
		string resumed = m_Log.ToString().Substring(start + paused.Length);
		// The third argument of setOption is False after the pause and True after the resume.
		Assert.Matches(@"IAIDLClient\.setOption\([^,]*, [^,]*, False,", paused);
		Assert.Contains("cancel notification 210", resumed);
		Assert.Contains("cancel notification 220", resumed);
		Assert.Matches(@"IAIDLClient\.setOption\([^,]*, [^,]*, True,", resumed);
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
		// Polls the server's issued SMS codes until one exists, assigning it to code within the
		// condition.
		Until(() => { lock (m_Server.World) return (code = m_Server.World.SmsCodes.Values.FirstOrDefault()) != null; });
		Type("VerifyCode_Input", code);
		Click("Phone_RegisterPage/RegisterBtn");
		Until(() => UIManager.instance.IsUIExistAndActive<CreatePlayerUI>());   // logged in, with no character yet
		Click("CreatePlayerUI/CancelBtn");

		// An empty account is refused by the client, and a wrong password by the server's reply.
		// The correct password then logs in.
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
		// An account with no character, so login goes to character creation. The next line makes
		// another account's character that holds the name "Taken1".
		Account("bob01");
		Account("amy01", "Taken1");
		LogIn("bob01", Password);
		// An empty name is refused first.
		Click("FirstUserPage/ConfirmBtn");
		Refused(1205001);
		Type("FirstUserPage/NameInput", "一二三四五六七");   // 14 units: a wide character counts 2
		Click("FirstUserPage/ConfirmBtn");
		Refused(9000094);
		Type("FirstUserPage/NameInput", "Taken1");
		Click("FirstUserPage/ConfirmBtn");
		Refused(10003);
		// Three wide characters count 2 each and two letters count 1 each, 8 units in all, which
		// is within the limit that the 14-unit name exceeded.
		Type("FirstUserPage/NameInput", "王小明ab");
		Click("FirstUserPage/ConfirmBtn");
		Until(() => UIManager.instance.IsUIExistAndActive<MainStageUI>());
		// The character is looked up by the name as typed.
		lock (m_Server.World) Assert.True(m_Server.World.FindCharacterByTypedName("王小明ab").IsOnline);
	}

	[Fact]
	public void TheLobbyShowsTheChosenCharactersNameOnItsCardAndItsCoinsAsTheServerHoldsThem()
	{
		GameServer.Character amy = Account("amy01", "Amy", 1234567);
		EnterLobby("amy01");
		MainStageUI lobby = UIManager.instance.GetUI<MainStageUI>();
		Assert.Equal(TestScene.Text(1101001), TestScene.Text(UIManager.instance.GetUI<LoadingUI>(), "TxtTips"));   // the loading screen came up on the way
		// The 1234567 coins are shown with group separators.
		Assert.Equal("1,234,567", TestScene.Text(lobby, "GameInfoUI/Money/txt"));
		Click("GameInfoUI/Head");
		Until(() => UIManager.instance.IsUIExistAndActive<PlayerInfoUI>());
		lock (m_Server.World) Assert.Equal(amy.Name, TestScene.Text(UIManager.instance.GetUI<PlayerInfoUI>(), "Frame/Info/Name"));

		SetGold(amy, 2000);   // the server's notice of the coins
	}

	[Fact]
	public void AGamesSeatListShowsItsMachinesAndASeatsHistoryPage()
	{
		Account("amy01", "Amy", 5000);
		EnterLobby("amy01");
		Click("Grid/ZCJB/Game");
		Until(() => UIManager.instance.IsUIExistAndActive<SeatListUI>());
		SeatListUI seats = UIManager.instance.GetUI<SeatListUI>();
		// Waits until the list has drawn, with "1" as the first row's number.
		Until(() => TestScene.Text(seats, "loopScroll/content/SeatItem(Clone)/textNum") == "1");
		// Index [2] is the third list item, whose history page shows seat number 3.
		Click("SeatItem(Clone)[2]");
		Until(() => TestScene.Text(seats, "seatHistory/machineNun") == string.Format(StringTable_AMFConfig.instance.GetString("str_seat_num"), 3));
		Assert.True(seats.seatList.seatHistory.stateButton.gameObject.activeInHierarchy);   // a free seat can be taken
	}

	[Fact]
	public void EnterInTheLobbyAsksNothingAndEscAtTheSeatListGoesBackToTheLobby()
	{
		// The account has a bank password, and the test checks that Enter in the lobby raises no
		// message.
		lock (m_Server.World) Account("amy01", "Amy", 5000).Account.BankPassword = "ABC1";
		EnterLobby("amy01");
		// Each key press and release gets its own frame, so the input system sees both edges.
		Input.PressKey(KeyCode.Return); Frame(); Input.ReleaseKey(KeyCode.Return); Frame();
		Assert.Null(TestScene.Message());
		Click("Grid/ZCJB/Game");
		Until(() => UIManager.instance.IsUIExistAndActive<SeatListUI>());
		SeatListUI seats = UIManager.instance.GetUI<SeatListUI>();
		Until(() => TestScene.Text(seats, "loopScroll/content/SeatItem(Clone)/textNum") == "1" && !UIManager.instance.IsUIExistAndActive<WaitingUI>());
		// The Esc key is pressed only after the list's opening has ended.
		Wait(1);   // the list's opening ends
		Input.PressKey(KeyCode.Escape); Frame(); Input.ReleaseKey(KeyCode.Escape); Frame();
		Until(() => !UIManager.instance.IsUIExistAndActive<SeatListUI>());
		Assert.Null(TestScene.Message());
	}

	[Fact]
	public void ASeatTakenByAnotherPlayerOpensTheirCardWithTheFriendButtonsFromItsHistoryPage()
	{
		using (OtherPlayer bob = AmyAndBob())
		{
			// Bob takes ZCJB-3 over his own connection. The test waits until he hears the server's
			// seat reply before Amy opens the list.
			SlotBasicDMMessageRequest seat = new SlotBasicDMMessageRequest();
			seat.setGamename("ZCJB");
			seat.setSeatid("ZCJB-3");
			bob.Send(MessageTypeID.C_SLOT_DM_DOSEAT, seat);
			Until(() => bob.Heard(MessageTypeID.SDM_SLOT_DOSEAT_BACK, (SDMFruitDoSeatResponse r) => r.getSeatID() == "ZCJB-3"));
			Click("Grid/ZCJB/Game");
			Click("SeatItem(Clone)[2]");
			Click("seatHistory/playerInfoButton");
			SeatListUI seats = UIManager.instance.GetUI<SeatListUI>();
			// The name is shown formatted by NickNameFormat with its colour and size.
			Until(() => TestScene.Text(seats, "seatHistory/playerInfo/Info/Name") == User.NickNameFormat(Named("Bob"), "#C00000", 18));
			Assert.True(seats.seatList.seatHistory.playerInfo.transform.Find("FunctionBtn/AddFriend").gameObject.activeInHierarchy);
			Click("playinfoclose");
			Assert.False(seats.seatList.seatHistory.playerInfo.gameObject.activeSelf);
		}
	}

	[Fact]
	public void QuitAsksForConfirmationThenDisconnectsCleanly()
	{
		GameServer.Character amy = Account("amy01", "Amy");
		EnterLobby("amy01");
		// The first quit only raises the confirmation: no quit is requested yet and Amy is still
		// online.
		Application.Quit();
		Until(() => TestScene.Message() == TestScene.Text(10010));
		Assert.False(Application.quitRequested);
		Assert.True(Online(amy));

		// After Yes the quit is requested and the socket is closed at once. The server notices the
		// disconnect later, hence the wait. IsDisconnect stays false for this requested
		// disconnect.
		Click("Window_YesNo/YesBtn");
		Assert.True(Application.quitRequested);
		Assert.False(MessageAction.IsConnected());
		Until(() => !Online(amy));
		Assert.False(MessageHandler.instance.IsDisconnect);
	}

	/// <summary>The texts shown under the path of a screen.</summary>
	static string[] Texts(UIBase ui, string path)
	{
		// Collects the text of every Text component under the path, in hierarchy order.
		return ui.UIGameObject.transform.Find(path).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
	}

	/// <summary>The account certified at the platform's certification page, as the browser that the lobby's certification opens visits it.</summary>
	void Certify(string account)
	{
		string openId;
		lock (m_Server.World) openId = m_Server.World.FindAccount(account).OpenId;
		// Makes a blocking GET on the platform's certification page with the account's open_id.
		new System.Net.Http.HttpClient().GetStringAsync(UtilityConfig.PLAYER_PLATFORM_URL + "certification?open_id=" + openId).Wait();
	}

	/// <summary>A character of an account with a bank password, in the lobby with its bank open.</summary>
	void OpenBank(decimal gold)
	{
		lock (m_Server.World) Account("amy01", "Amy", gold).Account.BankPassword = "ABC1";
		Certify("amy01");
		EnterLobby("amy01");
		Click("Function_Icon/Bank");
	}

	/// <summary>Deposits or withdraws (the button) an amount with the password.</summary>
	static void Bank(string button, string amount, string password)
	{
		// The amount is typed before the button is clicked, and the password window opened by the
		// button is then filled and confirmed.
		Type("GoldTool/GoldInput", amount);
		Click("GoldTool/" + button);
		Type("PasswordWindow/PasswordInput", password);
		Click("PasswordWindow/ConfirmBtn");
	}

	[Fact]
	public void TheBanksRecordsListADepositAndAWithdrawalNewestFirst()
	{
		OpenBank(5000);
		// "3,000" is typed with a separator, and "abc1" differs from the stored "ABC1" only in
		// case; both are accepted.
		Bank("DepositBtn", "3,000", "abc1");
		Told(21918);
		Bank("WithdrawBtn", "1000", "abc1");
		Told(21919);
		Click("BankRecordBtn");
		BankUI bank = UIManager.instance.GetUI<BankUI>();
		string Row(BankRecordItem row) => string.Join(" ", new[] { "ChangeWay", "ChangeValue", "AfterChange" }.Select(c => row.transform.Find(c).GetComponent<Text>().text));
		string[] rows = null;
		Until(() => (rows = bank.UIGameObject.GetComponentsInChildren<BankRecordItem>().Select(Row).ToArray()).Length == 2);
		// Newest first: the withdrawal of 1000 leaves 3000 - 1000 = 2000, and the earlier deposit
		// took the balance from 0 to 3000.
		Assert.Equal(new[]
		{
			TestScene.Text(1308002) + " " + CoinConversion.NumbToStr(-1000m) + " " + CoinConversion.NumbToStr(2000m),
			TestScene.Text(1308001) + " " + CoinConversion.NumbToStr(3000m) + " " + CoinConversion.NumbToStr(3000m),
		}, rows);
	}

	[Fact]
	public void ABankErrorShowsItsText()
	{
		OpenBank(1000);
		Bank("DepositBtn", "3000", "abc1");
		// Depositing 3000 with 1000 carried is refused. The password window stays open, so the
		// wrong password that follows is typed into it.
		Refused(11200);   // more than the character carries
		Type("PasswordWindow/PasswordInput", "abc2");
		Click("PasswordWindow/ConfirmBtn");
		Refused(1103005);
	}

	[Fact]
	public void TheInviterCollectsOnceTheRewardThatTheInvitedCharactersBetsEarnedIt()
	{
		GameServer.Character amy = Account("amy01", "Amy"), bob = Account("bob01", "Bob");
		lock (m_Server.World)
		{
			amy.Account.BankPassword = "ABC1";
			bob.UsedInviteCode = true;
			amy.Invitees.Add(bob);
			bob.InviteReward = 20;   // what Bob's bets earned Amy
		}
		EnterLobby("amy01");
		Click("Function_Icon/Bank");
		Until(() => GameObject.Find("Reward_0") != null);
		Click("Reward_0");
		// A reward of 20 is shown as "20.00". It lands in the bank coins, and its Reward_0 entry
		// is gone afterwards, so it can be collected only once.
		Until(() => TestScene.Message() == string.Format(TestScene.Text(1905005), "20.00"));
		Click("Window_OK/OKBtn");
		lock (m_Server.World) Assert.Equal(20, amy.BankCoin);
		Assert.Null(GameObject.Find("Reward_0"));
	}

	[Fact]
	public void AnUncertifiedCharacterIsRefusedTheBankUntilTheLobbysCertificationPageCertifiesTheAccount()
	{
		Account("amy01", "Amy");
		EnterLobby("amy01");
		// The same steps run before and after certification. Only the result differs: first a
		// refusal, then the text for a created password.
		void SetPassword()
		{
			Click("Function_Icon/Bank");
			Click("Window_YesSkip/YesBtn");
			Type("Input_Password", "abc1");
			Type("Input_rePassword", "abc1");
			Click("CreateBankPasswordUI/ConfirmBtn");
		}
		SetPassword();
		Refused(6003003);   // 完成認證後才能使用此功能
		Click("CreateBankPasswordUI/CloseBtn");
		Click("GameInfoUI/Certification");
		Click("Frame/GoBtn");
		Certify("amy01");
		Click("Frame/DoneBtn");
		Until(() => !UIManager.instance.IsUIExistAndActive<CertificationUI>());
		SetPassword();
		Told(21926);
	}

	[Fact]
	public void TheDepositScreenListsTheServersOffersAndAStorePurchaseIsAnsweredUnpaid()
	{
		Account("amy01", "Amy");
		EnterLobby("amy01");
		Click("GameInfoUI/Deposit");
		Until(() => UIManager.instance.IsUIExistAndActive<DepositUI>());
		DepositUI deposit = UIManager.instance.GetUI<DepositUI>();
		string[] Offers(string page) => deposit.UIGameObject.transform.Find(page).GetComponentsInChildren<DepositGridItem>().Select(o => o.name).ToArray();
		// Waits for the offers and for the waiting box to close.
		Until(() => Offers("pageGears/depositPage").Length > 0 && !UIManager.instance.IsUIExistAndActive<WaitingUI>());
		// The fees first, then by price; the free amount first among the exchanges.
		Assert.Equal(new[] { "monthly_fee", "weekly_fee", "deposit_150", "deposit_500", "deposit_1000" }, Offers("pageGears/depositPage"));
		Assert.Equal(new[] { "exchange_any", "exchange_100", "exchange_500", "exchange_1000" }, Offers("pageGears/exchangePage"));
		// The offer's three texts, the last of them empty.
		Assert.Equal(new[] { "TWD150", "150 Cash points", "" }, Texts(deposit, "pageGears/depositPage/scrollRect/m_Content/deposit_150"));

		Click("m_Content/deposit_150");
		// The store purchase is answered with the unpaid text.
		Refused(1301060);

		// The VIP pages open on VIP 1 (at VIP 0) and turn; the close button closes the screen.
		Click("DepositUI/IntroductionBtn");
		Click("vipIntroduction/NextBtn");
		// Next turns the page from 1 to 2 of 9, and Back returns it to 1.
		Assert.Equal("2  /  9", TestScene.Text(deposit, "vipIntroduction/pageText"));
		Click("vipIntroduction/BackBtn");
		Assert.Equal("1  /  9", TestScene.Text(deposit, "vipIntroduction/pageText"));
		Click("DepositUI/CloseBtn");
		Assert.False(UIManager.instance.IsUIExistAndActive<DepositUI>());
	}

	[Fact]
	public void TheWebPaymentListsTheShownMethodsAndGoesIntoAndBackOutOfAMethodsSubMethods()
	{
		GameSetting setting = UtilityConfig.GetGameSetting();
		DepositMode mode = setting.e_DepositMode;
		// The deposit mode is switched for this test and restored in finally, because the
		// GameSetting object persists after the test.
		setting.e_DepositMode = DepositMode.OfficalWeb;
		try
		{
			Account("amy01", "Amy");
			EnterLobby("amy01");
			Click("GameInfoUI/Deposit");
			Until(() => UIManager.instance.IsUIExistAndActive<DepositUI>());
			DepositPage page = UIManager.instance.GetUI<DepositUI>().UIGameObject.GetComponent<DepositUIComponent>().depositPage;
			// The page's list and its methods field are private, so they are reached through
			// reflection.
			ApkDepositScrollRect list = (ApkDepositScrollRect)typeof(DepositPage).GetField("apkDepositScrollRect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
			FieldInfo listed = typeof(ApkDepositScrollRect).GetField("depositMethods", BindingFlags.Instance | BindingFlags.NonPublic);
			Until(() => listed.GetValue(list) != null);   // the platform has answered the page's query (the waiting box may close before)
			string[] Shown() => page.GetComponentsInChildren<DepositGridItem>().Select(o => o.name).OrderBy(n => n).ToArray();

			// The methods as the platform would answer them (its stand-in offers none).
			DepositMethods wallet = new DepositMethods
			{
				pm_id = "wallet",
				childs = new[] { new DepositMethods { pm_id = "walletA" }, new DepositMethods { pm_id = "walletB", pm_hidden = "y" } },
			};
			// Entries with pm_hidden "y" are left out, so "closed" disappears. The names are
			// sorted before comparing.
			list.UpdateGridItemList(new IPurchaseItemInfo[] { wallet, new DepositMethods { pm_id = "closed", pm_hidden = "y" }, new DepositMethods { pm_id = "card" } });
			Assert.Equal(new[] { "card", "wallet" }, Shown());
			Click("m_Content/wallet");
			// Inside "wallet" only walletA is shown, because walletB is hidden. The back button
			// returns to the top level.
			Assert.Equal(new[] { "walletA" }, Shown());
			page.ClickBackBtn();
			Assert.Equal(new[] { "card", "wallet" }, Shown());
		}
		finally
		{
			setting.e_DepositMode = mode;
		}
	}

	[Fact]
	public void TheGuidesPagesShowTheVipBenefitsTheHotKeysAndTheItems()
	{
		Account("amy01", "Amy");
		EnterLobby("amy01");
		Click("Function_Icon/Guide");
		Until(() => UIManager.instance.IsUIExistAndActive<GuideUI>());
		GuideUI guide = UIManager.instance.GetUI<GuideUI>();
		// Reads the texts of the content block of the given tag.
		string[] Page(int tag) => Texts(guide, "Frame/Frame/ScrollRect_Content/Viewport/Content/Content (" + tag + ")");
		Click("Tag (1)");
		Until(() => Page(1).Contains(TestScene.Text(6010318)));
		Assert.Equal("500", TestScene.Text(guide, "Frame/Frame/ScrollRect_Content/Viewport/Content/Content (1)/m_ParentObj_LvNeedExp/Lv9"));
		Click("Tag (3)");
		Until(() => Page(3).Contains(TestScene.Text(6001023)));
		// After another tag is chosen, page 1 yields no texts. GetComponentsInChildren skips
		// inactive objects by default, so its texts are hidden or gone.
		Assert.Empty(Page(1));
		Click("Tag (4)");
		Until(() => Page(4).Contains(TestScene.Text(60200113)));
	}

	[Fact]
	public void TheBulletinsSystemTabShowsTheUnreadAndTheSettingsKeepAChosenTone()
	{
		Account("amy01", "Amy");
		EnterLobby("amy01");
		Click("Function_Icon/Announcement");
		Until(() => UIManager.instance.IsUIExistAndActive<AnnouncementUI>());
		GameObject badge = UIManager.instance.GetUI<AnnouncementUI>().UIGameObject.transform.Find("Frame/Tabs/System/Notify").gameObject;
		// The System tab's badge shows while items are unread and goes off once the tab is opened.
		Until(() => badge.activeSelf);
		Click("Tabs/System");
		Assert.False(badge.activeSelf);
		Click("AnnouncementUI/Frame/CloseBtn");

		// The preference is reset to 0, so the 5 read afterwards proves that the chosen tone was
		// saved.
		PlayerPrefs.SetInt("NotifySound", 0);
		Click("GameInfoUI/SystemSetting");
		Click("SystemSettingUI/NotifySoundBtn");
		Click("ScrollGrid/Viewport/Content/2/Sound1");
		Click("SelectNotifySound/ConfirmBtn");
		Assert.Equal(5, PlayerPrefs.GetInt("NotifySound"));
	}

	[Fact]
	public void TheLobbysGameTilesShowNoDownloadButton()
	{
		Account("amy01", "Amy");
		EnterLobby("amy01");
		MainStageUI lobby = UIManager.instance.GetUI<MainStageUI>();
		LobbyGame[] tiles = null;
		// Waits until the lobby has created its tiles, then checks that each tile's Download child
		// is inactive.
		Until(() => (tiles = lobby.UIGameObject.GetComponentsInChildren<LobbyGame>()).Length > 0);
		Assert.All(tiles, tile => Assert.False(tile.transform.Find("Download").gameObject.activeSelf));
	}
}
