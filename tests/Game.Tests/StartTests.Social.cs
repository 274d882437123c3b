/*
 * Runs the lobby's social features end to end against the game server: channel and private chat,
 * the chat reminder, stickers, friends, groups, gifts and the daily wheel. AmyAndBob creates both
 * accounts, brings Bob online through OtherPlayer and then logs Amy into the lobby; the tests then
 * click and type by hierarchy path and wait with Until for the screen or for what Bob heard. The
 * server adds a code to each typed name, so every comparison of names goes through Named, and
 * reads of the server's World are taken under its lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The lobby's chat window, friends, gifts and daily wheel from the start. Another player in the
/// lobby at the same time is a plain client of the game's own frames (OtherPlayer).
/// </summary>
public partial class StartTests
{
	/// <summary>
	/// Path prefixes within the chat window; ScreenText and OnScreen strip the leading
	/// "ChatWindow/" because they look up paths from the window itself.
	/// </summary>
	const string Chat = "ChatWindow/GroupMask/Group/";
	const string Channel = Chat + "Group_Chat/ChatRoomUI/InputContainer/";
	const string Friends = Chat + "Group_FriendList/FriendList/Layout/Panel/Friend_ScrollGrid/Viewport/Content/";
	const string GroupRoom = Chat + "Group_GroupsChatRoom/GroupsChatRoomUI/";
	const string Picker = Chat + "Group_GroupsMemberList/";

	/// <summary>Amy and, in the lobby before her, Bob; friends when asked.</summary>
	OtherPlayer AmyAndBob(bool friends = false)
	{
		GameServer.Character bob = Account("bob01", "Bob");
		GameServer.Character amy = Account("amy01", "Amy");
		// Friendship is set on both characters under the world's lock before either one is online.
		if (friends)
			lock (m_Server.World) { amy.Friends.Add(bob); bob.Friends.Add(amy); }
		OtherPlayer other = new OtherPlayer(m_Server, bob);
		Until(() => Online(bob));
		EnterLobby("amy01");
		Wait(1);   // as a person takes in the lobby: the chat window hears the server's replies a frame each
		return other;
	}

	/// <summary>The name that the server gave the character whose name was typed so (its code added).</summary>
	string Named(string typed)
	{
		lock (m_Server.World) return m_Server.World.FindCharacterByTypedName(typed).Name;
	}

	static void Wait(double seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// Waits a wall-clock time by polling Until on a Stopwatch.
		Until(() => clock.Elapsed.TotalSeconds >= seconds);
	}

	static string ScreenText(string path)
	{
		return TestScene.Text(UIManager.instance.GetUI<ChatWindow>(), path.Substring("ChatWindow/".Length));
	}

	static T OnScreen<T>(string path)
	{
		return UIManager.instance.GetUI<ChatWindow>().GetUIComponent<T>(path.Substring("ChatWindow/".Length));
	}

	/// <summary>The lines that the group chat room shows, top to bottom.</summary>
	static List<string> GroupLines()
	{
		List<string> lines = new List<string>();
		foreach (EmoticonText line in OnScreen<Transform>(GroupRoom + "scrollRect/m_Content").GetComponentsInChildren<EmoticonText>())
			lines.Add(line.text);
		return lines;
	}

	/// <summary>The friends that the group's friend picker shows, each marked when picked.</summary>
	static List<string> PickerRows()
	{
		List<string> rows = new List<string>();
		// Inactive rows are skipped; each name is stripped of its formatting with NickNamePure,
		// and a row whose Select mark shows gets " picked".
		foreach (Transform row in OnScreen<Transform>(Picker + "MemberList/Layout/Panel/FriendList_ScrollGrid/Viewport/Content"))
			if (row.gameObject.activeInHierarchy)
				rows.Add(User.NickNamePure(row.Find("Content/Info/PlayerName").GetComponent<Text>().text) + (row.Find("Content/SelectBtn/Select").gameObject.activeSelf ? " picked" : ""));
		return rows;
	}

	[Fact]
	public void TheLobbyShowsTheChatWindowInTheChannelThatTheLoginJoinedAndALineThereReachesAnotherPlayer()
	{
		using (OtherPlayer bob = AmyAndBob())
		{
			Assert.True(UIManager.instance.IsUIExistAndActive<ChatWindow>());
			Click("ChatWindow/SwitchBtn/Open");
			// The chat opens in the channel that the login joined, shown as "Channel 1".
			Until(() => ScreenText(Chat + "Group_Chat/NowChannel/Text") == "Channel 1");
			Type(Channel + "talk_Background/InputField", "hello Bob");
			Click(Channel + "SendChatBtn");
			// Bob hears the line under Amy's full server name, code included.
			Until(() => bob.Heard(MessageTypeID.S_CHANNEL_CHAT, (ChatMessageResponse r) => r.chatMessageList[0].name == Named("Amy") && r.chatMessageList[0].words == "hello Bob"));
		}
	}

	[Fact]
	public void AnotherPlayersLineShowsInTheReminderWhileTheChatIsClosedAndItsSendersFaceOpensTheirCard()
	{
		using (OtherPlayer bob = AmyAndBob())
		{
			bob.Send(MessageTypeID.C_CHANNEL_CHAT, new ChatMessage(1, "hi Amy", string.Empty, Named("Bob"), "head1"));
			RemindChatWindow reminder = UIManager.instance.GetUI<RemindChatWindow>();
			// With the chat closed the line reaches the reminder, which shows the channel, Bob's
			// name, and his code just before a closing size tag.
			Until(() => UIManager.instance.IsUIExistAndActive<RemindChatWindow>() && TestScene.Text(reminder, "Background/Text").Contains("hi Amy"));
			Assert.Contains("Channel 1】Bob<", TestScene.Text(reminder, "Background/Text"));
			Assert.Contains(World.NameCode(Named("Bob")) + "</size>", TestScene.Text(reminder, "Background/Text"));

			Click("ChatWindow/SwitchBtn/Open");
			// Clicking the face on Bob's row opens his card, named in the colour and size that
			// NickNameFormat gives.
			Click(Chat + "Group_Chat/ChatRoomUI/scrollRect/m_Content/serverRectPrefab(Clone)/Facephoto_GO");
			Until(() => ScreenText(Chat + "Group_PlayerInformation/Info/Name") == User.NickNameFormat(Named("Bob"), "#C00000", 18));
		}
	}

	[Fact]
	public void ALineThatComesWhileTheReminderFadesOutFadesItBackIn()
	{
		using (OtherPlayer bob = AmyAndBob())
		{
			Click("ChatWindow/SwitchBtn/Open");    // ChatWindow.isOpen is static and leaks between tests
			Click("ChatWindow/SwitchBtn/Close");
			bob.Send(MessageTypeID.C_CHANNEL_CHAT, new ChatMessage(1, "hi Amy", string.Empty, Named("Bob"), "head1"));
			RemindChatWindow reminder = UIManager.instance.GetUI<RemindChatWindow>();
			Until(() => reminder.canvasGroup.alpha == 1f && TestScene.Text(reminder, "Background/Text").Contains("hi Amy"));
			// Once the reminder has started fading, a new line must bring its alpha back to 1 with
			// the new text.
			Until(() => reminder.canvasGroup.alpha < 1f);
			bob.Send(MessageTypeID.C_CHANNEL_CHAT, new ChatMessage(1, "again", string.Empty, Named("Bob"), "head1"));
			Until(() => reminder.canvasGroup.alpha == 1f && TestScene.Text(reminder, "Background/Text").Contains("again"));
		}
	}

	[Fact]
	public void AStickerPickedTwiceIsSentToTheChannel()
	{
		using (OtherPlayer bob = AmyAndBob())
		{
			Click("ChatWindow/SwitchBtn/Open");
			// The first click on a sticker shows a preview, and clicking the preview sends it as
			// the bracketed name.
			Click(Channel + "StickerThemeList/Scroll View/Viewport/StickerThemeListContent/Basic");
			Click("StickerImageContainer/basic_03");
			Click("StickerPreview/basic_03");
			Until(() => bob.Heard(MessageTypeID.S_CHANNEL_CHAT, (ChatMessageResponse r) => r.chatMessageList[0].words == "[basic_03]"));
		}
	}

	[Fact]
	public void TheFriendTabListsTheFriendsThatTheServerHoldsAndAPrivateLineReachesOne()
	{
		using (OtherPlayer bob = AmyAndBob(true))
		{
			Click("ChatWindow/SwitchBtn/Open");
			Click(Chat + "Titles/Friend");
			// The first friend row is Bob, named in the friend list's colour and size.
			Until(() => ScreenText(Friends + "0/Content/Info/PlayerName") == User.NickNameFormat(Named("Bob"), "#83e0f1", 24));
			Click(Friends + "0");
			Click(Chat + "Group_PlayerInformation/FunctionBtn/PrivateChat");
			Type(Chat + "Group_PrivateChatRoom/PrivateChatRoomUI/InputContainer/talk_Background/InputField", "just you");
			Click(Chat + "Group_PrivateChatRoom/PrivateChatRoomUI/InputContainer/SendChatBtn");
			Until(() => bob.Heard(MessageTypeID.S_PRIVATE_CHAT, (ChatMessage m) => m.name == Named("Amy") && m.words == "just you"));
		}
	}

	/// <summary>The chat window's groups list, and its page that creates a group.</summary>
	static void OpenGroupCreatePage()
	{
		Click("ChatWindow/SwitchBtn/Open");
		Click(Chat + "Titles/Chat");
		Click("GroupsListBtn");
		Click("FunctionBar/CreateGroup");
	}

	[Fact]
	public void AGroupsOwnerInvitesAFriendFromItsMemberList()
	{
		using (OtherPlayer bob = AmyAndBob(true))
		{
			OpenGroupCreatePage();
			Type("Info/GroupsName", "Club");
			Click("FunctionBar/CreateBtn");
			Click("GroupSetting_Owner");
			// The member list holds just the owner before a friend is invited.
			Until(() => GroupsMemberList.m_MemberList.Count == 1);
			Click("Title_FriendList/Arrow");
			// The first friend row, Bob, is picked and confirmed, so the server sends him an
			// invite naming the group.
			Click("FriendList_ScrollGrid/Viewport/Content/0/Content/SelectBtn");
			Click(Chat + "Group_GroupsMemberList/FunctionBar/ConfirmBtn");
			Until(() => bob.Heard(MessageTypeID.S_INVITE_INFO, (GroupMessage m) => m.groupName == "Club"));
		}
	}

	[Fact]
	public void AFriendPickedForANewGroupIsListedAndPickedStillWhenASearchIsClearedAndJoinsTheCreatePage()
	{
		using (AmyAndBob(true))
		{
			OpenGroupCreatePage();
			Click("MemberList/AddMemberBtn");
			Click("FriendList_ScrollGrid/Viewport/Content/0/Content/SelectBtn");
			Type(Picker + "SearchMember", "Bo");
			Click(Picker + "MemberList/Layout/Panel/Title_FriendList/Arrow");   // a search folds the list
			// The pick is kept while the search narrows the list and again after the search is
			// cleared.
			Assert.Equal(new[] { Named("Bob") + " picked" }, PickerRows());
			Type(Picker + "SearchMember", "");
			Click(Picker + "MemberList/Layout/Panel/Title_FriendList/Arrow");
			Assert.Equal(new[] { Named("Bob") + " picked" }, PickerRows());
			Click(Picker + "FunctionBar/ConfirmBtn");   // the create page lists the pick
			// Confirming the picker adds one GroupsMember to the create page, named with Bob's
			// server name; inactive members are counted too.
			Assert.Equal(Named("Bob"), Assert.Single(OnScreen<Transform>(Chat + "Group_GroupsCreate/MemberList/Layout/Panel").GetComponentsInChildren<GroupsMember>(true)).name);
		}
	}

	[Fact]
	public void AGroupChatLongerThanAPageShowsEachLineOnceWhenScrolledToTheTop()
	{
		Account("amy01", "Amy");
		EnterLobby("amy01");
		Wait(1);
		OpenGroupCreatePage();
		Type("Info/GroupsName", "Club");
		Click("FunctionBar/CreateBtn");
		Wait(1);   // the room opens, and the player's group list comes after it
		List<string> sent = new List<string>();
		// Forty-five lines run past a page, so older lines appear only once the room is scrolled
		// up.
		for (int i = 1; i <= 45; i++)
		{
			sent.Add("line " + i);
			Type(GroupRoom + "InputContainer/talk_Background/InputField", "line " + i);
			Click(GroupRoom + "InputContainer/SendChatBtn");
		}
		Until(() => GroupLines().Count == 45);
		Click(Chat + "Group_GroupsChatRoom/Back");
		// The room is left and reopened from its frame in the groups list, which shows the latest
		// lines first.
		Click("FrameGroupsChat(Clone)");
		Until(() => GroupLines().Contains("line 45"));
		// The player scrolls up to the top of the room until its first line shows.
		Scrollbar bar = OnScreen<Scrollbar>(GroupRoom + "ChatContainer/Scrollbar");
		// Each poll moves the bar off the top and back, so every try reaches the top afresh; the
		// room must end with every line once, in the order sent.
		Until(() => { bar.value = 0.5f; bar.value = 1; return GroupLines().Contains("line 1"); });
		Assert.Equal(sent, GroupLines());
	}

	[Fact]
	public void TheGiftScreenOffersTheFriendsThatTheServerHolds()
	{
		using (AmyAndBob(true))
		{
			Click("LobbyUI/Function_Icon/SendGift");
			Click("SendGroup/SelectFriend/BtnSelect");
			// The friend row is named by Bob's server name, and the chosen friend then shows on
			// the select button.
			Click("SendGroup/SelectFriend/ScrollGrid/Viewport/Content/" + Named("Bob"));
			Assert.Equal(Named("Bob"), User.NickNamePure(TestScene.Text(UIManager.instance.GetUI<SendGiftUI>(), "SendGroup/SelectFriend/BtnSelect/FriendName")));
		}
	}

	[Fact]
	public void TheDailyWheelOpensInTheLobbyAndSpinsOnceADay()
	{
		GameServer.Character amy = Account("amy01", "Amy", 1000);
		EnterLobby("amy01");
		Until(() => UIManager.instance.IsUIExistAndActive<DailyWheelingRewardsUI>());
		decimal prize;
		// The prize is read from the label of the slot that the server picked for Amy.
		lock (m_Server.World) prize = decimal.Parse(TestScene.Text(UIManager.instance.GetUI<DailyWheelingRewardsUI>(), "TurnController/m_Wheel/Slot" + amy.WheelSlot));
		Click("DailyWheelingRewardsUI/TurnController/Btn");
		// The coins label gains the prize, grouped with commas as "#,0" formats it.
		Until(() => TestScene.Text(UIManager.instance.GetUI<MainStageUI>(), "GameInfoUI/Money/txt") == (1000 + prize).ToString("#,0"));
		Until(() => !UIManager.instance.IsUIExistAndActive<DailyWheelingRewardsUI>());

		// The same day again: the day's state is asked for and the wheel stays shut.
		MessageHandler.instance.SocketDisconnect_Form_EverySTAGE("log in again");
		EnterLobby("amy01");
		// Once the day's state request has been answered, one more second passes and the wheel
		// must still be shut.
		Until(() => !MessageHandler.instance.IsInMessageType(MessageTypeID.C_REWARD_DAILY_ROULETTE_REQUEST));
		Wait(1);
		Assert.False(UIManager.instance.IsUIExistAndActive<DailyWheelingRewardsUI>());
	}
}
