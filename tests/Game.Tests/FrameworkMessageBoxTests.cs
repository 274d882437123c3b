using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class FrameworkMessageBoxTests : IDisposable
{
	readonly MessageBoxUI m_Box;

	public FrameworkMessageBoxTests()
	{
		FrameworkScene.Open();
		m_Box = UIManager.instance.GetUI<MessageBoxUI>();
	}

	public void Dispose()
	{
		FrameworkScene.Close();
	}

	[Fact]
	public void AButtonClosesTheBoxAndRunsItsCallbackWithTheParam()
	{
		List<string> calls = new List<string>();
		m_Box.ShowSystemWindow("Leave the game?", MessageBoxType.BOX_YES_NO, null, p => calls.Add("yes " + p), p => calls.Add("no " + p), 7);
		Assert.Equal("Leave the game?", FrameworkScene.Text(m_Box, "System/Window_YesNo/Text"));

		FrameworkScene.Click(m_Box, "System/Window_YesNo/NoBtn");
		Assert.Equal(new[] { "no 7" }, calls);
		Assert.True(m_Box.IsHide());
	}

	[Fact]
	public void TheBoxClosesBeforeTheCallbackRunsSoTheCallbackMayShowTheNextMessage()
	{
		m_Box.ShowSystemWindow("Saved.", MessageBoxType.BOX_OK, p => m_Box.ShowLobbyWindow("Next message", MessageBoxType.BOX_OK));
		FrameworkScene.Click(m_Box, "System/Window_OK/OKBtn");

		Assert.False(m_Box.IsHide());
		Assert.False(m_Box.GetUIComponent<GameObject>("System").activeSelf);
		Assert.Equal("Next message", FrameworkScene.Text(m_Box, "Lobby/Window_OK/Text"));
	}

	[Fact]
	public void ACountdownBoxClosesItselfThroughTheCloseCallback()
	{
		object closed = null;
		m_Box.ShowCustomWindow("The server closes soon", MessageBoxType.BOX_Custom_1btn, "Back", null, null, null, null, "param", true, false, p => closed = p, true, false, false, 2f);
		Assert.Equal("Back", FrameworkScene.Text(m_Box, "System/Window_Custom_1btn/OKBtn/Text"));

		UIManager.instance.Update(1.5f);   // as GameMain.Update does each frame
		Assert.Null(closed);
		UIManager.instance.Update(1f);
		Assert.Equal("param", closed);
		Assert.True(m_Box.IsHide());
	}
}

/// <summary>
/// The part of the start scene that the framework and network tests need: the camera and the canvas
/// under SceneObjRoot, the "Application" object, MessageHandler, HotKeyManager and GameMain (disabled,
/// so that the game itself does not start). Built once and kept for the run, as the game keeps it:
/// UIManager, AudioManager, MessageHandler and GameMain hold on to what they find at the start. What
/// another test class has built already is used as it is.
/// </summary>
static class FrameworkScene
{
	static bool s_Built;

	public static void Open()
	{
		if (!s_Built)
		{
			s_Built = true;
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "framework-tests-" + Environment.ProcessId);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			if (GameObject.Find("SceneObjRoot") == null)
			{
				Camera camera = new GameObject("Camera").AddComponent<Camera>();
				GameObject canvas = new GameObject("Canvas");
				canvas.transform.SetParent(new GameObject("SceneObjRoot").transform);
				canvas.AddComponent<Canvas>().worldCamera = camera;
			}
			if (GameObject.Find("Application") == null)
			{
				GameObject application = new GameObject("Application");
				application.AddComponent<AudioController>();
				application.AddComponent<ResourceCenter>();
			}
			GameObject main = new GameObject("GameMain");
			main.SetActive(false);
			if (UnityEngine.Object.FindObjectOfType<GameMain>() == null)
			{
				Transform canvas = GameObject.Find("SceneObjRoot").transform.Find("Canvas");
				GameMain gameMain = main.AddComponent<GameMain>();
				gameMain.m_ScreenSetting = new ScreenSetting();
				gameMain.m_Canvas = canvas.GetComponent<CanvasScaler>();
				if (gameMain.m_Canvas == null) gameMain.m_Canvas = canvas.gameObject.AddComponent<CanvasScaler>();
				gameMain.m_RootTrans = canvas;
				gameMain.enabled = false;
			}
			if (MessageHandler.instance == null) main.AddComponent<MessageHandler>();
			if (UnityEngine.Object.FindObjectOfType<HotKeyManager>() == null) main.AddComponent<HotKeyManager>();
			main.SetActive(true);
		}
		UIManager.instance.init();
	}

	/// <summary>Unloads the screens that a test opened and drops the Esc handlers it left.</summary>
	public static void Close()
	{
		HotKeyManager.Escmanger.Clear();
		HotKeyManager.HotkeyObjList.Clear();
		UIManager.instance.unloadAllUIGObj();
		PlayerLoop.Frame(0f);
	}

	/// <summary>A click as the event system gives it: to the enabled handlers of the screen's child.</summary>
	public static void Click(UIBase ui, string path)
	{
		ExecuteEvents.Execute(ui.GetUIComponent<GameObject>(path), new PointerEventData(null), ExecuteEvents.pointerClickHandler);
	}

	public static string Text(UIBase ui, string path)
	{
		return ui.GetUIComponent<Text>(path).text;
	}
}
