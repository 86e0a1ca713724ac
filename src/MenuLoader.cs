using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings the UI prefab groups of the menus and games into the scene and removes them again, so
/// only the screens in use are in memory. Each prefab lies at Resources/prefabs/UI/[name] and its
/// instance is named [name], so callers find it with GameObject.Find.
/// A menu of cm_menucmd opens once its prefab is in: the loader then calls the menu's set_btn_*
/// on "menu_cmd".
/// </summary>
public class MenuLoader
{
	const string PrefabFolder = "prefabs/UI/";

	static Dictionary<string, List<GameObject>> s_groups = new Dictionary<string, List<GameObject>>();

	// The help pages; cm_menucmd opens them with menu_modeHelp.LoadHelpMainTexture.
	public static void MainMenuLoad()			{ Load("MainMenu", "UI_Help_Prefab"); }

	public static void ShopLoad()				{ Load("Shop", "MenuShop"); OpenMenu("set_btn_shop"); }
	public static void ShopUnload()				{ Unload("Shop"); }
	public static void LockerLoad()				{ Load("Locker", "MenuLocker"); OpenMenu("set_btn_locker"); }
	public static void LockerUnload()			{ Unload("Locker"); }
	public static void TrophyLoad()				{ Load("Trophy", "UI trophy_root"); OpenMenu("set_btn_trophy"); }
	public static void TrophyUnload()			{ Unload("Trophy"); }
	// The options are the pause screen (cm_pause) with its language popup.
	public static void OptionLoad()				{ Load("Option", "UI_Pause_Prefab", "UI_Language_popup"); OpenMenu("set_btn_option"); }
	public static void OptionUnload()			{ Unload("Option"); }

	// Star and stamina popups of the in-game top bar (cm_toppoint).
	public static void GameTopBarLoad()			{ Load("GameTopBar", "10_star_poup", "11_stamina_poup"); }
	public static void GameTopBarUnload()		{ Unload("GameTopBar"); }
	// Pause, language and help screens of every event (cm_player_intro).
	public static void GameProcessUILoad()		{ Load("GameProcessUI", "UI_Pause_Prefab", "UI_Language_popup", "UI_Help_Prefab"); }
	public static void GameProcessUIUnload()	{ Unload("GameProcessUI"); }

	// ArcMain loads it as well as DtrapMain: archery (game 8) gets its own main screen.
	public static void GameDtrapLoad()
	{
		if (BaseGame.gameIndex == 8)
			Load("GameDtrap", "UI_Arc_Main_Prefab", "UI_Rankers_Prefab");
		else
			Load("GameDtrap", "UI_Dtrap_Main_Prefab", "UI_Dtrap_Introduce_Prefab", "UI_Rankers_Prefab");
	}
	public static void GameDtrapUnload()		{ Unload("GameDtrap"); }
	public static void GameKayakUILoad()		{ Load("GameKayakUI", "UI_Kayak_Main_Prefab"); }
	public static void GameKayakUIUnload()		{ Unload("GameKayakUI"); }

	/// <summary>
	/// A group already in is left as it is. One that a scene change destroyed is loaded again.
	/// </summary>
	static void Load(string group, params string[] prefabNames)
	{
		List<GameObject> objects;
		if (s_groups.TryGetValue(group, out objects) && objects.TrueForAll(obj => obj != null))
			return;

		objects = new List<GameObject>();
		s_groups[group] = objects;
		foreach (string prefabName in prefabNames)
		{
			GameObject prefab = (GameObject)Resources.Load(PrefabFolder + prefabName, typeof(GameObject));
			if (prefab == null)
			{
				Debug.LogError("MenuLoader - no prefab " + PrefabFolder + prefabName);
				continue;
			}
			GameObject obj = (GameObject)Object.Instantiate(prefab);
			obj.name = prefabName;
			objects.Add(obj);
		}
	}

	/// <summary>
	/// The group is dropped before its objects are destroyed, so an OnDestroy that unloads the
	/// same group again (cm_pause) finds nothing to do.
	/// </summary>
	static void Unload(string group)
	{
		List<GameObject> objects;
		if (!s_groups.TryGetValue(group, out objects))
			return;

		s_groups.Remove(group);
		foreach (GameObject obj in objects)
		{
			if (obj != null)
				Object.Destroy(obj);
		}
	}

	static void OpenMenu(string method)
	{
		ObjectTools.Use_GameObj_Method("menu_cmd", method);
	}
}
