using UnityEngine;

/// <summary>
/// The prefab table: for a prefab that the code loads from Resources and then walks by child names, the
/// children it looks for (EngineHost.Prefabs), and the screen script it carries with its inspector wiring.
/// Everything else is the engine stand-in's blank placeholder.
/// </summary>
public static partial class Scenes
{
	const string UI = "prefabs/UI/";

	static void RegisterPrefabs()
	{
		// The screen scripts come with their prefab: until it is loaded, FindObjectOfType finds none.
		EngineHost.PrefabOnly.Add(typeof(UIMenuShop));
		EngineHost.PrefabOnly.Add(typeof(UIMenuLocker));
		ShopLocker<UIMenuShop>("MenuShop", "PanelTabItem_2", "PanelTabStar_0", "PanelTabStamina_1", "PanelTabCharacter_3",
			"PanelItem_2", "PanelStar_0", "PanelStamina_1", "PanelCharacter_3");
		ShopLocker<UIMenuLocker>("MenuLocker", "PanelTabRecord_1", "PanelTabItem_2", "PanelTabInfo_0", "PanelTabCoupon_3",
			"PanelRecord_1", "PanelItem_2", "PanelInfo_0", "PanelCoupon_3");
		Coupon();
		LockerInfo();
		Trophies();
		EngineHost.Scenes["menu_main"] += () => {
			// The character panel of the main menu that the stat panel of shop and locker fills in.
			Child("menu_modeSelect_ability_panel", "03_txt_name", "04_flags", "02_txt_lv");
			Missions();
		};
	}

	/// <summary>
	/// The trophy screen ("UI trophy_root"): the group view (TpFirstView) with its sixteen group toggles, and
	/// the list view (TpSecondView) with its title, tab and count toggles, back button, list and row prefab,
	/// all found by walking the view. TpFirstView finds the list view by name in Awake.
	/// </summary>
	static void Trophies()
	{
		EngineHost.Prefabs[UI + "UI trophy_root"] = root => {
			Transform first = root.transform.Find("trophy_pannel/TpFirstView");
			foreach (string group in new[] { "tglTropy11", "tglTropy12", "tglTropy13", "tglTropy14", "tglTropy15", "tglTropy16",
				"tglCharacter", "tglLevel", "tglStar", "tglAward400", "tglAward500", "tglAward650", "tglAward1000",
				"4_tglBronze_Medal", "4_tglSilver_Medal", "4_tglGold_Medal" })
				first.Find(group).gameObject.AddComponent<UIStateToggleBtn>();
			root.transform.Find("trophy_bg_pannel");
			Transform second = root.transform.Find("TpSecondView");
			foreach (string part in new[] { "tp_title_tgl", "tab_tglTrophy", "tab_tglCharacter", "tab_tglLevel", "tab_tglStar",
				"tab_tglAward", "tab_tglBronze_Medal", "tab_tglSilver_Medal", "tab_tglGold_Medal",
				"n_1", "n_2", "n_3", "n_4", "n_5", "n_6", "n_7", "n_8", "n_9" })
				second.Find(part).gameObject.AddComponent<UIStateToggleBtn>();
			second.Find("sv_number_txt").gameObject.AddComponent<SpriteText>();
			second.Find("btn_back").gameObject.AddComponent<UIButton>();
			TpSecondView list = second.gameObject.AddComponent<TpSecondView>();
			list._list = second.Find("trophy_list").gameObject.AddComponent<UIScrollList>();
			list._item = Prefab("trophy_item", "title", "bg_1", "bg_2");
			first.gameObject.AddComponent<TpFirstView>();
		};
	}

	/// <summary>
	/// The challenge screens of the main menu: the event view (Ms_FirstView) with its nine event buttons and
	/// their lock overlays and pressed marks, and the mission view (Ms_SecondView) with its title toggle,
	/// back button, list and row prefab (number, id tag, icon, title, arrow and three backgrounds), all found
	/// by walking them.
	/// </summary>
	static void Missions()
	{
		foreach (string button in new[] { "Ms_01_Btn_100", "Ms_02_Btn_110", "Ms_03_Btn_triple", "Ms_04_Btn_pole", "Ms_05_Btn_freestyle",
			"Ms_06_Btn_butterfly", "Ms_07_Btn_kayak", "Ms_08_Btn_double", "Ms_09_Btn_individual" })
			Child("Ms_Root/Ms_FirstView/" + button, "02_Btn_Disabled", "01_Btn_push");
		Ms_SecondView missions = Put<Ms_SecondView>(Child("Ms_Root/Ms_SecondView", "ms_title_tgl", "btn_back"));
		missions._list = Put<UIScrollList>("Ms_Root/Ms_SecondView/mission_list");
		missions._item = Prefab("mission_item", "num", "0_tag", "icon", "title", "btn_accept", "bg_1", "bg_2", "bg_3");
		Put<Ms_FirstView>("Ms_Root/Ms_FirstView");
	}

