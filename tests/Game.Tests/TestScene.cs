using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The program's start scene (the host's StartScene), built by the first test and kept for the run,
/// as the game keeps it: UIManager, AudioManager, MessageHandler and GameMain hold on to what they
/// find at the start. GameMain stays disabled, so the game does not start (StartTests start it);
/// PlayerPrefs and SQLite live in a temp folder. A test opens its screens through UIManager or makes
/// its objects, runs frames, and calls Close, which destroys what it made, unloads the screens and
/// forgets the stage and the player.
/// </summary>
static class TestScene
{
	public static void Open()
	{
		if (StartScene.UIRoot == null)
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
			string folder = Application.persistentDataPath;
			AppDomain.CurrentDomain.ProcessExit += delegate { try { Directory.Delete(folder, true); } catch (IOException) { } };
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			StartScene.Build();
			GameMain.instance.enabled = false;
		}
		Utility.CommonTool.CoroutineManager.Initialization();
		UIManager.instance.init();
	}

	public static void Close(params Object[] made)
	{
		foreach (Object o in made)
			Object.DestroyImmediate(o is Component c ? c.gameObject : o);
		if (StageManager.instance.getNowStage() != null)
			StageManager.instance.getNowStage().suspend();
		StageManager.instance.init();
		UIManager.instance.unloadAllUIGObj();
		MainStageUI.GameInterface = null;
		GameEventManger.instance.removeAllEventListener();
		HotKeyManager.Escmanger.Clear();
		HotKeyManager.HotkeyObjList.Clear();
		HotKeyManager.MainHotKey.Clear();
		HotKeyManager.ClearGameHotKey();
		HotKeyManager.TextInput = false;
		HotKeyManager.ChatInput = false;
		HotKeyManager.MsgEsc = false;
		User.instance.Clear_User_Instance();
		InstanceMaker<GameLimitInfo>.Instance.SetLimitState(GameLimitInfo.Limit.Null);
		LoginConfig.IsSetPassword = false;
		PlayerPrefs.DeleteAll();
		PlayerLoop.Frame(0f);
	}

	/// <summary>The lobby stage that the games play in (it collects their won scores).</summary>
	public static void EnterLobby()
	{
		StageManager.instance.changeStage(StageType.STAGE_MAIN);
	}

	/// <summary>
	/// The player as the zone login sets it (GameLimitInfo, then User.SetUserInfo).
	/// </summary>
	public static void LogIn(string name, int level, string gold, bool trial = false)
	{
		SSimplePlayer player = new SSimplePlayer();
		player.setZoneId("LOBBY");
		player.setGuid(new GUID { firstId = 1, secId = 2, lastId = 3 });
		player.setStrGuid("1-2-3");
		player.setAccountId(new GUID { firstId = 7, secId = 8, lastId = 9 });
		player.setName(name);
		player.setFacephoto("head1");
		player.setLevel(level);
		player.setTrialAccount(trial);
		player.setGoldCoin(gold);
		player.setTrialCoin(gold);
		player.setLuckyCoin("0");
		player.setTotalExp("0");
		player.setCurrentExp("0");
		player.setToNextLevelExp("100");
		player.setItemFields(new List<ItemField>());
		player.setItems(new List<SSimpleItem>());
		player.isVerifiedMember = true;
		InstanceMaker<GameLimitInfo>.Instance.SetLimitState(player);
		User.instance.SetUserInfo(player);
	}

	/// <summary>
	/// The chat window of a logged-in player whose social lists have come (S_GET_SOCIAL_LIST).
	/// </summary>
	public static ChatWindow OpenChat()
	{
		LogIn("Amy", 5, "5000");
		ChatWindow window = UIManager.instance.ShowUI<ChatWindow>();
		SocialDataListResponse lists = new SocialDataListResponse { friendList = new List<PlayerSocialData>(), ignoreList = new List<PlayerSocialData>(), admittedList = new List<PlayerSocialData>() };
		Receive(MessageTypeID.S_GET_SOCIAL_LIST, lists);
		// The window takes a message a frame, after those that came before.
		for (int i = 0; i < 100 && User.instance.chatRoomData.admittedList != lists.admittedList; i++) Frame();
		return window;
	}

	/// <summary>One frame of the player loop and of the screens, as GameMain runs them.</summary>
	public static void Frame(float seconds = 0.1f)
	{
		PlayerLoop.Frame(seconds);
		UIManager.instance.Update(seconds);
	}

	/// <summary>Runs frames of dt seconds until done() or the time runs out.</summary>
	public static void Run(float seconds, Func<bool> done = null, float dt = 0.05f)
	{
		for (float t = 0; t < seconds && (done == null || !done()); t += dt)
			PlayerLoop.Frame(dt);
	}

	/// <summary>Runs a coroutine of the game on the player loop to its end.</summary>
	public static void Play(MonoBehaviour on, IEnumerator routine, float seconds = 60f)
	{
		bool ended = false;
		on.StartCoroutine(Wrap(routine, () => ended = true));
		Run(seconds, () => ended);
		Assert.True(ended, "the coroutine did not end");
	}

	static IEnumerator Wrap(IEnumerator routine, Action onEnd)
	{
		yield return routine;
		onEnd();
	}

	/// <summary>A component of type T on a blank prefab whose serialized references are blank objects; fill() sets what the prefab would (its arrays), then a copy enters the scene and wakes.</summary>
	public static T Make<T>(Action<T> fill = null) where T : Component
	{
		T prefab = Placeholder.Prefab(typeof(T).Name).GetComponent<T>();
		if (fill != null) fill(prefab);
		return Object.Instantiate(prefab);
	}

	/// <summary>A server message as the network hands it to its listeners.</summary>
	public static void Receive(MessageTypeID id, object data)
	{
		GameEventManger.instance.dispatchEvent(new GameEventArgs((int)id, data));
	}

	/// <summary>A click as the event system gives it: to the object's enabled handlers.</summary>
	public static void Click(GameObject button)
	{
		ExecuteEvents.Execute(button, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
	}

	public static void Type(Transform screen, string path, string text)
	{
		screen.Find(path).GetComponent<InputField>().text = text;
	}

	public static string Text(UIBase ui, string path)
	{
		return ui.GetUIComponent<Text>(path).text;
	}

	/// <summary>The string-table text of id, which must not be empty (or the test would prove nothing).</summary>
	public static string Text(int id)
	{
		string text = StringTable_AMFConfig.instance.GetString(id);
		if (string.IsNullOrEmpty(text)) throw new InvalidOperationException("string " + id + " is not in the table");
		return text;
	}

	/// <summary>The text of the message box's window on show, or null when none is.</summary>
	public static string Message()
	{
		if (!UIManager.instance.IsUIExistAndActive<MessageBoxUI>()) return null;
		foreach (Text text in UIManager.instance.GetUI<MessageBoxUI>().UIGameObject.GetComponentsInChildren<Text>())
			if (text.name == "Text" && text.transform.parent.name.StartsWith("Window")) return text.text;
		return null;
	}

	public static void CloseMessage()
	{
		if (UIManager.instance.IsUIExist<MessageBoxUI>()) UIManager.instance.GetUI<MessageBoxUI>().hideUI();
	}
}

/// <summary>A test class whose every test opens the scene and closes it at its end.</summary>
public abstract class SceneTests : IDisposable
{
	protected SceneTests()
	{
		TestScene.Open();
	}

	public virtual void Dispose()
	{
		TestScene.Close();
	}
}
