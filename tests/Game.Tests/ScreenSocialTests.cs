/*
 * Tests the friend lists in ChatRoomData and group join or leave notices as server messages
 * arrive. Social sends an S_SOCIAL_CHANGE with a social type, an operation and a name, then runs a
 * frame. Every Receive is followed by a frame before the lists are read.
 */
using System.Collections.Generic;
using Xunit;

public class ScreenSocialTests : SceneTests
{
	static List<string> Names(IEnumerable<PlayerSocialData> list)
	{
		List<string> names = new List<string>();
		foreach (PlayerSocialData p in list) names.Add(p.name);
		return names;
	}

	static void Social(int socialType, int operationType, string name)
	{
		TestScene.Receive(MessageTypeID.S_SOCIAL_CHANGE, new SocialMessage(socialType, operationType, name, "head2") { errorCode = 1 });
		TestScene.Frame();
	}

	[Fact]
	public void AnAnsweredRequestLeavesThePendingListAndOnlyAYesMakesAFriendOnce()
	{
		TestScene.OpenChat();
		ChatRoomData chat = User.instance.chatRoomData;
		TestScene.Receive(MessageTypeID.S_SOCIAL_ADMITTED, new PlayerSocialData("Bob", true, false, "head2"));
		TestScene.Receive(MessageTypeID.S_SOCIAL_ADMITTED, new PlayerSocialData("Cy", true, false, "head3"));
		// After two frames both requests are in admittedList, in the order they came.
		TestScene.Frame();
		TestScene.Frame();
		Assert.Equal(new[] { "Bob", "Cy" }, Names(chat.admittedList));

		Social(2, 0, "Bob");   // Bob's request accepted
		Social(2, 1, "Cy");    // Cy's request refused
		// Either answer removes the request, but only the accepted one adds a friend.
		Assert.Empty(chat.admittedList);
		Assert.Equal(new[] { "Bob" }, Names(chat.friendList));

		Social(0, 0, "Bob");   // added again: still one Bob
		Assert.Equal(new[] { "Bob" }, Names(chat.friendList));
		Social(0, 1, "Bob");   // removed
		Assert.Empty(chat.friendList);
	}

	[Fact]
	public void AMembersJoinOrLeaveIsToldInThatGroupsChatButNotThePlayersOwn()
	{
		ChatWindow window = TestScene.OpenChat();
		// The group goes into the player's list with createTime 55, which the chat entry made for
		// it copies.
		User.instance.chatRoomData.m_PlayerGroupList.Add(new ChannelInfo("Team", 901) { createTime = 55 });

		TestScene.Receive(MessageTypeID.S_GROUP_JOIN_LEAVE_NOTIFY, new ChatStatusNotify { playerName = "Bob", groupID = 901, playerStatus = 1 });
		TestScene.Frame();
		TestScene.Receive(MessageTypeID.S_GROUP_JOIN_LEAVE_NOTIFY, new ChatStatusNotify { playerName = "Amy", groupID = 901, playerStatus = 2 });
		TestScene.Frame();
		TestScene.Receive(MessageTypeID.S_GROUP_JOIN_LEAVE_NOTIFY, new ChatStatusNotify { playerName = "Cy", groupID = 902, playerStatus = 1 });
		TestScene.Frame();

		// Only group 901 gets an entry, and only Bob's join adds a system line; the notice about
		// Amy and the one for group 902 add nothing.
		GroupsChatPlayer team = Assert.Single(window.m_GroupsGroup.m_GroupsChatPlayerList);
		Assert.Equal(901, team.m_GroupsID);
		Assert.Equal(55, team.m_createTime);
		GroupsChatData line = Assert.Single(team.m_GroupsChatDataList);
		Assert.Equal("Bob " + TestScene.Text(30134), line.Send_Word);
		Assert.Equal(chatType.System, line.Send_Type);
	}
}
