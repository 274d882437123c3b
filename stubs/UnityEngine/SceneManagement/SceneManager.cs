// Stand-in for the Unity engine: SceneManager. Engine scenes are not written; the host builds
// them. The host sets sceneBuilder (and scenesInBuild for loads by build index); a load unloads the
// current scene's objects (all but those kept by DontDestroyOnLoad) and calls sceneBuilder with
// the scene's name. As in the engine, a load takes effect on the next frame, and an asynchronous
// load holds at progress 0.9 while allowSceneActivation is false.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Builds the named scene's GameObjects; set by the host.
		public static Action<string> sceneBuilder { get; set; }

		// The scene names in build order, for loads by index; set by the host.
		public static List<string> scenesInBuild { get; } = new List<string>();

		public static void LoadScene(string sceneName)
		{
			if (!CanLoad(sceneName)) return;
			Operations.EachFrame(() =>
			{
				Activate(sceneName);
				return true;
			});
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			string name = NameOf(sceneBuildIndex);
			if (name != null) LoadScene(name);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			if (!CanLoad(sceneName)) return null;
			AsyncOperation op = new AsyncOperation();
			Operations.EachFrame(() =>
			{
				if (op.progress < 0.9f)
				{
					op.progress = 0.9f;
					return false;
				}
				if (!op.allowSceneActivation) return false;
				Activate(sceneName);
				op.progress = 1f;
				op.isDone = true;
				return true;
			});
			return op;
		}

		static string NameOf(int index)
		{
			if (index >= 0 && index < scenesInBuild.Count) return scenesInBuild[index];
			Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
			return null;
		}

		static bool CanLoad(string sceneName)
		{
			if (sceneBuilder != null && (scenesInBuild.Count == 0 || scenesInBuild.Contains(sceneName))) return true;
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return false;
		}

		static void Activate(string sceneName)
		{
			PlayerLoop.UnloadScene();
			sceneBuilder(sceneName);
		}
	}
}
