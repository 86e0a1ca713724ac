// Stand-in of Unity's GUI, GUILayout, GUILayoutOption, GUIStyle(State), FontStyle, Event, EventType, Gizmos (UnityEngine): draws nothing, no control is clicked.
using System;

namespace UnityEngine
{
	public enum FontStyle { Bold = 1 }
	public enum EventType { Repaint = 7 }

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public sealed class GUILayoutOption
	{
		internal readonly string kind;
		internal readonly float value;
		internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
		/// <summary>
		/// Always false here, while Unity returns true when the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		/// <summary>
		/// Returns the text unchanged, while Unity returns what the user typed into the field.
		/// </summary>
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
	}

	public sealed class Event
	{
		// outside a GUI pass the current event is a repaint (OnGUI runs once a frame here)
		static readonly Event repaint = new Event { type = EventType.Repaint };

		public static Event current { get { return repaint; } }
		public EventType type { get; set; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
