// Stand-in of the Java class com.unity3d.player.UnityPlayer: the running activity (an opaque handle the
// plug-ins receive) and UnitySendMessage, which hands a message to a game object on a later frame.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity = new object();

		public static void UnitySendMessage(string obj, string method, string msg)
		{
			UnityEngine.EngineHost.UnitySendMessage(obj, method, msg);
		}
	}
}
