// Stand-in of Unity's Handheld, the legacy Network/NetworkPlayer and SerializeField (UnityEngine): device calls only log.
using System;

namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("[Handheld] Vibrate"); }
	}

	public struct NetworkPlayer
	{
		// the stand-in's only address is the loopback one
		public string ipAddress { get { return "127.0.0.1"; } }
	}

	public static class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
