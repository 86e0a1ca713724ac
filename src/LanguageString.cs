/*
 * Maps a language enum value to a display name by using its integer value as an array index.
 */
using UnityEngine;
public static class LanguageString
{
	private static string[] LanguageStrings = new string[]
	{
		"Korean",
		"English",
		"Chinese",
		"Chinese",
		"French",
		"Russian",
		"Spanish",
		"German"
	};
	
	public static string GetLanguageString(CM_LANGUAGE language)
	{
		return LanguageStrings[(int)language];
	}
}
