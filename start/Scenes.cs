using UnityEngine;

/// <summary>
/// The scene table: for each scene the code loads by name, the objects that carry its entry scripts,
/// under the names the code finds them by. Everything else a scene would hold is the engine stand-in's
/// blank placeholder. Scene objects are made through GameObject.Find, so they too give any component
/// that is asked of them, as an object laid out in a scene would.
/// </summary>
public static class Scenes
{
	/// <summary>The logo scene, which the game does not name; it is the first one loaded.</summary>
	public const string First = "CI";

	public static void Register()
	{
		foreach (string scene in new[] { "Title", "Loading_Scenes", "AddCharacter", "menu_main", "Athletics_100", "Athletics_110",
			"Athletics_triple", "Polejump", "Swimming", "Kayak", "DoubleTrap", "Archery" })
			EngineHost.Scenes[scene] = Sound;
		EngineHost.Scenes[First] = () => {
			Ci_Mgmt ci = Put<Ci_Mgmt>("CI_MGMT");
			ci._pp_ci = Child("pp_ci", "pp_ci_text");
			Put<Download>("UI Manager");
			Put<AssetBundleManager>("AssetBundleManager");
		};
		EngineHost.Scenes["Title"] += () => {
			Put<PPDelegate>("PPDelegate");
			Put<cm_pause_popup>(Child("UI_Language_popup", "10_btn_cancel", "11_btn_ok", "20_btn_kor", "21_btn_eng",
				"22_btn_chn", "23_btn_jpn", "24_btn_fra", "25_btn_rus", "26_btn_esp", "27_btn_deu"));
			Put<menu_gift>(Child("gift_list_poup", "03_exit_Btn"));
			Child("gift_first_popup", "ok", "pay_text");
			Put<Title>("Title");
		};
		EngineHost.Scenes["Loading_Scenes"] += () => {
			Put<Loading_script>("Loading_script");
		};
		EngineHost.Scenes["AddCharacter"] += () => {
			Put<AddCharacterMgmt>("AddCharacterMgmt");
		};
		EngineHost.Scenes["menu_main"] += () => {
			Put<cm_menucmd>("menu_cmd");
			Put<menu_main>("Menu_Control");
		};
		EngineHost.Scenes["Athletics_100"] += () => Put<Athletics_control>("Athletics_control");
		EngineHost.Scenes["Athletics_110"] += () => Put<Athletics_control>("Athletics_control");
		EngineHost.Scenes["Athletics_triple"] += () => Put<Triple_control>("Triple_control");
		EngineHost.Scenes["Polejump"] += () => Put<MainPolejump>("MainPolejump");
		EngineHost.Scenes["Swimming"] += () => Put<MainSwim>("MainSwim");
		EngineHost.Scenes["Kayak"] += () => { Put<KayakMain>("KayakStarter"); Put<Starter>("Game_Process"); };
		EngineHost.Scenes["DoubleTrap"] += () => { Put<DtrapMain>("DtrapStarter"); Put<Starter>("Game_Process"); };
		EngineHost.Scenes["Archery"] += () => { Put<ArcMain>("ArcStarter"); Put<Starter>("Game_Process"); };
	}

	/// <summary>The sound manager that each scene holds, with the audio sources its inspector fields name.</summary>
	static void Sound()
	{
		cm_sound sound = Put<cm_sound>("Sound_mgmt");
		sound.audio_effect = Source(sound, "effect");
		sound.audio_effect2 = Source(sound, "effect2");
		sound.audio_effect3 = Source(sound, "effect3");
		sound.audio_music = Source(sound, "music");
		sound.audio_music2 = Source(sound, "music2");
		sound.audio_loop = Source(sound, "loop");
		sound.audio_oneshot = Source(sound, "oneshot");
	}

	static AudioSource Source(Component owner, string name)
	{
		return owner.transform.Find(name).gameObject.AddComponent<AudioSource>();
	}

	/// <summary>A scene object with the children that the code looks for by walking its hierarchy.</summary>
	static GameObject Child(string name, params string[] children)
	{
		GameObject obj = GameObject.Find(name);
		foreach (string child in children)
			obj.transform.Find(child);
		return obj;
	}

	static T Put<T>(string name) where T : Component
	{
		return Put<T>(GameObject.Find(name));
	}

	static T Put<T>(GameObject obj) where T : Component
	{
		return obj.AddComponent<T>();
	}
}
