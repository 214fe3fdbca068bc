// Stand-in for UnityEngine.SceneManagement (not Unity's code): a scene is built by the code the host
// registered under its name; loading one unloads every object that DontDestroyOnLoad does not keep.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string pending;
		static bool inFrame;

		/// <summary>Loads at the end of the current frame, as Unity does; at once when no frame is running.</summary>
		public static void LoadScene(string sceneName)
		{
			if (!builders.ContainsKey(sceneName)) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pending = sceneName;
			if (!inFrame) FinishLoad();
		}

		internal static void BeginFrame() { inFrame = true; }

		internal static void FinishLoad()
		{
			inFrame = false;
			if (pending == null) return;
			string name = pending;
			pending = null;
			Engine.UnloadScene();
			builders[name]();
		}

		internal static void Reset()
		{
			builders.Clear();
			pending = null;
			inFrame = false;
		}
	}
}
