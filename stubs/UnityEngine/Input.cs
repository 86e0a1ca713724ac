// Stand-in of Unity's Input, Touch, TouchPhase, KeyCode, iPhoneInput (UnityEngine): no device; the host (the start
// or a test) puts keys down and up, fingers on and off the screen and the tilt, and each frame answers them as Unity
// does: a change shows from the next frame on, one change a key or finger a frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode
	{
		Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public struct Touch
	{
		internal Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }

		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		// key -> the states still to come (true down), one taken each frame
		static readonly Dictionary<KeyCode, Queue<bool>> keyQueue = new Dictionary<KeyCode, Queue<bool>>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), let = new HashSet<KeyCode>();
		// finger -> the moves still to come (position, or null for lifted), one taken each frame
		static readonly SortedDictionary<int, Queue<Vector2?>> fingerQueue = new SortedDictionary<int, Queue<Vector2?>>();
		static readonly SortedDictionary<int, Vector2> fingers = new SortedDictionary<int, Vector2>();
		static Touch[] current = new Touch[0];

		public static Vector3 acceleration { get; private set; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return let.Contains(key); }

		// ---- host side ----

		/// <summary>The key goes down (true) or up (false), from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (!keyQueue.TryGetValue(key, out Queue<bool> q)) keyQueue[key] = q = new Queue<bool>();
			q.Enqueue(down);
		}

		/// <summary>Finger on the screen at that pixel (origin bottom left), or moved there when it is on.</summary>
		public static void SetTouch(int finger, Vector2 position) { Finger(finger).Enqueue(position); }

		/// <summary>Finger lifted from the screen.</summary>
		public static void Lift(int finger) { Finger(finger).Enqueue(null); }

		/// <summary>The device's tilt, as Input.acceleration gives it from now on.</summary>
		public static void Tilt(Vector3 value) { acceleration = value; }

		static Queue<Vector2?> Finger(int finger)
		{
			if (!fingerQueue.TryGetValue(finger, out Queue<Vector2?> q)) fingerQueue[finger] = q = new Queue<Vector2?>();
			return q;
		}

		// At the start of each frame: the next change of each key and finger.
		internal static void BeginFrame()
		{
			pressed.Clear();
			let.Clear();
			foreach (var k in keyQueue.Where(k => k.Value.Count > 0))
			{
				bool down = k.Value.Dequeue();
				if (down && held.Add(k.Key)) pressed.Add(k.Key);
				if (!down && held.Remove(k.Key)) let.Add(k.Key);
			}
			foreach (Touch t in current) if (t.phase == TouchPhase.Ended) fingers.Remove(t.fingerId);
			var now = new List<Touch>();
			foreach (int f in fingerQueue.Keys.Union(fingers.Keys).OrderBy(f => f).ToList())
			{
				bool on = fingers.TryGetValue(f, out Vector2 at);
				if (!fingerQueue.TryGetValue(f, out Queue<Vector2?> q) || q.Count == 0)
				{
					if (on) now.Add(new Touch(f, at, TouchPhase.Stationary));
					continue;
				}
				Vector2? next = q.Dequeue();
				if (next == null) { if (on) now.Add(new Touch(f, at, TouchPhase.Ended)); continue; }
				fingers[f] = next.Value;
				now.Add(new Touch(f, next.Value, !on ? TouchPhase.Began : next.Value == at ? TouchPhase.Stationary : TouchPhase.Moved));
			}
			current = now.ToArray();
		}

		internal static void Reset()
		{
			keyQueue.Clear(); held.Clear(); pressed.Clear(); let.Clear();
			fingerQueue.Clear(); fingers.Clear();
			current = new Touch[0];
			acceleration = Vector3.zero;
		}
	}

	public static class iPhoneInput
	{
		public static Vector3 acceleration { get { return Input.acceleration; } }
	}
}
