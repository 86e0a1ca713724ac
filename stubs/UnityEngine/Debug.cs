// Stand-in of Unity's Debug (UnityEngine): each call prints one line (unless EngineHost.Quiet).
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.Log(Text(message)); }
		public static void LogError(object message) { EngineHost.Log("Error: " + Text(message)); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
