// Stand-in of Unity's TextAsset (UnityEngine): the bytes of a Resources file, and their UTF-8 text.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset() : this("", new byte[0]) { }
		internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }

		public byte[] bytes { get { return data; } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
	}
}
