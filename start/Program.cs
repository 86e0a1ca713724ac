using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: the Unity player's part for the game's scripts and no more. It hands the engine stand-in
/// the scene table, loads the first scene, runs frames, prints what the game logs and each scene change,
/// and reads typed lines:
///   tap NAME          an EZ GUI control's tap on the object of that name
///   press NAME        a finger put down on that control and held (EZ GUI's PRESS)
///   release NAME      the held finger lifted from it (EZ GUI's RELEASE)
///   type NAME TEXT    text typed into the text field on the object of that name
///   wait SECONDS      runs that many seconds of game time
///   pace SECONDS      the game time run after each tap, press, release or type (default 0.5)
///   quit
/// Usage: Start [first scene] (default: the logo scene).
/// </summary>
public static class Program
{
	static float AfterInput = 0.5f;

	public static int Main(string[] args)
	{
		Scenes.Register();
		EngineHost.SceneLoaded += name => Console.WriteLine("== scene " + name);
		EngineHost.LoadScene(args.Length > 0 ? args[0] : Scenes.First);
		EngineHost.Step();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			float seconds;
			string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			switch (words[0])
			{
				case "quit":
					return 0;
				case "wait":
					if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{ Console.WriteLine("? wait SECONDS"); break; }
					EngineHost.RunSeconds(seconds);
					break;
				case "pace":
					if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{ Console.WriteLine("? pace SECONDS"); break; }
					AfterInput = seconds;
					break;
				case "tap":
					if (words.Length < 2) { Console.WriteLine("? tap NAME"); break; }
					if (!UIManager.Tap(GameObject.Find(Rest(line, 1))))
						Console.WriteLine("? no control to tap on " + Rest(line, 1));
					EngineHost.RunSeconds(AfterInput);
					break;
				case "press":
				case "release":
					if (words.Length < 2) { Console.WriteLine("? " + words[0] + " NAME"); break; }
					if (!UIManager.SendInput(GameObject.Find(Rest(line, 1)), words[0] == "press" ? POINTER_INFO.INPUT_EVENT.PRESS : POINTER_INFO.INPUT_EVENT.RELEASE))
						Console.WriteLine("? no control on " + Rest(line, 1));
					EngineHost.RunSeconds(AfterInput);
					break;
				case "type":
					if (words.Length < 3) { Console.WriteLine("? type NAME TEXT"); break; }
					if (!UIManager.TypeText(GameObject.Find(words[1]), words[2]))
						Console.WriteLine("? no text field on " + words[1]);
					EngineHost.RunSeconds(AfterInput);
					break;
				default:
					Console.WriteLine("? tap NAME | press NAME | release NAME | type NAME TEXT | wait SECONDS | pace SECONDS | quit");
					break;
			}
		}
		return 0;
	}

	static string Rest(string line, int skipWords)
	{
		string rest = line;
		for (int i = 0; i < skipWords; i++)
			rest = rest.Substring(rest.IndexOf(' ') + 1).TrimStart();
		return rest;
	}
}
