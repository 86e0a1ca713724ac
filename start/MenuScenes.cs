using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu scenes of the scene table: character creation (AddCharacter) and the main menu (menu_main),
/// with the inspector wiring of their scripts and the children the code looks for by walking a hierarchy.
/// Objects the code finds by name alone (GameObject.Find) are the engine stand-in's placeholders.
/// </summary>
public static partial class Scenes
{
	static void RegisterMenus()
	{
		EngineHost.Scenes["AddCharacter"] += AddCharacter;
		EngineHost.Scenes["menu_main"] += MenuMain;
		// The event screens the main menu does not hold: Find gives null for them there, so cm_pause takes the scene's
		// pause button and the star changes send to the menu's own top bar only.
		EngineHost.Absent["menu_main"] = new HashSet<string> { "UI_Game_Prefab", "UI_Dtrap_Main_Prefab", "UI_Arc_Main_Prefab", "UI_Toppoint_Prefab" };
		// The language popup comes with the options (MenuLoader.OptionLoad): without it, Escape asks to quit (menu_main.Update).
		EngineHost.Absent["menu_main"].Add("UI_Language_popup");
		// The pump of the trophy toasts (PushNotiManager), kept across scene loads from the title on.
		EngineHost.Scenes["Title"] += () => Put<LookupPushNoti>("LookupPushNoti");
		CharacterBody();
		OptionPrefabs();
	}

	/// <summary>
	/// Character creation: AddCharacterMgmt finds its three views by name; ac_SecondView walks the face and
	/// hair grids ("g_face/11/face_prefab/5_empty_cell" ...) and the stat panel; ac_scroll_list lays out the
	/// country flags from its item prefab, four to a row.
	/// </summary>
	static void AddCharacter()
	{
		Put<ac_FirstView>("FirstView");
		Put<ac_SecondView>("SecondView");
		Put<ac_ThirdView>("ThirdView");
		foreach (string grid in new[] { "face", "hair" })
		{
			GameObject g = GameObject.Find("g_" + grid);
			for (int row = 1; row <= 3; row++)
				for (int col = 1; col <= 3; col++)
					foreach (string cell in new[] { "5_empty_cell", "9_deco_cell" })
						g.transform.Find(row + "" + col + "/" + grid + "_prefab/" + cell);
		}
		GameObject stat = Child("g_stat", "btn_strenght", "btn_balance", "btn_agility", "btn_accuracy", "btn_flexibility",
			"btn_mentality", "0_stat_title", "1_stat_first", "1_stat_second");
		for (int i = 0; i < 6; i++) stat.transform.Find("check_" + i);
		ac_scroll_list countries = Put<ac_scroll_list>("scroll_list");
		countries._list = Put<UIScrollList>("country_list");
		countries._item = Prefab("country_line", "flag1/selected", "flag1/focus", "flag2/selected", "flag2/focus",
			"flag3/selected", "flag3/focus", "flag4/selected", "flag4/focus");
		Put<AddCharacterMgmt>("AddCharacterMgmt");
	}

	/// <summary>
	/// The main menu: cm_menucmd's top bar on "menu_cmd" (its six menu buttons are toggle buttons, which it
	/// tells from plain buttons by asking for a UIButton; the star text and stamina gauge it finds as children)
	/// with the star/stamina top-up lists of cm_starstamina (the language popup refreshes them on "menu_cmd"),
	/// the character panel and stat rows that menu_main.Set_SlotData walks, the DelaySlotUpdater the scene holds,
	/// and menu_main on "Menu_Control".
	/// </summary>
	static void MenuMain()
	{
		GameObject cmd = Child("menu_cmd", "02_star_text", "03_stamina_gauge");
		foreach (string name in new[] { "01_btn_back", "02_btn_shop", "08_btn_help", "04_btn_trophy", "05_btn_locker", "06_btn_option" })
			Toggle(name, cmd.transform);
		Put<cm_menucmd>(cmd);
		cm_starstamina shop = Put<cm_starstamina>(cmd);
		// the star and stamina top-up popups, closed until the top bar brings one in
		shop.star_list = Put<UIScrollList>(Closed(GameObject.Find("10_star_poup")).transform.Find("star_list").gameObject);
		shop.stamina_list = Put<UIScrollList>(Closed(GameObject.Find("11_stamina_poup")).transform.Find("stamina_list").gameObject);
		string[] row = { "00_btn_back", "02_title_text", "03_price_text", "04_explanation_text", "ItemMoneyIcon" };
		shop.star_item = Prefab("star_item", row);
		shop.stamina_item = Prefab("stamina_item", row);
		Child("05_ability_panel", "03_txt_lv", "04_txt_name", "03_flags");
		foreach (string stat in new[] { "04_strength", "05_balance", "06_agility", "07_accuracy", "08_flexibility", "09_mind" })
			Child(stat, "02_slot_prgress", "04_lv_txt");
		Put<DelaySlotUpdater>("DelaySlotUpdater");
		// an empty slot's lock screen: the unlock panel (a locked slot) and the create panel (an open one)
		Child("06_lock_panel", "00_unlock_panel/10_btn_unlock", "01_create_panel/10_btn_create");
		EventSelect();
		Ranking();
		Put<menu_main>("Menu_Control");
		Put<menu_chrFirstItem>("Menu_Control");
	}

