/*
 * Drives the hot keys through the test scene's input. Press holds a key for one frame of 0.02 s
 * and releases it in the next. The tests check three things: Esc closes the message box on top
 * before any handler in Escmanger; a box that Esc may not close keeps Esc from the handlers
 * beneath it; and letter keys are ignored while TextInput is set, while Enter still fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FrameworkHotKeyTests : SceneTests
{
	static void Press(KeyCode key)
	{
		Input.PressKey(key);
		PlayerLoop.Frame(0.02f);
		Input.ReleaseKey(key);
		PlayerLoop.Frame(0.02f);
	}

	[Fact]
	public void EscClosesTheWindowOnTopAndThenTheOneUnderIt()
	{
		List<string> closed = new List<string>();
		Action closeBank = null;
		// The action is declared as null first so that the lambda can name itself when it removes
		// itself from Escmanger after running.
		closeBank = () => { closed.Add("bank"); HotKeyManager.Escmanger.Remove(closeBank); };
		HotKeyManager.Escmanger.Add(closeBank);
		MessageBoxUI box = UIManager.instance.GetUI<MessageBoxUI>();
		// The final argument is the close callback, which the test expects the first Esc to call.
		box.ShowSystemWindow("Leave the bank?", MessageBoxType.BOX_YES_NO, null, null, null, null, false, p => closed.Add("box"));
		PlayerLoop.Frame(0.02f);   // the player sees the box

		Press(KeyCode.Escape);
		Assert.Equal(new[] { "box" }, closed);
		Assert.True(box.IsHide());
		Press(KeyCode.Escape);
		Assert.Equal(new[] { "box", "bank" }, closed);
	}

	[Fact]
	public void ABoxThatEscDoesNotCloseKeepsEscFromTheWindowsUnderIt()
	{
		bool bankClosed = false;
		HotKeyManager.Escmanger.Add(() => bankClosed = true);
		MessageBoxUI box = UIManager.instance.GetUI<MessageBoxUI>();
		box.ShowCustomWindow("Under maintenance", MessageBoxType.BOX_Custom_1btn, "OK", null);
		PlayerLoop.Frame(0.02f);

		// The custom one-button box is given no close callback. The test expects Esc neither to
		// hide it nor to reach the bank handler beneath it.
		Press(KeyCode.Escape);
		Assert.False(bankClosed);
		Assert.False(box.IsHide());
	}

	[Fact]
	public void TheLetterKeysAreOffWhileTextIsTypedAndEnterIsNot()
	{
		List<string> pressed = new List<string>();
		HotKeyManager.MainHotKey[HotKeyManager.HotKey.KeyC] = () => pressed.Add("chat");
		HotKeyManager.MainHotKey[HotKeyManager.HotKey.Enter] = () => pressed.Add("enter");

		HotKeyManager.TextInput = true;
		Press(KeyCode.C);
		Press(KeyCode.Return);
		HotKeyManager.TextInput = false;
		Press(KeyCode.C);
		// Only the later C and the Return are recorded. The first C was pressed while TextInput
		// was true and is dropped, but Return still fires then.
		Assert.Equal(new[] { "enter", "chat" }, pressed);
	}
}
