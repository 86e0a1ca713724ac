using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: the Unity player's part for the game's scripts and no more. It hands the engine stand-in
/// the scene table, loads the first scene, runs frames, prints what the game logs and each scene change,
/// and reads typed lines:
///   tap NAME          an EZ GUI control's tap on the object of that name
///   press NAME        a finger put down on that control and held (EZ GUI's PRESS)
///   release NAME      the held finger lifted from it (EZ GUI's RELEASE)
///   slide NAME VALUE  the finger drags the slider on that object to VALUE (0 to 1) (EZ GUI's DRAG)
///   type NAME TEXT    text typed into the text field on the object of that name
///   key KEY, unkey KEY  the key (a KeyCode name) goes down and stays down, or goes up
///   touch F X Y, move F X Y, lift F  finger F put on the screen at pixel X, Y (origin bottom left), moved, lifted
///   tilt X Y Z        the device's acceleration from then on
///   wait SECONDS      runs that many seconds of game time
///   pace SECONDS      the game time run after each input line (default 0.5)
///   quit
/// A NAME is a GameObject.Find path whose segments may be NAME[N], the N-th (from 0) of the children of that
/// name; of the live objects it names, the first that a screen shows takes the input. An object no screen shows
/// takes none ("? not shown NAME"), and a NAME that no live object has makes none ("? no object NAME").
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
				case "press":
				case "release":
					if (words.Length < 2) { Console.WriteLine("? " + words[0] + " NAME"); break; }
					if (Shown(Rest(line, 1), out GameObject go))
					{
						bool sent = words[0] == "tap" ? UIManager.Tap(go)
							: UIManager.SendInput(go, words[0] == "press" ? POINTER_INFO.INPUT_EVENT.PRESS : POINTER_INFO.INPUT_EVENT.RELEASE);
						if (!sent) Console.WriteLine("? no control on " + Rest(line, 1));
					}
					EngineHost.RunSeconds(AfterInput);
					break;
				case "slide":
					words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					float value;
					if (words.Length != 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					{ Console.WriteLine("? slide NAME VALUE"); break; }
					if (Shown(words[1], out go) && !UIManager.Slide(go, value))
						Console.WriteLine("? no slider on " + words[1]);
					EngineHost.RunSeconds(AfterInput);
					break;
				case "type":
					if (words.Length < 3) { Console.WriteLine("? type NAME TEXT"); break; }
					if (Shown(words[1], out go) && !UIManager.TypeText(go, words[2]))
						Console.WriteLine("? no text field on " + words[1]);
					EngineHost.RunSeconds(AfterInput);
					break;
				case "key":
				case "unkey":
					KeyCode key;
					if (words.Length != 2 || !Enum.TryParse(words[1], false, out key) || !Enum.IsDefined(typeof(KeyCode), key))
					{ Console.WriteLine("? " + words[0] + " KEY (" + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")"); break; }
					Input.SetKey(key, words[0] == "key");
					EngineHost.RunSeconds(AfterInput);
					break;
				case "touch":
				case "move":
				case "lift":
					float[] n = Numbers(line, words[0] == "lift" ? 1 : 3);
					if (n == null) { Console.WriteLine(words[0] == "lift" ? "? lift F" : "? " + words[0] + " F X Y"); break; }
					if (words[0] == "lift") Input.Lift((int)n[0]);
					else Input.SetTouch((int)n[0], new Vector2(n[1], n[2]));
					EngineHost.RunSeconds(AfterInput);
					break;
				case "tilt":
					n = Numbers(line, 3);
					if (n == null) { Console.WriteLine("? tilt X Y Z"); break; }
					Input.Tilt(new Vector3(n[0], n[1], n[2]));
					EngineHost.RunSeconds(AfterInput);
					break;
				default:
					Console.WriteLine("? tap NAME | press NAME | release NAME | slide NAME VALUE | type NAME TEXT | key KEY | unkey KEY | touch F X Y | move F X Y | lift F | tilt X Y Z | wait SECONDS | pace SECONDS | quit");
					break;
			}
		}
		return 0;
	}

	/// <summary>The object a NAME gives input to: of the live objects the path names, the first a screen shows, else the
	/// first; null when none is there (a typed line makes no object).</summary>
	public static GameObject Target(string name)
	{
		List<GameObject> found = EngineHost.FindAll(name);
		return found.Find(UIManager.IsShown) ?? (found.Count > 0 ? found[0] : null);
	}

	// The Target of a NAME; false (and a line saying so) when a screen does not show it.
	static bool Shown(string name, out GameObject go)
	{
		go = Target(name);
		if (go == null) { Console.WriteLine("? no object " + name); return false; }
		if (UIManager.IsShown(go)) return true;
		Console.WriteLine("? not shown " + name);
		return false;
	}

	// The count numbers after the line's first word; null when they are not that many numbers.
	static float[] Numbers(string line, int count)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length != count + 1) return null;
		float[] n = new float[count];
		for (int i = 0; i < count; i++)
			if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])) return null;
		return n;
	}

	static string Rest(string line, int skipWords)
	{
		string rest = line;
		for (int i = 0; i < skipWords; i++)
			rest = rest.Substring(rest.IndexOf(' ') + 1).TrimStart();
		return rest;
	}
}
