// Part of the Unity engine stand-in (UnityEngine): the host's handle on the engine (scene table, frames, log lines, messages from the Java side).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Scene name -> builds the scene's entry objects (run by LoadScene / Application.LoadLevel).</summary>
		public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();
		/// <summary>Resources path -> lays out the children of that prefab (run on each load of it), as the prefab would hold them.</summary>
		public static Dictionary<string, Action<GameObject>> Prefabs { get; } = new Dictionary<string, Action<GameObject>>();
		/// <summary>Scene name -> names of objects that scene does not hold: GameObject.Find gives null for them there while none is live, as Unity does.</summary>
		public static Dictionary<string, HashSet<string>> Absent { get; } = new Dictionary<string, HashSet<string>>();
		/// <summary>Scripts that only a prefab carries: FindObjectOfType gives null for them while none is live, as Unity does.</summary>
		public static HashSet<Type> PrefabOnly { get; } = new HashSet<Type>();
		/// <summary>Real seconds of one frame (Time.deltaTime is this times Time.timeScale).</summary>
		const float FrameTime = 1f / 30f;
		/// <summary>Folder of the Resources files (default: Resources beside the program).</summary>
		public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>True: log lines are not printed.</summary>
		public static bool Quiet { get; set; }
		/// <summary>Set once the game called Application.Quit.</summary>
		public static bool QuitRequested { get { return Application.quitting; } }

		public static event Action<string> SceneLoaded;

		/// <summary>What Application.LoadLevel does: at once when no frame runs, else at the end of the frame.</summary>
		public static void LoadScene(string name) { World.LoadScene(name); }
		public static void Step() { World.Step(FrameTime); }
		/// <summary>Runs n frames, fewer once the game has quit (the frame of the quit is the last).</summary>
		public static void RunFrames(int n) { for (int i = 0; i < n && !Application.quitDone; i++) Step(); }
		/// <summary>Runs as many frames as make the given seconds (of unscaled frame time).</summary>
		public static void RunSeconds(float s) { RunFrames((int)Math.Ceiling(s / FrameTime - 1e-4)); }
		/// <summary>Drops every object, the time, queues and pending loads (Scenes stays).</summary>
		public static void Reset() { World.Reset(); }
		/// <summary>As the Java side's UnityPlayer.UnitySendMessage: delivered at the start of the next frame.</summary>
		public static void UnitySendMessage(string objectName, string method, string message) { World.QueueMessage(objectName, method, message); }

		/// <summary>The live objects at a Find path (segments may be "NAME[N]"), in the order GameObject.Find tries them.</summary>
		public static List<GameObject> FindAll(string path) { return new List<GameObject>(World.FindAll(path)); }

		internal static void Log(string line) { if (!Quiet) Console.WriteLine(line); }
		internal static void RaiseSceneLoaded(string name) { SceneLoaded?.Invoke(name); }
	}
}
