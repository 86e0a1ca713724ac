// Stand-in of Unity's PlayerPrefs (UnityEngine): key/value settings kept in PlayerPrefs.txt under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		/// <summary>
		/// Each SetInt and SetString writes the whole file at once here, unlike Unity, which keeps
		/// changes in memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
		public static void SetString(string key, string value) { Values()[key] = value ?? ""; Save(); }

		/// <summary>Writes every key: one line "key TAB I|S TAB value", tabs, newlines and backslashes escaped.</summary>
		public static void Save()
		{
			File.WriteAllLines(FilePath(), Values().Select(p => Esc(p.Key) + "\t" + (p.Value is int ? "I" : "S") + "\t" + Esc(p.Value.ToString())));
		}

		internal static void Reset() { values = null; }
		static string FilePath() { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		static Dictionary<string, object> Values()
		{
			string path = FilePath();
			if (values != null && loadedFrom == path) return values;
			values = new Dictionary<string, object>();
			loadedFrom = path;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] f = line.Split('\t');
					if (f.Length == 3) values[Unesc(f[0])] = f[1] == "I" ? (object)int.Parse(f[2]) : Unesc(f[2]);
				}
			return values;
		}
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			var b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
	}
}
