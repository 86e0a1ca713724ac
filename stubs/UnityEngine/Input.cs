// Stand-in of Unity's Input, Touch, TouchPhase, KeyCode, iPhoneInput (UnityEngine): no device; only what the host feeds (Input.FeedTouch/FeedKey/FeedAcceleration) is pressed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// what the host fed, stamped with the frame that sees it (the next frame the engine runs)
		static readonly List<KeyValuePair<int, Touch>> fedTouches = new List<KeyValuePair<int, Touch>>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> downAt = new Dictionary<KeyCode, int>();
		static readonly Dictionary<KeyCode, int> upAt = new Dictionary<KeyCode, int>();
		static Vector3 accel;
		static int seenFrame;

		static int NextFrame { get { Sync(); return Time.frameCount + 1; } }

		// the engine's clock went back (EngineHost.Reset): forget what was fed
		static void Sync()
		{
			if (Time.frameCount < seenFrame) { fedTouches.Clear(); held.Clear(); downAt.Clear(); upAt.Clear(); accel = Vector3.zero; }
			seenFrame = Time.frameCount;
		}

		// ---- host side ----
		/// <summary>A touch that the next frame sees (one frame each: feed Began, then Ended on a later frame for a tap).</summary>
		public static void FeedTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			fedTouches.RemoveAll(p => p.Key < Time.frameCount);
			fedTouches.Add(new KeyValuePair<int, Touch>(NextFrame, new Touch { fingerId = fingerId, position = position, phase = phase, tapCount = 1 }));
		}
		/// <summary>Presses (down = true) or releases a key from the next frame on.</summary>
		public static void FeedKey(KeyCode key, bool down)
		{
			if (down) { if (held.Add(key)) downAt[key] = NextFrame; }
			else if (held.Remove(key)) upAt[key] = NextFrame;
		}
		/// <summary>The device's acceleration (in g) that Input.acceleration answers from now on.</summary>
		public static void FeedAcceleration(Vector3 acceleration) { Sync(); accel = acceleration; }

		// ---- game side ----
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 acceleration { get { Sync(); return accel; } }

		public static Touch[] touches
		{
			get
			{
				Sync();
				List<Touch> list = new List<Touch>();
				foreach (KeyValuePair<int, Touch> p in fedTouches) if (p.Key == Time.frameCount) list.Add(p.Value);
				return list.ToArray();
			}
		}
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { Sync(); int f; return held.Contains(key) && downAt.TryGetValue(key, out f) && f <= Time.frameCount; }
		public static bool GetKeyDown(KeyCode key) { Sync(); int f; return downAt.TryGetValue(key, out f) && f == Time.frameCount; }
		public static bool GetKeyUp(KeyCode key) { Sync(); int f; return upAt.TryGetValue(key, out f) && f == Time.frameCount; }
	}

	public static class iPhoneInput
	{
		public static Vector3 acceleration { get { return Input.acceleration; } }
	}
}
