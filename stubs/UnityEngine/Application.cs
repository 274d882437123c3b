// Stand-in for the Unity engine: Application, the desktop player's view of itself. Its folders
// (dataPath, streamingAssetsPath, persistentDataPath) have setters so that the host and tests can
// point them elsewhere. Quit sends OnApplicationQuit to the scripts and, unless a script calls
// CancelQuit, raises quitRequested, which the host reads to stop.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		static string s_DataPath;
		static string s_StreamingAssetsPath;
		static string s_PersistentDataPath;
		static NetworkReachability? s_Reachability;
		static bool s_SendingQuit;
		static bool s_QuitCancelled;

		// The desktop player.
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

		// The player's data folder: the folder the program runs from, unless set.
		public static string dataPath
		{
			get { return s_DataPath ?? AppContext.BaseDirectory.TrimEnd('/', '\\'); }
			set { s_DataPath = value; }
		}

		// The folder the game's shipped data files sit in: <dataPath>/StreamingAssets unless set.
		public static string streamingAssetsPath
		{
			get { return s_StreamingAssetsPath ?? Path.Combine(dataPath, "StreamingAssets"); }
			set { s_StreamingAssetsPath = value; }
		}

		// The writable folder kept between runs: the host sets it; by default a folder under the
		// user's local application data. It exists once asked for, as in the engine.
		public static string persistentDataPath
		{
			get
			{
				string path = s_PersistentDataPath ?? DefaultPersistentDataPath();
				try { Directory.CreateDirectory(path); }
				catch (Exception e) { Debug.LogWarning("persistentDataPath " + path + " cannot be made: " + e.Message); }
				return path;
			}
			set { s_PersistentDataPath = value; }
		}

		static string DefaultPersistentDataPath()
		{
			string product = Assembly.GetEntryAssembly()?.GetName().Name ?? "UnityPlayer";
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), product);
		}

		// The language of the user's interface culture, for the languages the stand-in knows.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string n = CultureInfo.CurrentUICulture.Name;
				if (n.StartsWith("zh")) return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				return n.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		// Reachable: the game's server stands on this machine, so the loopback is network enough. The
		// host or a test may set it otherwise.
		public static NetworkReachability internetReachability
		{
			get { return s_Reachability ?? NetworkReachability.ReachableViaLocalAreaNetwork; }
			set { s_Reachability = value; }
		}

		// The frame rate the game asks for (-1: the platform's default); the host may pace by it.
		public static int targetFrameRate { get; set; } = -1;

		// Set once Quit went through (no script cancelled it): the host stops its loop.
		public static bool quitRequested { get; private set; }

		// Nothing is opened here: the address is logged.
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url + " (no browser in the stand-in; nothing is opened)");
		}

		// Sends OnApplicationQuit to every active script, then quits unless one of them called
		// CancelQuit.
		public static void Quit()
		{
			if (quitRequested) return;
			if (s_SendingQuit)
			{
				s_QuitCancelled = false;
				return;
			}
			s_SendingQuit = true;
			s_QuitCancelled = false;
			try { PlayerLoop.SendApplicationMessage("OnApplicationQuit"); }
			finally { s_SendingQuit = false; }
			if (s_QuitCancelled)
			{
				s_QuitCancelled = false;
				return;
			}
			quitRequested = true;
		}

		// Called from OnApplicationQuit: the quit does not happen.
		public static void CancelQuit()
		{
			if (s_SendingQuit) s_QuitCancelled = true;
		}

		// The engine's old call: loads the scene of that build index.
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2,
	}

	public enum SystemLanguage
	{
		English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
	}
}
