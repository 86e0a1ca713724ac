using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localised text tables, one pack per text category (CM_TEXT order). Util_Language picks the file
/// for the current language ("menu/menu_eng" and the like) and loads it here.
/// A table is a UTF-8 text file under Resources: one entry a line, "key<TAB>text". Lines without a
/// tab are skipped, so blank lines and notes are allowed; "\n" in a text is a line break.
/// </summary>
public class LanguageManager
{
	static Dictionary<string, string>[] s_packs = new Dictionary<string, string>[0];

	public static void init_LanguageFile(int count)
	{
		s_packs = new Dictionary<string, string>[count];
	}

	public static void LoadLanguageFileByFileName(int category, string fileName)
	{
		TextAsset asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
		if (asset == null)
		{
			// The pack stays unloaded, so the next Init_Localization_Text tries again.
			Debug.LogError("LanguageManager - no language file " + fileName);
			return;
		}

		Dictionary<string, string> pack = new Dictionary<string, string>();
		foreach (string line in asset.text.Split('\n'))
		{
			int tab = line.IndexOf('\t');
			if (tab <= 0)
				continue;
			pack[line.Substring(0, tab).Trim()] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
		s_packs[category] = pack;
	}

	/// <summary>The loaded pack of a category, null while none is loaded.</summary>
	public static object Get_loadedLanguagePack(int category)
	{
		return s_packs[category];
	}

	/// <summary>The text of a key; a key missing from the pack (or an unloaded pack) gives the key
	/// itself, so the gap shows on screen.</summary>
	public static string GetText(int category, string key)
	{
		Dictionary<string, string> pack = category < s_packs.Length ? s_packs[category] : null;
		string text;
		if (pack != null && key != null && pack.TryGetValue(key, out text))
			return text;
		return key;
	}

	public static void Clear_LanguageFile(int category)
	{
		s_packs[category] = null;
	}

	public static void Clear_AllLanguageFile()
	{
		for (int i = 0; i < s_packs.Length; i++)
			s_packs[i] = null;
	}
}
