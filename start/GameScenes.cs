using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The event scenes of the scene table (Util.Get_GameSceneName): each event's entry objects, under
/// the names the code finds them by, and the entry scripts' inspector wiring. Every event stops at
/// its character models (playerObject.create walks the body prefab's bones, which are not written).
/// </summary>
public static partial class Scenes
{
	static void RegisterGames()
	{
		foreach (string scene in new[] { "Athletics_100", "Athletics_110", "Athletics_triple", "Polejump", "Swimming", "Kayak", "DoubleTrap", "Archery" })
			EngineHost.Scenes[scene] += FlowUI;
		EngineHost.Scenes["Athletics_100"] += () => Athletics("CameraPath_100");
		EngineHost.Scenes["Athletics_110"] += () => Athletics("CameraPath_110");
		EngineHost.Scenes["Athletics_triple"] += () => {
			Put<Triple_process>("Game_Process");
			Put<Triple_chr>("Game_Chr");
			Put<Triple_ui>("Game_Ui");
			Put<obj_background>("Game_BackGround");
			Touch();
			Put<Triple_control>("Triple_control");
		};
		EngineHost.Scenes["Polejump"] += () => {
			Put<obj_background>("BGObject");
			Put<MainPolejump>("MainPolejump");
		};
		EngineHost.Scenes["Swimming"] += () => Put<MainSwim>("MainSwim");
		EngineHost.Scenes["Kayak"] += () => {
			Child("External_Kayak_Object_Prefab", "canoe2_prefab/obj_can_padle", "canoe2_prefab/obj_canoe");
			Put<KayakActionCamera>("KayakAction Camera")._path = Adapters("KayakCameraPaths", (int)KayakCameraState.MAX);
			Put<ExternalValueMgmt>("ExternalValueMgmt");
			Put<KayakMain>("KayakStarter");
			Put<Starter>("Game_Process");
		};
		EngineHost.Scenes["DoubleTrap"] += () => {
			Child("joystick", "joystick_bg");
			Child("External_Dtrap_Object_Prefab", "obj_sho_shotgun_ani/sho_shotgun_body/sho_shotgun_head", "obj_sho_bullet");
			Put<ActionCamera>("Action Camera")._path = Adapters("ActionCameraPaths", (int)CameraState.CAM_STATE_MAX);
			Put<ExternalValueMgmt>("ExternalValueMgmt");
			Put<DtrapMain>("DtrapStarter");
			Put<Starter>("Game_Process");
		};
		EngineHost.Scenes["Archery"] += () => {
			Child("External_Arc_Object_Prefab", "arrow_prefab/obj_arc_arrow_Yup", "obj_arc_bow_01_prefab/obj_arc_bow");
			Put<ArcActionCamera>("ArcAction Camera")._path = Adapters("ArcCameraPaths", (int)ArcCameraState.CS_STATE_QUIT_TO_RUN + 1);
			Put<ExternalValueMgmt>("ExternalValueMgmt");
			Put<ArcMain>("ArcStarter");
			Put<Starter>("Game_Process");
		};
	}

	/// <summary>100 m and 110 m hurdles: Athletics_control finds its parts on these objects in Awake.</summary>
	static void Athletics(string cameraPath)
	{
		CameraPaths<Athletics_CameraMgmt>(cameraPath, (int)Athletics_PathType.MaxCamPathType, "MainCamera");
		Put<Athletics_process>("Game_Process");
		Put<Athletics_chr>("Game_Chr");
		Put<Athletics_ui>("Game_Ui");
		Put<obj_background>("Game_BackGround");
		Touch();
		Put<Athletics_control>("Athletics_control");
	}

	/// <summary>The track events' touch buttons on "Game_Touch", as its inspector fields hold them.</summary>
	static void Touch()
	{
		cm_touchButton touch = Put<cm_touchButton>("Game_Touch");
		touch.leftButton = Button(touch, "left");
		touch.rightButton = Button(touch, "right");
		touch.leftDisableButton = Button(touch, "left_disable");
		touch.rightDisableButton = Button(touch, "right_disable");
		touch.jumpButton = Button(touch, "jump");
		touch.spurtButton = Button(touch, "spurt");
		touch.parricle_button = Prefab("particle_button");
		touch.key_sied_buf = new List<PRESS_KEY>();
	}

