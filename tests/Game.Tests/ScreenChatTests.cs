/*
 * Tests the chat screens: a public line from the server becoming a row, stickers, inline emoticons
 * in EmoticonText, and the local chat history kept by SQLiteManager. Server lines are fed with
 * Receive and then several frames, and rows are read from the public room's Infinity list. The
 * emoticon test builds its own EmoticonDB and labels and destroys them afterwards, and the history
 * test deletes what it saved, so neither leaves state for other tests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenChatTests : SceneTests
{
	/// <summary>A public line from another player, as the server sends it, and the row that shows it.</summary>
	static RectTransform PublicLine(ChatWindow window, string name, string words)
	{
		ChatMessageResponse response = new ChatMessageResponse { errorCode = 1 };
		response.chatMessageList.Add(new ChatMessage(1) { name = name, words = words, facephoto = "head2" });
		TestScene.Receive(MessageTypeID.S_CHANNEL_CHAT, response);
		// Five frames are run before reading, and the newest row is the last entry in the room's
		// list.
		for (int i = 0; i < 5; i++) TestScene.Frame();
		Infinity rows = window.m_PublicChannel_ChatRoom.inf;
		return rows.list[rows.list.Count - 1].rect;
	}

	[Fact]
	public void APublicLineArrivingShowsInThePublicRoomWithItsSender()
	{
		RectTransform row = PublicLine(TestScene.OpenChat(), "Bob#0001", "hello there");
		Assert.NotNull(row);
		Assert.Equal("hello there", row.Find("Bubble/Text").GetComponent<EmoticonText>().text);
		Assert.Contains("Bob", row.Find("Name").GetComponent<Text>().text);
	}

	[Fact]
	public void AStickerLineShowsItsImageInPlaceOfText()
	{
		RectTransform row = PublicLine(TestScene.OpenChat(), "Bob#0001", "[animal_03]");
		Assert.True(row.Find("Bubble/Image").gameObject.activeSelf);
		Assert.False(row.Find("Bubble/Text").gameObject.activeSelf);
		Assert.Equal("animal_03", row.Find("Bubble/Image").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void OnlyAWholeLineNamingAKnownStickerIsASticker()
	{
		// Only a whole message that is a known sticker name in square brackets counts:
		// "[basic_09]" is not a known name, and neither a bare name nor one inside other words
		// counts.
		Assert.True(StickerManager.IsSticker("[basic_01]"));
		Assert.True(StickerManager.IsSticker("[animal_08]"));
		Assert.False(StickerManager.IsSticker("[basic_09]"));
		Assert.False(StickerManager.IsSticker("basic_01"));
		Assert.False(StickerManager.IsSticker("see [basic_01]"));
		// "[smile]" has the bracket form but names no sticker, so no sprite is loaded.
		Assert.Null(StickerManager.LoadSpriteByMessage("[smile]"));
	}

	[Fact]
	public void AKnownEmoticonShowsAsItsImageInAOneEmGapAndOtherBracesStayText()
	{
		// A one-entry emoticon table holding only smile, so {wink} has no entry and stays text.
		GameObject db = new GameObject("EmoticonDB");
		EmoticonImage smile = new GameObject("smile", typeof(RectTransform)).AddComponent<EmoticonImage>();
		smile.sprite = (Sprite)Placeholder.Asset(typeof(Sprite), "smile");
		db.AddComponent<EmoticonDB>().emotions.Add(smile);
		EmoticonText label = new GameObject("Text", typeof(RectTransform)).AddComponent<EmoticonText>();
		Text gap = new GameObject("Gap", typeof(RectTransform)).AddComponent<Text>();
		try
		{
			// The text property returns what was set, braces included, while the drawn line has
			// the known emoticon replaced by a U+3000 ideographic space, the gap that its image
			// fills.
			label.text = "hi {smile} and {wink}";
			Assert.Equal("hi {smile} and {wink}", label.text);
			// What is drawn is the line with the gap: as wide as that line in a plain label.
			gap.text = "hi \u3000 and {wink}";
			Assert.Equal(gap.preferredWidth, label.preferredWidth);
			EmoticonImage[] shown = label.GetComponentsInChildren<EmoticonImage>();
			Assert.Single(shown);
			Assert.Same(smile.sprite, shown[0].sprite);

			// A line with no emoticons hides the image made earlier rather than destroying it.
			label.text = "no faces";
			Assert.False(shown[0].gameObject.activeSelf);
		}
		finally
		{
			// The static Instance is cleared so later tests do not find this table.
			EmoticonDB.Instance = null;
			UnityEngine.Object.DestroyImmediate(db);
			UnityEngine.Object.DestroyImmediate(smile.gameObject);
			UnityEngine.Object.DestroyImmediate(label.gameObject);
			UnityEngine.Object.DestroyImmediate(gap.gameObject);
		}
	}

	[Fact]
	public void TheChatHistoryKeepsEachPlayersLinesByConversationWithQuotesIntact()
	{
		// The apostrophe in the player's name checks that stored and queried values keep their
		// quotes.
		TestScene.LogIn("Chat'Keeper", 5, "0");
		SQLiteManager history = SQLiteManager.Instance;
		try
		{
			// Private lines file under the other party whichever way they went, and the group line
			// under its group ID; GetChatData returns them by time, so the group line at 1500
			// falls between the two at 1000 and 2000.
			history.SaveChatData(new ChatMessage { name = "Bob", listeners = "Chat'Keeper", words = "it's me", nowTime = 1000 }, false);
			history.SaveChatData(new ChatMessage { name = "Chat'Keeper", listeners = "Bob", words = "hi Bob", nowTime = 2000 }, false);
			history.SaveChatData(new ChatMessage(901) { name = "Cy", words = "team line", nowTime = 1500 }, true);
			// Marks the player's line to Bob at time 2000 as read by him, while Bob's own line at
			// 1000 stays unread.
			history.ChatReadByOther("Bob", 2000);

			List<ChatLogSchema> lines = history.GetChatData();
			Assert.Equal(new[] { "Bob:it's me", "901:team line", "Bob:hi Bob" }, lines.ConvertAll(l => l.GetID() + ":" + l.GetContent()));
			Assert.False(lines[0].IsRead());
			Assert.True(lines[2].IsRead());

			// History belongs to the logged-in player: another login sees none, and logging back
			// in finds it again.
			TestScene.LogIn("Other", 5, "0");
			Assert.Empty(history.GetChatData());
			TestScene.LogIn("Chat'Keeper", 5, "0");
			// Deleting by speaker Bob removes only Bob's own line, so the player's "hi Bob" in the
			// same conversation stays.
			history.DeleteChatBySpeaker("Bob");
			history.DeleteGroupChat("901");
			Assert.Equal(new[] { "hi Bob" }, history.GetChatData().ConvertAll(l => l.GetContent()));
		}
		finally
		{
			// Clears every speaker used here so a rerun starts from an empty history.
			TestScene.LogIn("Chat'Keeper", 5, "0");
			history.DeleteChatBySpeaker("Bob");
			history.DeleteChatBySpeaker("Cy");
			history.DeleteChatBySpeaker("Chat'Keeper");
		}
	}
}
