// Stand-in of Unity's AssetBundle (UnityEngine): a bundle with no content: Load gives blank art of the asked type or a placeholder prefab.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object Load(string name, Type type) { return Resources.Blank(name, type); }
	}
}
