// Stand-in of Unity's TextMesh and Font (UnityEngine): 3D text settings kept as state; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Font : Object
	{
		public Material material { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
	}
}