	/// <summary>
	/// The match flow screens every event scene holds (intro, line-up, records, end, rewards, result, ability,
	/// awards, top bar), each with its script and the buttons and parts it looks up without a null check.
	/// </summary>
	static void FlowUI()
	{
		Put<cm_playerlist_intro>(Child("UI_PlayerList_intro_Prefab", Plus(ListBars(5), "00_title_bar", "06_btn_help", "07_btn_skip",
			"08_acc_01", "08_acc_02", "08_acc_03", "08_acc_04", "08_acc_05")));
		Put<cm_player_intro>(Child("UI_Player_intro_Prefab", "04_btn_help", "05_btn_next", "01_bar/00_No", "01_bar/01_Name",
			"01_bar/02_flags", "01_bar/04_NationName"));
		Put<cm_wmrecord>(Child("UI_WMRecord_Prefab", "gui_TextWr", "gui_TextOr", "gui_TextMy"));
		Put<cm_setrecord>(Child("UI_SetRecord_Prefab", "gui_olympicflag", "gui_1st/gui_Textset", "gui_2st/gui_Textset",
			"gui_3st/gui_Textset", "gui_4st/gui_Textset", "gui_5st/gui_Textset", "gui_6st/gui_Textset"));
		Put<cm_player_end>(Child("UI_Player_end_Prefab", Plus(ListBars(1), "05_btn_next")));
		Put<cm_rewards>(Child("UI_RewardsPopup_Prefab", "03_mission_back", "04_record_back", "00_mission_text",
			"11_btn_ok", "12_btn_menu", "13_btn_retry", "14_btn_missionok", "08_acc_01", "08_acc_02", "08_acc_03", "08_acc_04", "08_acc_05"));
		Child("20_popup_star", "00_star_text");
		Child("22_popup_item1", "00_star_text", "05_item1/00_ticket", "05_item1/01_img_event");
		Put<cm_playerlist_result>(Child("UI_PlayerList_Result_Prefab", Plus(ListBars(5), "00_star_text", "11_btn_menu", "11_btn_replay", "11_btn_next")));
		var ability = new List<string>(ListBars(1)) { "11_btn_menu", "11_btn_replay", "03_ability/03_lv_txt", "03_ability/04_lv_prgress",
			"12_lv_imgarrow", "13_lv_imgtext", "10_rewards_img", "10_stamina_img" };
		foreach (string stat in new[] { "04_strength", "05_balance", "06_agility", "07_accuracy", "08_flexibility", "09_mind" })
			foreach (string part in new[] { "02_slot_prgress", "04_lv_txt", "05_maxlv_txt", "06_item_img", "07_item_txt", "08_plus_img" })
				ability.Add(stat + "/" + part);
		Put<cm_player_ability>(Child("UI_Player_ability_Prefab", ability.ToArray()));
		Put<cm_player_rewarding>(Child("UI_Player_rewarding_Prefab", "04_btn_menu", "05_btn_retry"));
		Put<cm_toppoint>(Child("UI_Toppoint_Prefab", "02_star_text", "03_stamina_gauge"));
		Child("UI_Game_Prefab", "button_pause");
	}

	/// <summary>
	/// A camera manager's paths (iTweenCameraMgmt.ObjPathArray, one per path type of the event), each with two
	/// look points and three move points on a plain arc over the start area, moving the given camera.
	/// </summary>
	static T CameraPaths<T>(string holder, int count, string camera) where T : iTweenCameraMgmt
	{
		T mgmt = Put<T>(holder);
		GameObject target = GameObject.Find(camera);
		mgmt.ObjPathArray = new iTweenObjPath[count];
		for (int i = 0; i < count; i++)
		{
			iTweenObjPath path = Put<iTweenObjPath>(mgmt.transform.Find("path_" + i).gameObject);
			path.JoinMoveTarget = target;
			path.LookPosObjArray = Nodes(path.transform, "look", new Vector3(0, 1, 0), new Vector3(10, 1, 0));
			path.MovePosObjArray = Nodes(path.transform, "move", new Vector3(-5, 3, -10), new Vector3(0, 4, -12), new Vector3(5, 3, -10));
			mgmt.ObjPathArray[i] = path;
		}
		return mgmt;
	}

	/// <summary>
	/// An action camera's shots (its _path, indexed by the camera state): each a PathAdapter with three move
	/// points, two look points and a look target, two seconds long.
	/// </summary>
	static PathAdapter[] Adapters(string holder, int count)
	{
		Transform root = GameObject.Find(holder).transform;
		var paths = new PathAdapter[count];
		for (int i = 0; i < count; i++)
		{
			PathAdapter path = Put<PathAdapter>(root.Find("path_" + i).gameObject);
			path._movePath = Nodes(path.transform, "move", new Vector3(-5, 3, -10), new Vector3(0, 4, -12), new Vector3(5, 3, -10));
			path._lookPath = Nodes(path.transform, "look", new Vector3(0, 1, 0), new Vector3(0, 1, 10));
			path._lookTarget = path.transform.Find("look_target");
			path._sec = 2;
			paths[i] = path;
		}
		return paths;
	}

	/// <summary>Named children of parent at the given positions (path nodes, waypoints).</summary>
	static Transform[] Nodes(Transform parent, string name, params Vector3[] positions)
	{
		var nodes = new Transform[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			nodes[i] = parent.Find(name + "_" + i);
			nodes[i].position = positions[i];
		}
		return nodes;
	}

	/// <summary>The player bars of a list screen ("01_bar" ...) with the parts each bar shows.</summary>
	static string[] ListBars(int count)
	{
		var parts = new List<string>();
		for (int lane = 1; lane <= count; lane++)
			foreach (string part in new[] { "01_no", "02_nation", "03_flags", "04_PlayerName", "05_medal", "06_record", "07_OmReward",
				"07_TmReward", "07_OrReward", "07_TrReward", "08_lv_img", "09_lv_txt", "ef_medal_small" })
				parts.Add("0" + lane + "_bar/" + part);
		return parts.ToArray();
	}

	static string[] Plus(string[] first, params string[] rest)
	{
		var all = new List<string>(first);
		all.AddRange(rest);
		return all.ToArray();
	}

	static UIButton Button(Component owner, string name)
	{
		return owner.transform.Find(name).gameObject.AddComponent<UIButton>();
	}
}
