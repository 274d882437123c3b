/*
 * Checks the name rule of the create-player screen and how a server refusal shows; Confirm closes
 * any earlier message, types the name, presses confirm and returns the message that follows.
 */
using UnityEngine;
using Xunit;

public class ScreenCreatePlayerTests : SceneTests
{
	static string Confirm(Transform screen, string name)
	{
		TestScene.CloseMessage();
		TestScene.Type(screen, "FirstUserPage/NameInput", name);
		TestScene.Click(screen.Find("FirstUserPage/ConfirmBtn").gameObject);
		return TestScene.Message();
	}

	[Fact]
	public void ANameNeedsOneToTwelveUnitsWithAWideCharacterCountingTwo()
	{
		Transform screen = UIManager.instance.ShowUI<CreatePlayerUI>().UIGameObject.transform;
		// Names are measured in units, a wide character counting two: "abcdefghijklm" is 13 and
		// "王小明長名字ab" is 6×2+2=14, both over 12, while "王小明abcd" is 10.
		Assert.Equal(TestScene.Text(1205001), Confirm(screen, ""));
		Assert.Equal(TestScene.Text(9000094), Confirm(screen, "abcdefghijklm"));
		Assert.Equal(TestScene.Text(9000094), Confirm(screen, "王小明長名字ab"));
		// Accepted names go on to the server; with no connection the screen says the server is down.
		Assert.Equal(TestScene.Text(10000), Confirm(screen, "王小明abcd"));
		Assert.Equal(TestScene.Text(10000), Confirm(screen, "王小明"));
	}

	[Fact]
	public void TheServersRefusalOfANameShowsItsText()
	{
		UIManager.instance.ShowUI<CreatePlayerUI>();
		SAccountMessageData refusal = new SAccountMessageData();
		refusal.setErrorCode((int)MessageErrorCode.ACCOUNT_CHARACTER_NAME_USED);
		TestScene.Receive(MessageTypeID.S_ACCOUNT_MESSAGE, refusal);
		TestScene.Frame();
		Assert.Equal(TestScene.Text(10003), TestScene.Message());
	}
}
