using UnityEngine;

/// <summary>
/// The scene table: for each scene the code loads by name, the objects that carry its entry scripts,
/// under the names the code finds them by. Everything else a scene would hold is the engine stand-in's
/// blank placeholder. Scene objects are made through GameObject.Find, so they too give any component
/// that is asked of them, as an object laid out in a scene would.
/// </summary>
public static partial class Scenes
{
	/// <summary>The logo scene, which the game does not name; it is the first one loaded.</summary>
	public const string First = "CI";

	public static void Register()
	{
		foreach (string scene in new[] { "Title", "Loading_Scenes", "AddCharacter", "menu_main", "Athletics_100", "Athletics_110",
			"Athletics_triple", "Polejump", "Swimming", "Kayak", "DoubleTrap", "Archery" })
		{
			string gui = scene.StartsWith("Athletics") || scene == "Polejump" || scene == "Swimming" ? "GuiCamera" : "GUI Camera";
			EngineHost.Scenes[scene] = () => { Sound(); Popups(); PushPanel(); GuiCamera(gui); };
		}
		EngineHost.Scenes[First] = () => {
			Put<Ci_Mgmt>("CI_MGMT")._pp_ci = Child("pp_ci", "pp_ci_text");
			Put<Download>("UI Manager");
			Put<AssetBundleManager>("AssetBundleManager");
		};
		EngineHost.Scenes["Title"] += () => {
			Put<PPDelegate>("PPDelegate");
			// The language, gift list and first gift popups, closed until Title brings them in.
			Put<cm_pause_popup>(Closed(Child("UI_Language_popup", "10_btn_cancel", "11_btn_ok", "20_btn_kor", "21_btn_eng",
				"22_btn_chn", "23_btn_jpn", "24_btn_fra", "25_btn_rus", "26_btn_esp", "27_btn_deu")));
			menu_gift gift = Put<menu_gift>(Closed(Child("gift_list_poup", "03_exit_Btn")));
			gift.m_gift_list = Put<UIScrollList>("gift_list");
			gift.m_gift_item_obj = Prefab("gift_item", "gift_item_button/04_item_index_text", "00_item_img",
				"01_itemname_text", "02_item_date_text", "03_item_exp_text");
			Closed(Child("gift_first_popup", "ok", "pay_text"));
			Put<Title>("Title");
		};
		EngineHost.Scenes["Loading_Scenes"] += () => {
			Loading_script loading = Put<Loading_script>("Loading_script");
			loading._tipLabel = GameObject.Find("tip_label");
			loading._mascot = Put<UIStateToggleBtn>("mascot");
		};
		RegisterMenus();
		RegisterPrefabs();
		RegisterModels();
		RegisterGames();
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

	/// <summary>
	/// The shared popups (PopupMgmt's "type_NNN" panels) with the parts the code fills in and the buttons it
	/// wires; off screen and dismissed, as a closed popup sits.
	/// </summary>
	static void Popups()
	{
		Transform root = GameObject.Find("PopupMgmt").transform;
		foreach (POPUP_ID id in System.Enum.GetValues(typeof(POPUP_ID)))
		{
			Transform box = Closed(root.Find("type_" + (int)id).gameObject).transform;
			foreach (string part in new[] { "ok", "no", "cancel", "message_1", "message_title", "message_btn", "icon_bg", "icon_img",
				"pay_img", "pay_text", "game_img", "channel_img" })
				box.Find(part);
		}
	}

	/// <summary>The trophy toast panel that PushNotiManager finds by name, with the icons and text it walks to.</summary>
	static void PushPanel()
	{
		Child("LocalPushNotificationPanel", "tab_tglTrophy", "tab_tglCharacter", "tab_tglLevel", "tab_tglStar", "tab_tglAward",
			"tab_tglBronze_Medal", "tab_tglSilver_Medal", "tab_tglGold_Medal", "LPN_text");
	}

	/// <summary>A panel that sits off screen until the code brings it in: dismissed (the transition takes it away).</summary>
	static GameObject Closed(GameObject panel)
	{
		panel.GetComponent<UIPanel>().StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
		return panel;
	}

	/// <summary>A scene object with the children that the code looks for by walking its hierarchy.</summary>
	static GameObject Child(string name, params string[] children)
	{
		GameObject obj = GameObject.Find(name);
		foreach (string child in children)
			obj.transform.Find(child);
		return obj;
	}

	/// <summary>A prefab that an inspector field points at, with the children the code looks for.</summary>
	static GameObject Prefab(string name, params string[] children)
	{
		GameObject prefab = (GameObject)Resources.Load("prefabs/" + name, typeof(GameObject));
		foreach (string child in children)
			prefab.transform.Find(child);
		return prefab;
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
