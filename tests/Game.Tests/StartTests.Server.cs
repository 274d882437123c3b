using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// From the start: the mahjong halls and Doggy sat at and left, the debug console, a level gained by
/// betting and a gift then given to a friend, and the item cards that a new character holds.
/// </summary>
public partial class StartTests
{
	/// <summary>A character as a new player has it: at level 0, playing its trial coins.</summary>
	GameServer.Character Newcomer(string account, string character)
	{
		GameServer.Character made = Account(account, character);
		lock (m_Server.World) made.Level = 0;
		return made;
	}

	/// <summary>Sits at the third seat of the list and, once in the game, leaves back to the list.</summary>
	Machine SitAndLeave(GameServer.Character player, Func<bool> inGame)
	{
		Click("SeatItem(Clone)[2]");
		Click("seatHistory/stateButton");
		Until(inGame);
		Machine seat;
		lock (m_Server.World) seat = Seats.SeatOf(player);
		Click("GameInfoUI/LobbyReturn");
		Click("Window_Custom_2btn/YesBtn");
		Until(() => UIManager.instance.IsUIExistAndActive<SeatListUI>() && !inGame());
		lock (m_Server.World) Assert.Null(seat.Player);
		return seat;
	}

	[Fact]
	public void AMahjongHallIsPickedAndATableSatAtAndLeft()
	{
		GameServer.Character amy = Newcomer("amy01", "Amy");
		EnterLobby("amy01");
		Click("Grid/MGDH/Game");
		Until(() => UIManager.instance.IsUIExistAndActive<GameLvUI>());
		Assert.Equal("10000", TestScene.Text(UIManager.instance.GetUI<GameLvUI>(), "Lv2Info/PropertyNum"));   // NORMAL's entry money
		Click("GameLvUI/NORMAL");
		Machine table = SitAndLeave(amy, () => UIManager.instance.IsUIExistAndActive<MGDH_UI>());
		Assert.Equal(new[] { "MGDH-3", "NORMAL" }, new[] { table.SeatId, table.Hall });
	}

	[Fact]
	public void ADoggySeatIsTakenAndLeft()
	{
		GameServer.Character amy = Newcomer("amy01", "Amy");
		EnterLobby("amy01");
		Click("Grid/DOGGY/Game");
		Assert.Equal("DOGGY-3", SitAndLeave(amy, () => UIManager.instance.IsUIExistAndActive<DoggyUI>()).SeatId);
	}

	static void ControlF12()
	{
		Input.PressKey(KeyCode.LeftControl);
		Input.PressKey(KeyCode.F12);
		Frame();
		Input.ReleaseKey(KeyCode.F12);
		Input.ReleaseKey(KeyCode.LeftControl);
		Frame();
	}

	[Fact]
	public void TheDebugConsoleAddsMoneyAndACoinRiseHeldAtAMachineLeftWithNoScoreShowsInTheLobby()
	{
		GameSetting setting = UtilityConfig.GetGameSetting();
		bool debug = setting.Debuglog;
		setting.Debuglog = true;
		try
		{
			GameServer.Character amy = Account("amy01", "Amy", 5000);
			EnterLobby("amy01");
			Click("MainStageUI/DebugUI");
			Type("CommandInput", "addmoney 250");
			Click("DebugCommandUI/Enter");
			Until(() => Coins() == "5,250");
			Click("MainStageUI/DebugUI");   // closed again, the hot keys are back
			Assert.False(HotKeyManager.CloseHotKey);

			// At a machine the rise waits for a score to collect; leaving with none applies it.
			Sit("LNSN");
			Until(() => UIManager.instance.IsUIExistAndActive<LnsnUI>());
			ControlF12();   // the console's hot key
			DebugCommandUI console = UIManager.instance.GetUI<DebugCommandUI>();
			string before = TestScene.Text(console, "DebugContent/Text");
			Type("CommandInput", "addmoney 250");
			Click("DebugCommandUI/Enter");
			Until(() => TestScene.Text(console, "DebugContent/Text") != before);   // the reply follows the coins' notice
			ControlF12();
			Leave(amy);
			Until(() => Coins() == "5,500");
		}
		finally
		{
			setting.Debuglog = debug;
		}
	}

