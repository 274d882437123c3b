/*
 * Checks MessageBoxUI on the test scene. Each test takes the box from UIManager, finds its texts
 * and buttons by path under the System or Lobby group, and presses them with TestScene.Click. The
 * tests cover a button running its callback with the param, a callback opening the next message
 * after the box has closed, and a countdown that closes the box through its close callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FrameworkMessageBoxTests : SceneTests
{
	readonly MessageBoxUI m_Box;

	public FrameworkMessageBoxTests()
	{
		m_Box = UIManager.instance.GetUI<MessageBoxUI>();
	}

	[Fact]
	public void AButtonClosesTheBoxAndRunsItsCallbackWithTheParam()
	{
		List<string> calls = new List<string>();
		// The last argument, 7, is the param handed to whichever callback the pressed button runs,
		// so pressing No records "no 7".
		m_Box.ShowSystemWindow("Leave the game?", MessageBoxType.BOX_YES_NO, null, p => calls.Add("yes " + p), p => calls.Add("no " + p), 7);
		Assert.Equal("Leave the game?", TestScene.Text(m_Box, "System/Window_YesNo/Text"));

		TestScene.Click(m_Box.GetUIComponent<GameObject>("System/Window_YesNo/NoBtn"));
		Assert.Equal(new[] { "no 7" }, calls);
		Assert.True(m_Box.IsHide());
	}

	[Fact]
	public void TheBoxClosesBeforeTheCallbackRunsSoTheCallbackMayShowTheNextMessage()
	{
		m_Box.ShowSystemWindow("Saved.", MessageBoxType.BOX_OK, p => m_Box.ShowLobbyWindow("Next message", MessageBoxType.BOX_OK));
		TestScene.Click(m_Box.GetUIComponent<GameObject>("System/Window_OK/OKBtn"));

		// The box still shows because the callback opened the lobby window after the system one
		// had closed. The System group is now inactive and the Lobby window holds the new text.
		Assert.False(m_Box.IsHide());
		Assert.False(m_Box.GetUIComponent<GameObject>("System").activeSelf);
		Assert.Equal("Next message", TestScene.Text(m_Box, "Lobby/Window_OK/Text"));
	}

	[Fact]
	public void ACountdownBoxClosesItselfThroughTheCloseCallback()
	{
		object closed = null;
		// The final 2f is the countdown in seconds and "param" is the value passed to the close
		// callback. The test expects nothing to happen before 2 s have passed.
		m_Box.ShowCustomWindow("The server closes soon", MessageBoxType.BOX_Custom_1btn, "Back", null, null, null, null, "param", true, false, p => closed = p, true, false, false, 2f);
		Assert.Equal("Back", TestScene.Text(m_Box, "System/Window_Custom_1btn/OKBtn/Text"));

		UIManager.instance.Update(1.5f);   // as GameMain.Update does each frame
		Assert.Null(closed);
		// 1.5 + 1 = 2.5 s, which passes the 2 s countdown, so the close callback now receives
		// "param" and the box is hidden.
		UIManager.instance.Update(1f);
		Assert.Equal("param", closed);
		Assert.True(m_Box.IsHide());
	}
}
