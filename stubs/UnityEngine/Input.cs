// Stand-in of Unity's Input, Touch, TouchPhase, KeyCode, iPhoneInput (UnityEngine): no device, so no touch, key or tilt.
namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Ended = 3, Canceled = 4 }

	public enum KeyCode
	{
		Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public struct Touch
	{
		public int fingerId { get; }
		public Vector2 position { get; }
		public float deltaTime { get; }
		public TouchPhase phase { get; }
	}

	// no device: nothing is touched, pressed or tilted
	public static class Input
	{
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	public static class iPhoneInput
	{
		public static Vector3 acceleration { get { return Input.acceleration; } }
	}
}
