// Stand-in for Unity's UnityEngine.Application: paths and flags of a desktop player, level loads done by Simulator at the end of a frame.
using System;
using System.IO;

namespace UnityEngine {
	public enum SystemLanguage { English = 10 }

	public enum UserAuthorization { WebCam = 1 }

	public static class Application {
		public static string persistentDataPath { get { return Simulator.PersistentDataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static bool HasUserAuthorization(UserAuthorization mode) {
			return mode == UserAuthorization.WebCam && Simulator.WebCamAuthorized;
		}

		public static void Quit() {
			Simulator.QuitRequested = true;
			Debug.Log("Application.Quit");
		}

		// Index of the current scene among the scene names in the order they were first loaded.
		public static int loadedLevel { get { return EngineState.sceneNames.IndexOf(Simulator.CurrentScene); } }

		public static void LoadLevel(string name) { EngineState.pendingScene = name; }

		public static void LoadLevel(int index) {
			if (index >= 0 && index < EngineState.sceneNames.Count) LoadLevel(EngineState.sceneNames[index]);
			else Debug.LogError("Application.LoadLevel: no level with index " + index);
		}

		public static AsyncOperation LoadLevelAsync(string levelName) {
			var op = new AsyncOperation { scene = levelName, frame = Time.frameCount };
			EngineState.loads.Add(op);
			return op;
		}
	}
}
