// Stand-in of Unity's yield instructions (UnityEngine): what a coroutine waits for (game-time seconds, end of frame).
namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }
}
