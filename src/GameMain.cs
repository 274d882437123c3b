/*
 * A persistent Unity MonoBehaviour that boots the client and drives its per-frame loop: Awake
 * registers the first instance as the static singleton, and Start sets screen, input, debug and
 * audio options before calling Init, which starts the managers, enters the login stage and fires
 * the first version check. Update measures real elapsed time and hands it to the stage, timer, UI
 * and game managers in that order. The pause and quit callbacks tell the server about background
 * and foreground mode, reconnect or disconnect according to the current stage and the pause
 * length, and ask for confirmation before quitting. Version and important-notice checks download
 * XML in coroutines, each guarded by its own lock flag and retried, and turn the parsed values
 * into release flags, update prompts and notices. pauseStartTime is shared by the pause handler
 * and the two background timers, and a five-second heartbeat can be switched on and off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.Xml.Linq;
using Stopwatch = System.Diagnostics.Stopwatch;
using Process = System.Diagnostics.Process;
using Enum = System.Enum;
using System;
using System.Net;
using System.IO;
using System.Collections;
using UnityEngine.Networking;
using Utility.CommonTool;
using System.Threading;
using Sirenix.OdinInspector;

public class GameMain : MonoBehaviour
{
	/// <summary>
	/// Copied to StageManager.instance.language in Init before the login stage is entered.
	/// </summary>
	[SerializeField]
	public E_Country language;
	/// <summary>
	/// Copied to StageManager.instance.startStageType in Init, after the login stage change has
	/// already been requested.
	/// </summary>
	[SerializeField]
	public StageType stage;
	/// <summary>
	/// Handed to AspectUtility in Init just before SetupAspect runs.
	/// </summary>
	[SerializeField]
	public ScreenSimulate screenSimulate;
	/// <summary>
	/// Filled by SetVersionControlParameter from every "announcement" element; it only adds texts
	/// not already present, so repeated version checks never duplicate an entry.
	/// </summary>
	[SerializeField]
	public List<string> announcement_list = new List<string>();
	
	public GameSetting setting;

	/// <summary>
	/// Set only in Awake and only when still null, so the first GameMain to wake keeps the role
	/// even if another one is created later.
	/// </summary>
	private static GameMain m_instance = null;
	public ScreenSetting m_ScreenSetting;

	//背景TIMER
	private System.Timers.Timer backgroundTimer = null;
	/// <summary>
	/// Period for both background timers, in milliseconds.
	/// </summary>
	private System.Threading.Timer backgroundThreadTimer = null;
	private const int backgroundTimerInterval = 1000;
	/// <summary>
	/// Compared against TotalSeconds, so a pause counts as timed out once more than 10 seconds have
	/// passed.
	/// </summary>
	private const int backgroundTimeOut = 10;
	/// <summary>
	/// Set to true by the timer callbacks after they disconnect, and reset by initBackgroundTimer
	/// and the stop methods; here it is read only by the log line in OnApplicationPause.
	/// </summary>
	private bool isbackgroundTimerTimeOut = false;

	public bool TouchScreenEnter = true;
	/// <summary>
	/// Marks that a pause was seen, so a resume callback without a prior pause (for example, at
	/// launch) is ignored.
	/// </summary>
	public bool isFrombackground = false;
	public bool m_LoginFirstTime = true;

	/// <summary>
	/// Start of the current pause; written on pause and by the timer start methods, and read by the
	/// resume branch and the timer callbacks.
	/// </summary>
	private System.DateTime pauseStartTime = System.DateTime.Now;

	private float currentTime;
	/// <summary>
	/// Starts at 0, so the first Update reports the whole time since startup as elapsed.
	/// </summary>
	private float previousTime;

	public static bool SessionErrorOccur
	{
		get { return m_sessionErrorOccur; }
		set { m_sessionErrorOccur = value; }
	}

	/// <summary>
	/// Static login flag, changed only through setLogin and read through isLogin.
	/// </summary>
	private static bool m_bLogin = false;
	private static bool m_sessionErrorOccur = false;

	/// <summary>
	/// Runs before Start, so other components can reach GameMain.instance from their own Start.
	/// </summary>
	private void Awake ()
	{
		if (m_instance == null)
			m_instance = this;

		// Applies the device screen setting to the canvas scaler and root transform assigned in
		// the inspector; it runs for every GameMain that wakes, not only the singleton.
		DeviceScreenSetting.Setting(m_ScreenSetting, m_Canvas, m_RootTrans);
	}

	private void Start()
	{
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;

		Input.multiTouchEnabled = false;

		// The Debuglog setting also decides below whether the FPS display is added and whether a
		// "Reporter" object stays active.
		Debuger.enable = UtilityConfig.GetGameSetting().Debuglog;

		// Keeps this object, and so the whole manager loop, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
		// Init runs before the audio items are registered, so the managers and the first stage
		// exist before any audio setup.
		Init();

		// Registers one audio item per LobbyEffect enum value, keyed by the value's name.
		foreach (LobbyEffect ef in Enum.GetValues(typeof(LobbyEffect)))
		{
			AudioManager.instance.AddNewItem(ef.ToString(), false);
		}
		AudioManager.instance.BGM_Init();
		if (UtilityConfig.GetGameSetting().Debuglog)
		{
			// FPSDisplay is added only here, so the F6 toggle in Update depends on the same
			// Debuglog check to find the component.
			FPSDisplay fps = this.gameObject.AddComponent<FPSDisplay>();
			fps.ReCheckTime = 1.0f;
		}

		GameObject reporterObj = GameObject.Find("Reporter");
		if(null != reporterObj)
			reporterObj.SetActive(UtilityConfig.GetGameSetting().Debuglog);

		// Started last, after the managers and the first version check are set up.
		NotifyCenter.ServerPushNotifyStartService();
	}

	public UnityEngine.UI.CanvasScaler m_Canvas;
	public Transform m_RootTrans;

	/// <summary>
	/// Handles debug and shortcut keys, then advances every manager with the same real-time delta.
	/// </summary>
	void Update()
	{
		// F6 flips the FPS display and shows or hides the debug button of MainStageUI to match the
		// new state.
		if (UtilityConfig.GetGameSetting().Debuglog && Input.GetKeyDown(KeyCode.F6))
		{
			this.gameObject.GetComponent<FPSDisplay>().enabled = !this.gameObject.GetComponent<FPSDisplay>().enabled;
			UIManager.instance.GetUI<MainStageUI>().m_DebugUIBtn.SetActive(this.gameObject.GetComponent<FPSDisplay>().enabled);
		}

		// key up
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (UIManager.instance.IsUIExistAndActive<MainStageUI>())
			{
				MainStageUI lobbyUI = (UIManager.instance.GetUI<MainStageUI>());
				// Escape goes back one step only while the lobby UI is active and reports that its
				// return action is enabled.
				if (lobbyUI.LobbyReturnIsEnable)
				{
					lobbyUI.BackLastStep(null);
				}
			}
		}

		// F11 asks the user settings to change the screen size, then lets an active QuanotraUI
		// adjust its controller to the change.
		if (Input.GetKeyDown(KeyCode.F11))
		{
            User.instance.Setting_ScreenSize(true);
            if (UIManager.instance.IsUIExistAndActive<QuanotraUI>())
            {
                UIManager.instance.GetUI<QuanotraUI>().m_Controller.FullSenceChange();
            }
        }

        try
        {
            // Time.realtimeSinceStartup is not affected by Time.timeScale, so managers advance in
            // real time even when game time is slowed or paused.
            currentTime = Time.realtimeSinceStartup;
            float elapsedTime = 0f;

            // If the clock does not move forward between frames, elapsed stays 0 rather than going
            // negative; for example, previous 12.50 and current 12.52 gives 0.02.
            if(currentTime > previousTime){
                elapsedTime = currentTime - previousTime;
            }
            previousTime = currentTime;


            // Order matters: a throw in one manager skips the managers after it for this frame
            // only, because the catch below logs it and the next frame runs again.
            StageManager.instance.update(elapsedTime);
            TimerManager.instance.update(elapsedTime);
            UIManager.instance.Update(elapsedTime);
            GameManager.instance.Update(elapsedTime);
        }
        catch(Exception e)
        {
            // The full exception text and the message alone are each written both to the log and
            // to DebugLog.
            Debuger.LogError("GameMain try catch log:" + e.ToString());
            DebugLog.Instance.AddGameMain(e.ToString());

            Debuger.LogError("GameMain try catch log:" + e.Message.ToString());
            DebugLog.Instance.AddGameMain(e.Message.ToString());
        }
    }

	/// <summary>
	/// Stage drawing through OnGUI happens only in development builds.
	/// </summary>
	private void OnGUI()
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			StageManager.instance.draw();
		}
	}

	/// <summary>
	/// On pause, tells the server the client is in the background and records the time; on resume,
	/// either disconnects, reports foreground mode, or reconnects depending on how long the pause
	/// lasted and which stage is active.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		// True if Pause Status , False if Continue Status
		Debuger.Log(string.Format("OnApplicationPause : {0}, IsBackgroundTimeOut : {1}", pauseStatus, isbackgroundTimerTimeOut));

		// Runs on both pause and resume, before either branch.
		Resources.UnloadUnusedAssets();

		if (pauseStatus)
		{
			//Stage_Now
			StageType nowStageType = StageManager.instance.getNowStageType();
			// In the main stage, the chat window is told to stop the official broadcast response
			// while paused, and the resume branch turns it back on.
			if (nowStageType == StageType.STAGE_MAIN && UIManager.instance.IsUIExist<ChatWindow>())
				UIManager.instance.GetUI<ChatWindow>().Set_S_OFFICIAL_BROCAST_RESPONSE(false);

			//send IsBackground
			bool bCheckSend = MessageHandler.instance.send(MessageTypeID.C_CHANGE_DEVICE_FRONT_OR_BACKGROUND_MODE, true);
			Debuger.Log("OnApplicationPause : Send to Server IsBackgroundMode : true, sendCheck = " + bCheckSend);

			// The resume branch measures the pause from this moment.
			pauseStartTime = System.DateTime.Now;
			isFrombackground = true;
		}
		else
		{
			// A resume with no recorded pause does nothing and leaves every state unchanged.
			if (!isFrombackground)
			{
				return;
			}

			// Despite its name, this value is in milliseconds, and it is compared with
			// LoginConfig.userReconnectTokenTimeOut in that unit.
			double pauseTotalSeconds = System.DateTime.Now.Subtract(pauseStartTime).TotalMilliseconds;
			if (pauseTotalSeconds > LoginConfig.userReconnectTokenTimeOut)
			{
				Debuger.Log("OnApplicationPause : Reconnect Token time out, Start Time " + pauseStartTime + " Total Pause Second " + pauseTotalSeconds);
				// A pause longer than the reconnect token timeout drops the socket from any stage,
				// and the foreground message is not sent.
				MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", this.GetType().Name, 383));
			}
			else
			{
				//send IsBackground
				bool bCheckSend = false;
				// The result of this send decides the path: success keeps the session, while
				// failure leads to a reconnect or a disconnect below.
				bCheckSend = MessageHandler.instance.send(MessageTypeID.C_CHANGE_DEVICE_FRONT_OR_BACKGROUND_MODE, false);
				Debuger.Log("OnApplicationPause : Send to Server IsBackgroundMode : false, Send Sucess = " + bCheckSend);

				//Stage_Now
				StageType nowStageType = StageManager.instance.getNowStageType();
				Debuger.Log("OnApplicationPause : nowStage = " + nowStageType.ToString());
				if (bCheckSend)
				{
					if (nowStageType == StageType.STAGE_MAIN && UIManager.instance.IsUIExist<ChatWindow>())
						UIManager.instance.GetUI<ChatWindow>().Set_S_OFFICIAL_BROCAST_RESPONSE(true);

					// After a successful resume the version is checked again, so an update
					// released during the pause is picked up.
					CheckVersion();
				}
				else
				{
					// A failed send in the main stage reconnects to the lobby for regular accounts
					// and disconnects trial accounts; in any other stage except login, it
					// disconnects.
					if (nowStageType == StageType.STAGE_MAIN)
					{
						if (!User.instance.trialAccount)
						{
							// A non-empty GameName means the player was inside a game, so the
							// reconnect either targets that game or stops at a maintenance notice.
							if (!string.IsNullOrEmpty(User.instance.GameName))
							{
								// The cast gives null if the stage of this type is not a
								// MainStage, and the next line would then throw.
								MainStage mainStage = StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage;

								//判斷單一遊戲維護
								if(mainStage.IsSingleMaintain)
								{
									//黑掉重登
									MessageBoxUI.VoidDelegate checkOk = (object obj) => 
									{
										MessageHandler.instance.SocketRecoonectIntoLobby();
									};

									MessageBoxUI messageBoxUI = UIManager.instance.GetUI<MessageBoxUI>();
									string errorMessage = StringTable_AMFConfig.instance.GetString(6001051); //【%s】遊戲維護中 敬請期待
									messageBoxUI.hideUI();
									string uiText = StringTable_AMFConfig.instance.GetString(1001009); //確定
									// Both callback slots given checkOk reconnect to the lobby
									// when the notice is closed.
									messageBoxUI.ShowCustomWindow(
										errorMessage,
										MessageBoxType.BOX_Custom_1btn,
										uiText,
										string.Empty,
										checkOk,
										null,
										checkOk);
									// Returning here skips the reset of isFrombackground at the
									// end of the method.
									return;
								}
								else
								{
									Debuger.Log("OnApplicationPause : STAGE_MAIN SocketRecoonectIntoLobby and RecoonectIntoGame");
									// Marks the main stage so that, after the lobby reconnect, it
									// also re-enters the game the player was in.
									mainStage.IsRecoonectIntoGame = true;
									MessageHandler.instance.SocketRecoonectIntoLobby();
								}
							}
							else
							{
								Debuger.Log("OnApplicationPause : STAGE_MAIN SocketRecoonectIntoLobby");
								MessageHandler.instance.SocketRecoonectIntoLobby();
							}
						}
						else
						{
							//試玩帳號
							Debuger.Log("OnApplicationPause : STAGE_MAIN TrialAccount SocketDisconnect_Form_EverySTAGE ");
							// Trial accounts are never reconnected; their socket is dropped
							// instead.
							MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", this.GetType().Name, 441));
						}
					}
					else if(nowStageType != StageType.STAGE_LOGIN)
					{
						Debuger.Log("OnApplicationPause : Other_Stage SocketDisconnect_Form_EverySTAGE ");
						MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", this.GetType().Name, 447));
					}
				}
				// The login stage always opens the maintenance page on resume, whether the send
				// succeeded or failed.
				if (nowStageType == StageType.STAGE_LOGIN)
				{
					MainTainUI mainTainScript = UIManager.instance.GetUI<LoginUI>().getMainTainUIScript();
					mainTainScript.OpenMaintainPage();
				}
			}

			// Cleared so that the next resume is handled only after another pause.
			isFrombackground = false;
		}
	}

	private void OnApplicationFocus(bool focusStatus)
	{
		// Passes the window's focus state on to WindowMod for other code to read.
		WindowMod.instance.TargetWindow_FocusStatus = focusStatus;
	}

	private bool CanClosewindow = false;
	private bool ServerPushNotification = false;
	private bool IsLockCheckVersion = false;
	private int updateType;

	/// <summary>
	/// The first quit request is cancelled and a yes/no box is shown; choosing yes sets
	/// CanClosewindow and calls Application.Quit again, and this second pass runs the stage cleanup
	/// and disconnect.
	/// </summary>
	private void OnApplicationQuit()
	{
		if (CanClosewindow)
		{
			// The current stage gets its quit hook before the event table is cleared and the
			// socket is closed.
			BasicStage nowStage = StageManager.instance.getNowStage();
			if (nowStage != null)
				nowStage.onApplicationQuit();

			GameEventManger.eventTable.Clear();
			MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", this.GetType().Name, 488));
			Debuger.Log("OnApplicationQuit --- SocketDisconnect_Form_EverySTAGE");
		}
		else
		{
			// CancelQuit keeps the application running so the player can confirm.
			Application.CancelQuit();
			//訊息提示窗
			MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();
			string errorMessage = StringTable_AMFConfig.instance.GetString(10010); //確定要退出遊戲?
			msgBox.ShowSystemWindow(
				errorMessage,
				MessageBoxType.BOX_YES_NO, 
				null,
				new MessageBoxUI.VoidDelegate(CloseWindowMessageBox_Yes));
		}
	}

	/// <summary>
	/// Setting the flag before Application.Quit makes the re-entered OnApplicationQuit take the
	/// cleanup branch instead of asking again.
	/// </summary>
	private void CloseWindowMessageBox_Yes(System.Object obj)
	{
		CanClosewindow = true;
		Debuger.Log("CloseGame-------------");
		Application.Quit();
	}

	/// <summary>
	/// 玩家按過＂確定＂按鈕後，觸發此行為
	/// </summary>
	/// <param name="obj">回傳的text(忘記有什麼用了)</param>
	public static void OnSessionErrorClick(object obj)
	{
		Application.Quit();
	}

	/// <summary>
	/// Marks the session error, which stays set in the static field, and unloads any existing
	/// message box.
	/// </summary>
	public static void sessionError(System.Object obj)
	{
		m_sessionErrorOccur = true;
		if (UIManager.instance.IsUIExist<MessageBoxUI>())
		{
			UIManager.instance.UnloadUIGObj(typeof(MessageBoxUI));
		}
		Debuger.Log("Session error!");
	}

	/// <summary>
	/// 心跳包timeout error
	/// </summary>
	/// <param name="obj"></param>
	public static void OnHeartbeatTimeoutErrorClick(object obj)
	{
		// Returns to the login stage, passing true as the third changeStage argument.
		StageManager.instance.changeStage(StageType.STAGE_LOGIN, null, true);
	}

	/// <summary>
	/// 重連 to Server
	/// </summary>
	public static void OnReconnectToServer(System.Object obj)
	{
	}

	public static bool isLogin()
	{
		return m_bLogin;
	}

	public static void setLogin(bool b)
	{
		m_bLogin = b;
	}

	/// <summary>
	/// Returns null, with a logged warning, until some GameMain has run Awake.
	/// </summary>
	static public GameMain instance
	{
		get
		{
			if (m_instance == null)
				Debuger.LogWarning("GameMain instance is null");

			return m_instance;
		}
	}

	/// <summary>
	/// Called once from Start; fixes the frame rate, resolution, sleep and orientation, then starts
	/// the managers in order and enters the login stage.
	/// </summary>
	private void Init()
	{
		Application.targetFrameRate = 60;
		// Requests 1280x720 fullscreen; AspectUtility then sets up the aspect from the inspector's
		// screenSimulate value.
		Screen.SetResolution(1280, 720, true);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		// StageManager and UIManager are initialised before changeStage and InitUIUnit use them.
		StageManager.instance.init();

		AspectUtility.screenSimulate = screenSimulate;
		AspectUtility.SetupAspect();

		CoroutineManager.Initialization();

		LoginConfig.InitConfig();

		UIManager.instance.init();
		UIManager.instance.InitUIUnit<WaitingUI>();
		//first stage
		StageManager.instance.language = language;
		StageManager.instance.changeStage(StageType.STAGE_LOGIN);
		//for use　inspector setting
		StageManager.instance.startStageType = stage;
		// The inspector values for start stage and touch entry are copied after changeStage to the
		// login stage has been called.
		StageManager.instance.TouchScreenEnter = TouchScreenEnter;
		GameManager.instance.init();

		FacebookController.Instance.Init();

		// First version check; it runs in a coroutine, so Init returns before the download
		// finishes.
		CheckVersion();

		Debuger.Log("Maximum Available Disk Space : " + Caching.maximumAvailableDiskSpace);
		Debuger.Log("Space Free : " + Caching.spaceFree);
		Debuger.Log("Space Occupied : " + Caching.spaceOccupied);

		Debuger.Log("SystemLanguage : " + Application.systemLanguage.ToString());
	}

	private void StateChange()
	{

	}

	/// <summary>
	/// 版本比對
	/// </summary>
	private string version = string.Empty;
	private string updateURL = string.Empty;
	private string sNecessaryMessage = String.Empty;
	private string sUnnecessaryMessage = String.Empty;

	/// <summary>
	/// Starts a version-control download unless one is already running; reCheckTimes counts earlier
	/// failed attempts.
	/// </summary>
	public void CheckVersion(int reCheckTimes = 0)
	{
		// The lock drops overlapping requests, such as a resume arriving during the startup check,
		// rather than queueing them.
		if(IsLockCheckVersion)
		{
			Debuger.LogWarning("Still Check Version, abort this time.");
			return;
		}
		else
			IsLockCheckVersion = true;

		// The file time in the query string makes each request URL different, so an HTTP cache
		// cannot return an earlier copy of the XML.
		string newURL = UtilityConfig.getVersionControlXmlPath() + "?p=" + System.DateTime.Now.ToFileTimeUtc();
		StartCoroutine(CheckVersionCoroutine(newURL, reCheckTimes));
	}

	/// <summary>
	/// Downloads the version XML, retries on network errors, then sets the release flag from
	/// comparing the server and local versions and may prompt for an update.
	/// </summary>
	private IEnumerator CheckVersionCoroutine(string newURL, int reCheckTimes)
	{
		// Stays at float.MaxValue in the log when the version text is empty; a failed TryParse
		// sets it to 0.
		float fNewVersion = float.MaxValue;
		float fLocalVersion = UtilityConfig.GetGameSetting().Version;

		var XMLFile = new Dictionary<string, string>();
		WWW newURLWWW = new WWW(newURL);
		yield return newURLWWW;
		// Network failure path: the lock is released before each retry so that the retry's own
		// CheckVersion call is not rejected.
		if (newURLWWW == null || newURLWWW.error != null)
		{
			string errorMsg = ((newURLWWW == null) ? "newURLWWW is null or empty." : newURLWWW.error);
			Debuger.LogError(string.Format("Check Version error. Now ReCheckTimes = {0}, Error = {1} .", reCheckTimes, errorMsg));

			// Counts 0 to 4 give five downloads in all, one second apart; after the attempt with
			// count 4 fails, the check stops and only logs.
			if (reCheckTimes <= 3)
			{
				yield return new WaitForSeconds(1.0f);
				reCheckTimes++;
				IsLockCheckVersion = false;
				CheckVersion(reCheckTimes);
			}
			else
			{
				IsLockCheckVersion = false;
				Debuger.LogError(string.Format("Check Version error. ReCheck Max. Error = {0}", errorMsg));
			}
		}
		else
		{
			reCheckTimes = 0;
			// The lock is released before parsing, so if a missing key throws below and ends the
			// coroutine, later checks can still start.
			IsLockCheckVersion = false;

			// An empty dictionary leaves version and the other fields at their values from the
			// last successful check.
			XMLFile = SetVersionControlParameter(newURLWWW);
			if (XMLFile.Count != 0)
			{
				// Each lookup throws KeyNotFoundException if the XML lacks that element; the tag
				// names come from UtilityConfig and may depend on the device.
				version = XMLFile[UtilityConfig.getDeviceTagStr_Version()];
				ServerPushNotification = Convert.ToBoolean(XMLFile[UtilityConfig.getDeviceTagNameChange("ServerPushNotification")]);
				updateType = Convert.ToInt16(XMLFile[UtilityConfig.getDeviceTagNameChange("UpdateType")]);
				updateURL = XMLFile[UtilityConfig.getDeviceTagStr_UpdataURL()];
                sNecessaryMessage = XMLFile[UtilityConfig.getDeviceTagNameChange("NecessaryMessage")];
                sUnnecessaryMessage = XMLFile[UtilityConfig.getDeviceTagNameChange("UnnecessaryMessage")];
				UtilityConfig.IsServerPush = ServerPushNotification;
				Debuger.Log("遠程推播" + (UtilityConfig.IsServerPush ? "開" : "關"));
			}

			// An empty version, or one that does not parse, marks the release as Old and shows a
			// CDN error box whose OK button starts a new check.
			if(string.IsNullOrEmpty(version))
			{
				UtilityConfig.GetGameSetting().e_GameRelease = GameRelease.Old;
				string errorMessage = StringTable_AMFConfig.instance.GetString(1001010); // %s CDN訪問錯誤<br>請聯繫網絡管理員!!!
				string msg = string.Format(errorMessage, "cdn_1");
				MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();
				msgBox.ShowSystemWindow(
					msg,
					MessageBoxType.BOX_OK, 
					new MessageBoxUI.VoidDelegate((object tmp)=>{
						CheckVersion();
					}));
			}
			else if (float.TryParse(version, out fNewVersion))
			{
				//比較好遊戲版本Flag
				if (fNewVersion < fLocalVersion)
				{
					// Server version lower than local gives FORMAL_QA, equal gives FORMAL, higher
					// gives Old; for example, local 1.2 and server 1.3 gives Old.
					UtilityConfig.GetGameSetting().e_GameRelease = GameRelease.FORMAL_QA;
				}
				else if (fNewVersion == fLocalVersion)
					UtilityConfig.GetGameSetting().e_GameRelease = GameRelease.FORMAL;
				else if (fNewVersion > fLocalVersion)
					UtilityConfig.GetGameSetting().e_GameRelease = GameRelease.Old;

				// The update type from the XML is cast straight to UpdateType; values other than
				// Necessary and Unnecessary do nothing there.
				CheckUpdateType((UpdateType)updateType);
			}
			else
			{
				UtilityConfig.GetGameSetting().e_GameRelease = GameRelease.Old;
				string errorMessage = StringTable_AMFConfig.instance.GetString(1001010); // %s CDN訪問錯誤<br>請聯繫網絡管理員!!!
				string msg = string.Format(errorMessage, "cdn_2");
				MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();
				msgBox.ShowSystemWindow(
					msg,
					MessageBoxType.BOX_OK, 
					new MessageBoxUI.VoidDelegate((object tmp)=>{
						CheckVersion();
					}));
			}
			// Logs the local version, the parsed server version and the resulting release flag.
			Debuger.Log(string.Format("CheckVersion : localVersion = {0}, ftpVersion = {1}, GameRelease = {2}", fLocalVersion, fNewVersion, UtilityConfig.GetGameSetting().e_GameRelease.ToString()));
		}
	}

	/// <summary>
	/// Prompts for an update only in asset-bundle loading mode and only when the release flag is
	/// FORMAL.
	/// </summary>
	void CheckUpdateType(UpdateType type)
	{
		if ((UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE)
			&& (UtilityConfig.GetGameSetting().e_GameRelease == GameRelease.FORMAL))
		{
			switch (type)
			{
				case UpdateType.Necessary:
					UpdateNecessary();
					break;
				case UpdateType.Unnecessary:
					UpdateUnnecessary();
					break;
			}
		}
	}

	void UpdateNecessary()
	{
		// An active update guide already covers the update, so no box is shown.
		if(UIManager.instance.IsUIExistAndActive<UpdateGuideUI>())
			return;

		MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();
		UpdateGuideUI updateUI = UIManager.instance.GetUI<UpdateGuideUI>();
		// ClickOkToForceUpdate is passed in two callback positions, so both lead to opening the
		// update URL.
		msgBox.ShowSystemWindow(
			sNecessaryMessage,
			MessageBoxType.BOX_OK, 
			new MessageBoxUI.VoidDelegate(ClickOkToForceUpdate),
			null,
			null,
			null,
			false,
			new MessageBoxUI.VoidDelegate(ClickOkToForceUpdate),
			false);
    }
    
	void UpdateUnnecessary()
	{
		// Once the player has declined, this flag suppresses the optional prompt on later checks
		// for as long as it stays set.
		if (LoginConfig.IsSkipUnnecessaryUpdate == true)
			return;

		MessageBoxUI msgBox = UIManager.instance.GetUI<MessageBoxUI>();

		// The same lambda setting IsSkipUnnecessaryUpdate is passed in two callback positions,
		// while ClickOkToForceUpdate opens the update URL.
		msgBox.ShowCustomWindow(
			sUnnecessaryMessage,
			MessageBoxType.BOX_Custom_2btn,
			StringTable_AMFConfig.instance.GetString(60200457), //"下次再說"
			StringTable_AMFConfig.instance.GetString(1204010), //"是"
			null,
			new MessageBoxUI.VoidDelegate(ClickOkToForceUpdate),
			new MessageBoxUI.VoidDelegate((object obj)=>{
				LoginConfig.IsSkipUnnecessaryUpdate = true;
			}),
			null,
			false,
			true,
			new MessageBoxUI.VoidDelegate((object obj)=>{
				LoginConfig.IsSkipUnnecessaryUpdate = true;
			}),
			false,
			true,
			true);
	}
	
	public void OpenStoreTest()
	{
		UpdateNecessary();
	}

	/// <summary>
	/// Downloads the version XML synchronously and reads its "multiRun" element; when that is
	/// false, running is allowed only if no other process of this program exists.
	/// </summary>
	private bool checkMultiRunSetting()
	{
		string multiRun = string.Empty;
		string newURL = UtilityConfig.getVersionControlXmlPath() + "?p=" + System.DateTime.Now.ToFileTimeUtc();
		// WebClient.OpenRead blocks the calling thread until the response arrives.
		using (StreamReader reader = new StreamReader(new WebClient().OpenRead(newURL)))
		{
			XElement root = XDocument.Load(reader).Root;
			multiRun = root.Element(UtilityConfig.getDeviceTagNameChange("multiRun")).Value;
		}

		// Convert.ToBoolean accepts only "True" or "False" in any letter case; any other text
		// throws FormatException.
		if (!Convert.ToBoolean(multiRun))
			return checkMultiProcess();

		return true;
	}

	private bool checkMultiProcess()
	{
		string processName = Process.GetCurrentProcess().ProcessName;
		Process[] processes = Process.GetProcessesByName(processName);
		// The process list includes this process, so a length of 1 means it is the only one
		// running.
		return processes.Length <= 1;
	}

	/// <summary>
	/// Opens the updateURL stored by the last successful version check.
	/// </summary>
	public void ClickOkToForceUpdate(System.Object obj)
	{
		AppStoreHandler.Instance.updateAppHelper(updateURL);
	}

	/// <summary>
	/// Turns the children of the root "Application" element into a name-to-text dictionary,
	/// collecting "announcement" elements into announcement_list instead.
	/// </summary>
	Dictionary<string, string> SetVersionControlParameter(WWW xmlFile)
	{
		var Parameter = new Dictionary<string, string>();
		// If the download is not done, the result is an empty dictionary, which the caller treats
		// as no data.
		if (xmlFile.isDone)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the downloaded XML are
			// not fetched.
			xmlDoc.XmlResolver = null;
			//载入到XmlDocument对象中
			xmlDoc.LoadXml(xmlFile.text);

			// SelectSingleNode returns null when there is no "Application" root, and the next
			// access then throws.
			XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode("Application").ChildNodes;
			// Every child must be an element; a comment or text node among them fails the cast and
			// throws.
			foreach (XmlElement xmlNode in xmlNodeList)
			{
				// Several announcement elements are allowed, while a repeated element of any other
				// name makes Dictionary.Add throw ArgumentException.
				if (xmlNode.Name == "announcement")
				{
					if (!announcement_list.Contains(xmlNode.InnerText))
						announcement_list.Add(xmlNode.InnerText);
				}
				else
					Parameter.Add(xmlNode.Name, xmlNode.InnerText);
			}
		}
		else
		{
			Debuger.LogError("DownloadXmlVersion Error!!");
		}
		return Parameter;
	}

	/// <summary>
	/// Important message consider open or close
	/// </summary>
	private bool ImportantMessage_OpenSwitch = false;
	/// <summary>
	/// Important message title
	/// </summary>
	private string ImportantMessage_Title = string.Empty;
	/// <summary>
	/// Important Message
	/// </summary>
	private string ImportantMessage_Content = string.Empty;
	/// <summary>
	/// The left url.
	/// </summary>
	private string ImportantMessage_GoURL = string.Empty;

	private bool IsLockCheckInportantMessage = false;

	/// <summary>
	/// Same lock-and-retry scheme as CheckVersion, with its own lock, for the important notice XML
	/// stored next to the asset bundles.
	/// </summary>
	public void CheckImportantMessage(int reCheckTimes = 0)
	{
		if(IsLockCheckInportantMessage)
		{
			Debuger.LogWarning("Still Check Version, abort this time.");
			return;
		}
		else
			IsLockCheckInportantMessage = true;

		// The notice lives at the asset bundle link, and the file-time query keeps each request
		// URL distinct.
		string newURL = UtilityConfig.getAssetBundleLink(true) + "ImportantNotice.xml" + "?p=" + System.DateTime.Now.ToFileTimeUtc();
		StartCoroutine(CheckImportantMessageCoroutine(newURL, reCheckTimes));
	}

	/// <summary>
	/// After five failed downloads it only logs; unlike the version check, there is no error box on
	/// success with empty data.
	/// </summary>
	private IEnumerator CheckImportantMessageCoroutine(string newURL, int reCheckTimes)
	{
		var XMLFile = new Dictionary<string, string>();
		WWW newURLWWW = new WWW(newURL);
		yield return newURLWWW;
		if (newURLWWW == null || newURLWWW.error != null)
		{
			string errorMsg = ((newURLWWW == null) ? "newURLWWW is null or empty." : newURLWWW.error);
			Debuger.LogError(string.Format("Check ImportantMessage error. Now ReCheckTimes = {0}, Error = {1} .", reCheckTimes, errorMsg));

			if (reCheckTimes <= 3)
			{
				yield return new WaitForSeconds(1.0f);
				reCheckTimes++;
				IsLockCheckInportantMessage = false;
				CheckImportantMessage(reCheckTimes);
			}
			else
			{
				IsLockCheckInportantMessage = false;
				Debuger.LogError(string.Format("Check ImportantMessage error. ReCheck Max. Error = {0}", errorMsg));
			}
		}
		else
		{
			reCheckTimes = 0;
			IsLockCheckInportantMessage = false;

			// Missing keys throw KeyNotFoundException after the lock has already been released.
			XMLFile = SetImportantMessageParameter(newURLWWW);
			if (XMLFile.Count != 0)
			{
				ImportantMessage_OpenSwitch = Convert.ToBoolean(XMLFile[UtilityConfig.getDeviceTagNameChange("OpenSwitch")]);
				ImportantMessage_Title = XMLFile[UtilityConfig.getDeviceTagNameChange("ImportantTitle")];
				ImportantMessage_Content = XMLFile[UtilityConfig.getDeviceTagNameChange("ImportantMessage")];
				ImportantMessage_GoURL = XMLFile[UtilityConfig.getDeviceTagNameChange("OkToGoURL")];

				// The notice page is shown through LoginUI only when the XML's switch is true.
				if (ImportantMessage_OpenSwitch)
				{
					LoginUI loginUI = UIManager.instance.ShowUI<LoginUI>();
					loginUI.ShowImportantMessagePage(ImportantMessage_OpenSwitch, ImportantMessage_Title, ImportantMessage_Content, ImportantMessage_GoURL);
				}
			}
		}
	}

	/// <summary>
	/// Like SetVersionControlParameter, but every child, including any "announcement", goes into
	/// the dictionary.
	/// </summary>
	Dictionary<string, string> SetImportantMessageParameter(WWW xmlFile)
	{
		var Parameter = new Dictionary<string, string>();
		if (xmlFile.isDone)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			//载入到XmlDocument对象中
			xmlDoc.LoadXml(xmlFile.text);

			XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode("Application").ChildNodes;
			foreach (XmlElement xmlNode in xmlNodeList)
			{
				Parameter.Add(xmlNode.Name, xmlNode.InnerText);
			}
		}
		else
		{
			Debuger.LogError("DownloadXml＂ImportantMessage＂ Error!!");
		}
		return Parameter;
	}

	/// <summary>
	/// Inits the background timer.
	/// </summary>
	System.Timers.Timer initBackgroundTimer()
	{
		// The timer is created only once; later calls reuse it and only clear the timeout flag.
		if (backgroundTimer == null)
		{
			backgroundTimer = new System.Timers.Timer();
			backgroundTimer.Interval = backgroundTimerInterval;
			// A System.Timers.Timer raises Elapsed on a thread-pool thread, not on Unity's main
			// thread.
			backgroundTimer.Elapsed += new System.Timers.ElapsedEventHandler((sender, e) => { backgroundTimerEvent(sender, e); });
		}
		isbackgroundTimerTimeOut = false;
		return backgroundTimer;
	}

	/// <summary>
	/// Starts the background timer.
	/// </summary>
	void startBackgroundTimer()
	{
		// A background pause during a purchase, a Facebook post, code verification, an ad or an
		// asset bundle load starts no timer.
		if (!checkBackgroundStatus())
			return;

		// The timeout is measured from this moment.
		pauseStartTime = System.DateTime.Now;
		Debuger.Log("Application Pause Start Time = " + pauseStartTime);

		backgroundTimer = initBackgroundTimer();

		backgroundTimer.Start();
	}

	/// <summary>
	/// Checks the background status.
	/// </summary>
	/// <returns><c>true</c>, if background status was checked, <c>false</c> otherwise.</returns>
	bool checkBackgroundStatus()
	{
		// Returns false while any of these operations is in progress, so a long pause during them
		// does not disconnect.
		if (LoginConfig.IsPurchaseStatus)
			return false;

		if (LoginConfig.IsPostFBStatus)
			return false;

		if (LoginConfig.IsVerifyCodeStatus)
			return false;
		
		if (LoginConfig.IsActiveAdsStatus)
			return false;

		if (ResourceCenter.instance.onLoadAssetBundle)
			return false;

		return true;
	}

	/// <summary>
	/// Backgrounds the timer event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	void backgroundTimerEvent(System.Object sender, System.Timers.ElapsedEventArgs e)
	{
		// With a 1000 ms period and a 10-second limit, the first tick that exceeds the limit is
		// the one near 11 seconds, since 10 > 10 is false.
		double pauseTotalSeconds = e.SignalTime.Subtract(pauseStartTime).TotalSeconds;
		Debuger.Log(string.Format("Application Pause check Time = {0}, Total Pause Time = {1}", e.SignalTime, pauseTotalSeconds));

		// The status is checked again on each tick, so an operation that starts during the pause
		// still blocks the timeout.
		if (checkBackgroundStatus() && pauseTotalSeconds > backgroundTimeOut)
		{
			Debug.Log(string.Format("Application Pause TimeOut Time = {0}, Total Pause Time = {1}", e.SignalTime, pauseTotalSeconds));
			backgroundTimer.Stop();
			backgroundTimer.Close();
			backgroundTimer.Dispose();

			// Disconnects only after the timer has been stopped and disposed, so this happens at
			// most once per timer.
			MessageAction.Disconnect();
			isbackgroundTimerTimeOut = true;
		}
	}

	/// <summary>
	/// Stops the background timer.
	/// </summary>
	void stopBackgroundTimer()
	{
		// Clears the timeout flag, stops and closes the timer if one exists, and logs the total
		// pause length.
		isbackgroundTimerTimeOut = false;
		if (backgroundTimer != null)
		{
			backgroundTimer.Stop();
			backgroundTimer.Close();

			System.DateTime timeOutTime = System.DateTime.Now;
			double pauseTotalSeconds = timeOutTime.Subtract(pauseStartTime).TotalSeconds;
			Debuger.Log(string.Format("Application Pause End Time = {0}, Total Pause Time = {1}", timeOutTime, pauseTotalSeconds));
		}
	}

	/// <summary>
	/// Unlike the System.Timers version, this starts with no status check and creates a new timer
	/// on every call.
	/// </summary>
	void startBackgroundThreadTimer()
	{
		pauseStartTime = System.DateTime.Now;
		Debuger.Log("Application Pause Start Time = " + pauseStartTime);

		TimerCallback timer_cb = new TimerCallback(backgroundThreadTimerCB);
		// A due time of 0 runs the first callback at once, then once every 1000 ms.
		backgroundThreadTimer = new System.Threading.Timer(timer_cb, null, 0, backgroundTimerInterval);
	}

	private void backgroundThreadTimerCB(System.Object state)
	{
		// This local check holds off the timeout only for purchase, Facebook post and code
		// verification; ads and asset-bundle loading do not hold it off here.
		Func<bool>  checkBackgroundStatus_ = () =>
		{
			if (LoginConfig.IsPurchaseStatus)
				return false;

			if (LoginConfig.IsPostFBStatus)
				return false;

			if (LoginConfig.IsVerifyCodeStatus)
				return false;

			return true;
		};

		System.DateTime timeOutTime = System.DateTime.Now;
		double pauseTotalSeconds = timeOutTime.Subtract(pauseStartTime).TotalSeconds;
		Debuger.Log(string.Format("Application Pause check Time = {0}, Total Pause Time = {1}", timeOutTime, pauseTotalSeconds));

		// Past 10 seconds with no blocking operation, the timer is disposed, the client
		// disconnects and the timeout flag is set.
		if (checkBackgroundStatus_.Invoke() && pauseTotalSeconds > backgroundTimeOut)
		{
			Debug.Log(string.Format("Application Pause TimeOut Time = {0}, Total Pause Time = {1}", timeOutTime, pauseTotalSeconds));
			backgroundThreadTimer.Dispose();

			MessageAction.Disconnect();

			isbackgroundTimerTimeOut = true;
		}
	}

	/// <summary>
	/// Stops the background timer.
	/// </summary>
	void stopBackgroundThreadTimer()
	{
		// Disposes the thread timer if present and logs the pause length, but keeps the reference
		// in the field.
		isbackgroundTimerTimeOut = false;
		if (backgroundThreadTimer != null)
		{
			backgroundThreadTimer.Dispose();

			System.DateTime timeOutTime = System.DateTime.Now;
			double pauseTotalSeconds = timeOutTime.Subtract(pauseStartTime).TotalSeconds;
			Debuger.Log(string.Format("Application Pause End Time = {0}, Total Pause Time = {1}", timeOutTime, pauseTotalSeconds));
		}
	}

	/// <summary>
	/// Starts or stops a repeating heartbeat; each direction does nothing if already in the
	/// requested state, so it never schedules twice.
	/// </summary>
	public void setHeartBeat(bool enable)
	{
		if (enable)
		{
			if (IsInvoking("sendHeartBeat"))
				return;

			Debuger.LogWarning("Start setHeartBeat, now = " + System.DateTime.Now);
			// The first heartbeat goes out at once, then every 5 seconds while this component is
			// active.
			InvokeRepeating("sendHeartBeat", 0f, 5f);
		}
		else
		{
			if (!IsInvoking("sendHeartBeat"))
				return;

			Debuger.LogWarning("Cancel setHeartBeat, now = " + System.DateTime.Now);
			CancelInvoke("sendHeartBeat");
		}
	}

	private void sendHeartBeat()
	{
		// DateTime ticks are 100 ns each, so dividing by TicksPerMillisecond (10,000) gives local
		// time in milliseconds since 0001-01-01.
		long nowMilliseconds = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
		// Sends the client time as a periodic sync request to the DYNAMIC module, with the
		// period-sync timeout state; false is passed as the fourth argument.
		MessageHandler.instance.send(MessageTypeID.C_PERIOD_SYNC_REQUEST, nowMilliseconds, null, false, ModuleIDType.DYNAMIC, TimeoutState.TIMEOUT_CREATEPLAYER_PERIOD_SYNC);
	}
}
