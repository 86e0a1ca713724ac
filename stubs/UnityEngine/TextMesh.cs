// Stand-in of Unity's TextMesh (UnityEngine): 3D text settings kept as state; nothing is drawn.
using System;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public float characterSize { get; set; } = 1f;
	}
}
