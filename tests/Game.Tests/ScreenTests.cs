using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the screens need of the start scene (the camera, the canvas under SceneObjRoot, the
/// "Application" object with its AudioController and ResourceCenter, a MessageHandler), built by the
/// first test that needs them, with PlayerPrefs and SQLite in a temp folder. A test opens its screens
/// through UIManager, runs frames as GameMain does, and calls Close, which unloads them and forgets
/// the player.
/// </summary>
static class ScreenScene
{
	/// <summary>
	/// Builds what is missing (another test class may have built the same objects already).
	/// </summary>
	public static void Open()
	{
		if (GameObject.Find("Application") == null)
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "screen-tests-" + Environment.ProcessId);
			string folder = Application.persistentDataPath;
			AppDomain.CurrentDomain.ProcessExit += delegate { try { Directory.Delete(folder, true); } catch (IOException) { } };
			GameObject camera = new GameObject("Camera");
			camera.AddComponent<Camera>();
			GameObject root = new GameObject("SceneObjRoot");
			GameObject canvas = new GameObject("Canvas");
			canvas.transform.SetParent(root.transform);
			canvas.AddComponent<Canvas>().worldCamera = camera.GetComponent<Camera>();
			GameObject app = new GameObject("Application");
			app.AddComponent<AudioController>();
			app.AddComponent<ResourceCenter>();
		}
		if (MessageHandler.instance == null)
			new GameObject("MessageHandler").AddComponent<MessageHandler>();
		Utility.CommonTool.CoroutineManager.Initialization();
		UIManager.instance.init();
	}

	public static void Close()
	{
		UIManager.instance.unloadAllUIGObj();
		GameEventManger.instance.removeAllEventListener();
		HotKeyManager.Escmanger.Clear();
		HotKeyManager.HotkeyObjList.Clear();
		HotKeyManager.MainHotKey.Clear();
		HotKeyManager.ClearGameHotKey();
		HotKeyManager.TextInput = false;
		HotKeyManager.MsgEsc = false;
		User.instance.Clear_User_Instance();
		InstanceMaker<GameLimitInfo>.Instance.SetLimitState(GameLimitInfo.Limit.Null);
		LoginConfig.IsSetPassword = false;
		PlayerPrefs.DeleteAll();
		PlayerLoop.Frame(0f);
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
		ChatRoomData chat = User.instance.chatRoomData;
		chat.friendList = new EventList<PlayerSocialData>(new List<PlayerSocialData>());
		chat.ignoreList = new List<PlayerSocialData>();
		chat.admittedList = new List<PlayerSocialData>();
		// What the chat window's prefab holds: its badges start at 0 and each room knows its type.
		Transform prefab = Resources.Load<GameObject>("Prefabs/UI/ChatWindow").transform.Find("GroupMask/Group");
		foreach (string badge in new[] { "ChatRemind", "FriendRemind", "CustomRemind" })
			prefab.Find("Titles/" + badge + "/Text").GetComponent<Text>().text = "0";
		prefab.Find("Group_Chat/ChatRoomUI").GetComponent<ChatRoomUI>().m_ChatRoomType = ChatRoomType.PUBLIC;
		prefab.Find("Group_PrivateChatRoom/PrivateChatRoomUI").GetComponent<ChatRoomUI>().m_ChatRoomType = ChatRoomType.PRIVATE;
		prefab.Find("Group_GroupsChatRoom/GroupsChatRoomUI").GetComponent<ChatRoomUI>().m_ChatRoomType = ChatRoomType.GROUPS;
		prefab.Find("Group_OnlineService/ChatRoomUI").GetComponent<ChatRoomUI>().m_ChatRoomType = ChatRoomType.SERVICE;
		return UIManager.instance.ShowUI<ChatWindow>();
	}

	/// <summary>The five refine stars of an item card and their two faces, as its prefab holds them.</summary>
	public static void Stars(ItemCardStar stars)
	{
		stars.starsprit = new[] { (Sprite)Placeholder.Asset(typeof(Sprite), "off"), (Sprite)Placeholder.Asset(typeof(Sprite), "on") };
		stars.stars = new Image[5];
		for (int i = 0; i < 5; i++) stars.stars[i] = stars.transform.Find("Star" + i).GetComponent<Image>();
	}

	/// <summary>One frame of the player loop and of the screens, as GameMain runs them.</summary>
	public static void Frame(float seconds = 0.1f)
	{
		PlayerLoop.Frame(seconds);
		UIManager.instance.Update(seconds);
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

	/// <summary>The text of the message box's window on show, or null when none is.</summary>
	public static string Message()
	{
		if (!UIManager.instance.IsUIExistAndActive<MessageBoxUI>()) return null;
		foreach (Text text in UIManager.instance.GetUI<MessageBoxUI>().UIGameObject.GetComponentsInChildren<Text>())
			if (text.name == "Text" && text.transform.parent.name.StartsWith("Window")) return text.text;
		return null;
	}

	/// <summary>The string-table text of id, which must not be empty (or the test would prove nothing).</summary>
	public static string Text(int id)
	{
		string text = StringTable_AMFConfig.instance.GetString(id);
		if (string.IsNullOrEmpty(text)) throw new InvalidOperationException("string " + id + " is not in the table");
		return text;
	}

	public static void CloseMessage()
	{
		if (UIManager.instance.IsUIExist<MessageBoxUI>()) UIManager.instance.GetUI<MessageBoxUI>().hideUI();
	}
}