	/// <summary>The event select panel (menu_gameSelect): the character box and the nine event buttons it walks.</summary>
	static void EventSelect()
	{
		Put<menu_gameSelect>("menu_modeSelect_panel");
		Child("10_ability", "02_txt_lv", "03_txt_name", "04_flags");
		foreach (string name in new[] { "01_Btn_100", "02_Btn_110", "03_Btn_triple", "04_Btn_pole", "05_Btn_freestyle",
			"06_Btn_butterfly", "07_Btn_kayak", "08_Btn_double", "09_Btn_individual" })
			Child(name, "00_ticket", "02_Btn_Disabled");
	}

	/// <summary>
	/// The ranking screen (menu_ranking on "menu_ranking"): the nation, character and week panels with the bars
	/// it walks, its two lists and the row prefabs it fills (a row's parts sit under its button, which the tap
	/// handlers search for the row number).
	/// </summary>
	static void Ranking()
	{
		string[] medals = { "05_gold_text", "06_silver_text", "07_bronze_text", "08_total_text" };
		string[] nationRow = Join(new[] { "01_num_text", "09_select_img", "02_flags", "04_national_text" }, medals);
		string[] chrRow = Join(new[] { "01_num_text", "04_chr_text" }, medals);
		GameObject nation = Child("00_national_rank", "03_nodata/00_message_text", "01_middlebar", "00_topbar/01_week_text",
			"00_topbar/02_week_toggle");
		Under(nation.transform.Find("02_buttonbar"), nationRow);
		GameObject chr = Child("01_chracter_rank", "00_topbar/00_back_img", "00_topbar/01_flags", "00_topbar/02_national_text");
		Under(chr.transform.Find("02_buttonbar"), chrRow);
		GameObject week = Child("02_week_rank", "00_topbar/00_back_img", "00_topbar/01_flags", "00_topbar/02_national_text",
			"00_topbar/03_vs", "00_topbar/05_flags", "00_topbar/06_national_text", "01_middlebar/11_flags",
			"01_middlebar/21_flags/0_point_img");
		for (int i = 1; i <= 5; i++) week.transform.Find("01_middlebar/0" + i + "_week_text");
		foreach (string side in new[] { "05_my", "06_other" })
		{
			for (int i = 0; i < 5; i++) week.transform.Find(side + "/" + i + "_point_img/00_point_text");
			for (int i = 10; i < 14; i++) week.transform.Find(side + "/" + i + "_line_img");
		}
		menu_ranking ranking = Put<menu_ranking>("menu_ranking");
		ranking.national_list = Put<UIScrollList>("national_list");
		ranking.chr_list = Put<UIScrollList>("chr_list");
		ranking.ranking_national_my = Row("ranking_national_my", nationRow);
		ranking.ranking_national_other = Row("ranking_national_other", nationRow);
		ranking.ranking_chr_my = Row("ranking_chr_my", chrRow);
		ranking.ranking_chr_other = Row("ranking_chr_other", chrRow);
	}

	static GameObject Row(string name, string[] parts)
	{
		GameObject row = Prefab(name);
		Under(row.transform.Find("ranking_item_button"), parts);
		return row;
	}

	static void Under(Transform parent, string[] children)
	{
		foreach (string child in children) parent.Find(child);
	}

	static string[] Join(string[] a, string[] b)
	{
		string[] all = new string[a.Length + b.Length];
		a.CopyTo(all, 0);
		b.CopyTo(all, a.Length);
		return all;
	}

	/// <summary>A laid-out toggle button: an object holding a UIStateToggleBtn and no plain UIButton.</summary>
	static UIStateToggleBtn Toggle(string name, Transform parent)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		return obj.AddComponent<UIStateToggleBtn>();
	}

	/// <summary>
	/// The character body prefabs (prefabs/male|female/X_body) with the parts that playerObject.create and
	/// AddCharacterMgmt look up by name: the head bone the face and hair hang on, and the leg, bust and shoe meshes;
	/// the face prefabs (ItemList's "faceobjs") with the head dummy that goggles hang on.
	/// </summary>
	static void CharacterBody()
	{
		foreach (string gender in new[] { "male", "female" })
			EngineHost.Prefabs["prefabs/" + gender + "/" + gender + "_body"] = body => {
				foreach (string part in new[] { "Bip_om Head", "om_leg", "om_bust", "om_shose" })
					body.transform.Find(part);
			};
		for (int i = 1; i <= 9; i++)
			foreach (string g in new[] { "male", "female" })
				EngineHost.Prefabs["prefabs/" + g + "/face/face_" + g[0] + "0" + i] = face => face.transform.Find("Dummy_head");
	}
}
