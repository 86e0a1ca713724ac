// Stand-in of Unity's Application (UnityEngine): scene loading through EngineHost's scene table, data folders, platform (Android).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static bool quitting, quitDone;

		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { EngineHost.LoadScene(name); }
		public static void LoadLevelAsync(string levelName) { LoadLevel(levelName); }

		/// <summary>GAME_DATA_DIR, or ~/.local/share/sports-game; made when missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "sports-game");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		/// <summary>
		/// Always Android in this stub, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool runInBackground { get; set; }

		public static void Quit() { Debug.Log("Application.Quit"); quitting = true; }
		/// <summary>
		/// Only logs the link here, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		internal static void Reset() { loadedLevelName = ""; quitting = quitDone = false; }
	}

	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }
}