	/// <summary>
	/// The coupon tab of the locker: menu_coupon on its panel, with the OK button it wires and the code field
	/// ("CouponField", a text field whose "control_text" label it reads).
	/// </summary>
	static void Coupon()
	{
		EngineHost.Prefabs[UI + "MenuLocker"] += root => {
			Transform panel = root.transform.Find("MenuLocker/PanelCoupon_3");
			panel.Find("OkBtn").gameObject.AddComponent<UIButton>();
			Transform field = panel.Find("CouponField");
			field.gameObject.AddComponent<UITextField>();
			field.Find("control_text").gameObject.AddComponent<SpriteText>();
			panel.gameObject.AddComponent<menu_coupon>();
		};
	}

	/// <summary>
	/// The info tab of the locker: its panel's surface, a box over the screen at z 5, behind its buttons (z 0); UIMenuLocker
	/// pushes the delete button behind it (z 10) while one character is left, so a touch there lands on the panel.
	/// </summary>
	static void LockerInfo()
	{
		EngineHost.Prefabs[UI + "MenuLocker"] += root => {
			BoxCollider surface = root.transform.Find("MenuLocker/PanelInfo_0").gameObject.AddComponent<BoxCollider>();
			surface.center = new Vector3(0, 0, 5);
			surface.size = new Vector3(Screen.width / GuiUnit, Screen.height / GuiUnit, 0);
		};
	}

	/// <summary>
	/// Shop and locker (UICommonShopLocker): the prefab holds the screen object of the same name with its
	/// script, its tab buttons and panels, the nine item-category buttons and the item sub panel, all
	/// found by walking the screen (ObjectTools.findChild); beside it, the stat panel the script finds
	/// under its parent. The script finds its screen by name in Awake, before the loader names the copy,
	/// so the screen object inside keeps the name.
	/// </summary>
	static void ShopLocker<T>(string name, params string[] tabs) where T : UICommonShopLocker
	{
		EngineHost.Prefabs[UI + name] = root => {
			Transform screen = root.transform.Find(name);
			foreach (string tab in tabs)
				screen.Find(tab);
			for (UICommonShopLocker.EItemListChangeBtn i = 0; i < UICommonShopLocker.EItemListChangeBtn.MaxItemListBtn; i++)
				screen.Find(i.ToString());
			screen.Find("PanelItemSubPanel_4");
			root.transform.Find("ItemStatPanel");
			screen.gameObject.AddComponent<T>();
		};
	}

	// ---- Options group (MenuLoader.OptionLoad); called from RegisterMenus ----

	/// <summary>
	/// The options screen of the main menu: the pause prefab with its cm_pause and the toggles and buttons it
	/// walks to, and the language popup with its cm_pause_popup and buttons.
	/// </summary>
	static void OptionPrefabs()
	{
		EngineHost.Prefabs[UI + "UI_Pause_Prefab"] = prefab => {
			foreach (string part in new[] { "00_language", "03_soundFx", "04_vibration", "05_guideui", "06_tilt", "05_guideui_disabled",
				"06_tilt_disabled", "07_btn_language", "09_continue", "09_menu", "09_help", "08_close", "quit_ok_btn", "quit_cancel_btn" })
				prefab.transform.Find(part);
			prefab.AddComponent<cm_pause>();
			Closed(prefab);	// until the options or the pause bring it in
		};
		EngineHost.Prefabs[UI + "UI_Language_popup"] = prefab => {
			foreach (string part in new[] { "10_btn_cancel", "11_btn_ok", "20_btn_kor", "21_btn_eng", "22_btn_chn", "23_btn_jpn",
				"24_btn_fra", "25_btn_rus", "26_btn_esp", "27_btn_deu" })
				prefab.transform.Find(part);
			Closed(prefab);	// off screen until brought in (menu_main takes the origin for open)
			prefab.AddComponent<cm_pause_popup>();
		};
		// The help pages, and the star and stamina top-ups of the events' top bar: closed until the code brings them in.
		foreach (string popup in new[] { "UI_Help_Prefab", "10_star_poup", "11_stamina_poup" })
			EngineHost.Prefabs[UI + popup] = prefab => Closed(prefab);
	}
}