	[Fact]
	public void BetsRaiseTheLevelByTheTableAndTheRisenCharacterGivesAFriendAnItemCard()
	{
		GameServer.Character bob = Account("bob01", "Bob");
		GameServer.Character amy = Newcomer("amy01", "Amy");
		string card;
		lock (m_Server.World)
		{
			amy.TotalExp = Levels.LevelUpNeedBet - 100;   // one bet of 100 short of level 1
			amy.Friends.Add(bob);
			bob.Friends.Add(amy);
			card = amy.HeldItems.Values.First(i => i.getItemId() == "GOOD_LUCK").getSn();
		}
		using (OtherPlayer other = new OtherPlayer(m_Server, bob))
		{
			Until(() => Online(bob));
			Certify("amy01");   // a gift needs a certified account
			EnterLobby("amy01");
			Until(() => User.instance.chatRoomData.friendList != null);   // the friends that the lobby asks for, which the gift screen lists
			Click("LobbyUI/Function_Icon/SendGift");
			Type("SelectMoney/Giveout/money", "100");
			Click("SendGroup/BtnSend");
			Until(() => TestScene.Message() == string.Format(TestScene.Text(6003006), 1));   // a gift needs level 1
			Click("Window_OK/OKBtn");
			Click("SendGiftUI/CloseBtn");

			Sit("ZCJB");
			Click("ZcjbUI/ButtonBet");
			Click("ZcjbUI/ButtonSpin");
			Until(() => User.instance.userData.Level == 1);
			Assert.False(User.instance.userData.IsFreePlayer());   // from the rise on it plays gold coins
			lock (m_Server.World) Assert.Equal(Levels.LevelUpNeedBet, amy.TotalExp);
			MessageHandler.instance.SocketDisconnect_Form_EverySTAGE("back another time");   // a win may go on in free games
			EnterLobby("amy01");
			Until(() => User.instance.chatRoomData.friendList != null);

			Click("LobbyUI/Function_Icon/SendGift");
			Click("SendGroup/SelectFriend/BtnSelect");
			Click("SendGroup/SelectFriend/ScrollGrid/Viewport/Content/" + Named("Bob"));
			Click("m_cpSGItemBoxGroup/m_ScrollRect/m_Content/" + card);
			Click("SendGroup/BtnSend");
			Until(() => other.Heard(MessageTypeID.S_SPIN_ROLLITEM_RESPONSE, (SpinRollItemDataResponse r) => r.getItemlist()[0].getItemId() == "GOOD_LUCK"));
			lock (m_Server.World) Assert.DoesNotContain(amy.HeldItems.Values, i => i.getSn() == card);
			Until(() => !User.instance.userData.SortItemDic.ContainsKey(card));   // and the screen takes it from the backpack
		}
	}

	[Fact]
	public void ANewCharactersItemBoxListsTheItemCardsOfTheTable()
	{
		GameServer.Character amy = Account("amy01", "Amy");
		EnterLobby("amy01");
		Click("GameInfoUI/ItemBox");
		Until(() => UIManager.instance.IsUIExistAndActive<ItemBoxUI>());
		string[] shown = UIManager.instance.GetUI<ItemBoxUI>().UIGameObject.GetComponentsInChildren<ItemBoxEntry>().Select(e => e.m_Name.text).ToArray();
		Assert.Contains("改名卡", shown);
		Assert.Contains("廣播卡", shown);
		Assert.Contains("精靈紅利遊戲卡", shown);
		lock (m_Server.World) Assert.Equal(amy.HeldItems.Count, shown.Length);
	}

	/// <summary>A click on the item box's entry of the character's card of the item id.</summary>
	void ClickCard(GameServer.Character amy, string itemId)
	{
		string sn;
		lock (m_Server.World) sn = amy.HeldItems.Values.First(i => i.getItemId() == itemId).getSn();
		Click("ItemList/m_Content/" + sn);
	}

	/// <summary>Amy in the lobby with her item box open at the card of the item id.</summary>
	void OpenCard(GameServer.Character amy, string itemId)
	{
		EnterLobby("amy01");
		Click("GameInfoUI/ItemBox");
		ClickCard(amy, itemId);
	}

	[Fact]
	public void AChangeNameCardRenamesTheCharacter()
	{
		GameServer.Character amy = Account("amy01", "Amy");
		string code;
		lock (m_Server.World) code = World.NameCode(amy.Name);
		OpenCard(amy, "CHANGE_NAME");
		Type("ChangeNameWindow(Clone)/ContentInput", "Amelia");
		Click("ChangeNameWindow(Clone)/UseBtn");
		Until(() => TestScene.Message() == TestScene.Text(6010501));
		lock (m_Server.World)
		{
			Assert.Equal("Amelia" + code, amy.Name);   // the code stays
			Assert.DoesNotContain(amy.HeldItems.Values, i => i.getItemId() == "CHANGE_NAME");
		}
	}

	[Fact]
	public void ABroadcastCardSendsItsLineToEveryPlayersChat()
	{
		GameServer.Character bob = Account("bob01", "Bob");
		GameServer.Character amy = Account("amy01", "Amy");
		using (OtherPlayer other = new OtherPlayer(m_Server, bob))
		{
			Until(() => Online(bob));
			OpenCard(amy, "BROADCAST");   // nothing typed in the box's broadcast input: nothing is sent
			Type("ItemBoxUI/BroadcastInput", "hello all");
			ClickCard(amy, "BROADCAST");
			Until(() => other.Heard(MessageTypeID.S_CHANNEL_CHAT, (ChatMessageResponse r) => r.chatMessageList[0].name == Named("Amy") && r.chatMessageList[0].words == "hello all"));
			Until(() => UIManager.instance.GetUI<ItemBoxUI>().UIGameObject.GetComponentsInChildren<ItemBoxEntry>().All(e => e.m_Name.text != "廣播卡"));
			lock (m_Server.World) Assert.DoesNotContain(amy.HeldItems.Values, i => i.getItemId() == "BROADCAST");
		}
	}
}
