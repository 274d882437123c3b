using System;
using UnityEngine;
using Xunit;

public class ScreenCreatePlayerTests : IDisposable
{
	public ScreenCreatePlayerTests() { ScreenScene.Open(); }

	public void Dispose() { ScreenScene.Close(); }

	static string Confirm(Transform screen, string name)
	{
		ScreenScene.CloseMessage();
		ScreenScene.Type(screen, "FirstUserPage/NameInput", name);
		ScreenScene.Click(screen.Find("FirstUserPage/ConfirmBtn").gameObject);
		return ScreenScene.Message();
	}

	[Fact]
	public void ANameNeedsOneToTwelveUnitsWithAWideCharacterCountingTwo()
	{
		Transform screen = UIManager.instance.ShowUI<CreatePlayerUI>().UIGameObject.transform;
		Assert.Equal(ScreenScene.Text(1205001), Confirm(screen, ""));
		Assert.Equal(ScreenScene.Text(9000094), Confirm(screen, "abcdefghijklm"));
		Assert.Equal(ScreenScene.Text(9000094), Confirm(screen, "王小明長名字ab"));
		// Accepted names go on to the server; with no connection the screen says the server is down.
		Assert.Equal(ScreenScene.Text(10000), Confirm(screen, "王小明abcd"));
		Assert.Equal(ScreenScene.Text(10000), Confirm(screen, "王小明"));
	}

	[Fact]
	public void TheServersRefusalOfANameShowsItsText()
	{
		UIManager.instance.ShowUI<CreatePlayerUI>();
		SAccountMessageData refusal = new SAccountMessageData();
		refusal.setErrorCode((int)MessageErrorCode.ACCOUNT_CHARACTER_NAME_USED);
		ScreenScene.Receive(MessageTypeID.S_ACCOUNT_MESSAGE, refusal);
		ScreenScene.Frame();
		Assert.Equal(ScreenScene.Text(10003), ScreenScene.Message());
	}
}
