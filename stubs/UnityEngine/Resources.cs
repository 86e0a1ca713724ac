// Stand-in of Unity's Resources (UnityEngine): text/bytes files under EngineHost.ResourcesRoot as TextAssets; art as blank objects; prefabs as placeholders.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		// The loaded assets, one object for a path and type as Unity gives, until the next scene load
		// (which unloads the assets, as LoadLevel's UnloadUnusedAssets does).
		static readonly Dictionary<KeyValuePair<string, Type>, Object> loaded = new Dictionary<KeyValuePair<string, Type>, Object>();

		/// <summary>Untyped: a file gives a TextAsset; otherwise the type the caller casts the result to
		/// (read from the caller's code right after the call) is made blank, or a plain Object when there is no cast.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Object Load(string path)
		{
			TextAsset file = (TextAsset)Cached(path, typeof(TextAsset), () => ReadFile(path));
			if (file != null) return file;
			Type type = CallerCastType() ?? typeof(Object);
			return Cached(path, type, () => Blank(path, type));
		}
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				Object file = Cached(path, typeof(TextAsset), () => ReadFile(path));
				if (file != null || systemTypeInstance == typeof(TextAsset)) return file;
			}
			Type type = systemTypeInstance ?? typeof(Object);
			return Cached(path, type, () => Blank(path, type));
		}

		static Object Cached(string path, Type type, Func<Object> load)
		{
			var key = new KeyValuePair<string, Type>(path, type);
			Object o;
			if (loaded.TryGetValue(key, out o) && o != null) return o;
			o = load();
			if (o != null) loaded[key] = o;
			return o;
		}

		internal static void Unload() { loaded.Clear(); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>The files of the folder as TextAssets; art is not held, so other types find none.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(EngineHost.ResourcesRoot, path);
			if (!Directory.Exists(dir) || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return new Object[0];
			return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (Object)new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f))).ToArray();
		}

		public static void UnloadUnusedAssets() { }

		static TextAsset ReadFile(string path)
		{
			string full = Path.Combine(EngineHost.ResourcesRoot, path);
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, stem + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
			return file == null ? null : new TextAsset(stem, File.ReadAllBytes(file));
		}

		/// <summary>What a bundle or Resources gives for art: a blank object of the type, or a placeholder prefab.</summary>
		internal static Object Blank(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject))
			{
				GameObject prefab = new GameObject(name, false, true);
				Action<GameObject> build;
				if (EngineHost.Prefabs.TryGetValue(path, out build)) build(prefab);
				return prefab;
			}
			if (type == typeof(TextAsset) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object o = (Object)World.Create(type);
			o.name = name;
			return o;
		}

		// The type named by a castclass/isinst right after the caller's call of Load(string), if any.
		static Type CallerCastType()
		{
			var frame = new StackFrame(2, false);
			MethodBase m = frame.GetMethod();
			byte[] il = m?.GetMethodBody()?.GetILAsByteArray();
			int at = frame.GetILOffset();
			if (il == null || at < 0) return null;
			MethodInfo load = new Func<string, Object>(Load).Method;
			for (int i = at; i + 10 <= il.Length && i < at + 64; i++)
			{
				if (il[i] != 0x28) continue; // call
				MethodBase callee;
				try { callee = m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)); } catch (Exception) { continue; }
				if (callee != load) continue;
				byte op = il[i + 5];
				if (op != 0x74 && op != 0x75) return null; // castclass, isinst
				try { return m.Module.ResolveType(BitConverter.ToInt32(il, i + 6)); } catch (Exception) { return null; }
			}
			return null;
		}
	}
}
