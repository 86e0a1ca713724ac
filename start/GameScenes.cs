using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The event scenes of the scene table (Util.Get_GameSceneName): each event's entry objects, under
/// the names the code finds them by, the entry scripts' inspector wiring, and the plainest scene data
/// the code walks: the match flow screens, camera paths with a few nodes, the kayak course, the
/// children the play screens look up. The character models' bones are in Models.cs.
/// </summary>
public static partial class Scenes
{
	static void RegisterGames()
	{
		EventUIPrefabs();
		foreach (string scene in new[] { "Athletics_100", "Athletics_110", "Athletics_triple", "Polejump", "Swimming", "Kayak", "DoubleTrap", "Archery" })
			EngineHost.Scenes[scene] += FlowUI;
		// The stadium's record board, which the track and field processes and cm_rewards refresh by name (Set_WrRecord).
		foreach (string scene in new[] { "Athletics_100", "Athletics_110", "Athletics_triple", "Polejump" })
			EngineHost.Scenes[scene] += () => Put<cm_boardText>("01_BoardRecord").boardType = BOARD_TYPE.WR_RECORD;
		EngineHost.Scenes["Athletics_100"] += () => Athletics("CameraPath_100", 100f);
		EngineHost.Scenes["Athletics_110"] += () => Athletics("CameraPath_110", 110f);
		EngineHost.Scenes["Athletics_triple"] += () => {
			CameraPaths<Triple_CameraMgmt>("CameraPath_triple", (int)Triple_PathType.MaxCamPathType, "MainCamera");
			Put<Triple_process>("Game_Process");
			Triple_chr chr = Put<Triple_chr>("Game_Chr");
			chr.sandeffectPrefab = Prefab("sandeffect");
			chr.sandobjPrefab = Prefab("sandobj");
			chr.particle_fast = Prefab("particle_fast");
			Put<Triple_ui>("Game_Ui");
			Put<obj_background>("Game_BackGround");
			// The runway along -z: the start mark 40 m out, the speed lock (rockon_line) and the take-off zone
			// (rockoff_line) before the foul line at z 0 (Triple_process measures from it), and the sand pit past it.
			GameObject.Find("start_line").transform.position = new Vector3(0, 0, 40);
			Line("rockon_line", "rock_line", 12f);
			Line("rockoff_line", "rock_line", 4f);
			Line("foul_line", "foul_line", 0f);
			// The sand (tag "success_block", which makes the sand mark, sandobj, at the shoes) from 4 m past the foul line
			// to 22 m, in strips 0.5 m deep: no bone lowers the runner's box into the sand at the landing, so the sand is
			// met again every half metre, and the first strip met in the last jump (JUMP3) or after it makes the mark.
			for (int i = 0; i < 36; i++)
			{
				GameObject sand = GameObject.Find("sand_pit").transform.Find("strip_" + i).gameObject;
				sand.tag = "success_block";
				sand.transform.position = new Vector3(2.5f, 0, -4.25f - i * 0.5f);
				Box(sand, Vector3.zero, new Vector3(7, 0.2f, 0.5f));
			}
			Put<cm_rankers>(Child("UI_Rankers_Prefab", RankRows()));
			Touch();
			Clock();
			Put<Triple_control>("Triple_control");
		};
		EngineHost.Scenes["Polejump"] += () => {
			CameraPaths<PjumpCameraMgmt>("CameraPathPolejump", (int)EPjumpCamPathType.MaxCamPathType, "MainCamera");
			ControlParticles("LButton", "particle_button");
			ControlParticles("RButton", "particle_button");
			Put<obj_background>("BGObject");
			// The runway along +x from the start, the lines the code moves its gauges to, the bar and the mattress, and
			// the trigger boxes the vaulter runs through (PjumpCharAsset.OnTriggerEnter), in the order the run meets them.
			GameObject.Find("StartPos").transform.position = Vector3.zero;
			GameObject.Find("JumpAnalyzePos").transform.position = new Vector3(26, 0, 0);
			GameObject.Find("JumpPushLinePos").transform.position = new Vector3(30, 0, 0);
			GameObject.Find("JumpReleaseLinePos").transform.position = new Vector3(32, 0, 0);
			GameObject.Find("pol_bar").transform.position = new Vector3(33, 4, 0);
			GameObject.Find("pol_mattress").transform.position = new Vector3(34, 0, 0);
			TriggerBox("BeginJumpPushLineBox", new Vector3(22, 0, 0), new Vector3(0.5f, 4, 4));
			TriggerBox("SpeedLockedBox", new Vector3(24, 0, 0), new Vector3(0.5f, 4, 4));
			TriggerBox("JumpAnalyzeBox", new Vector3(26, 0, 0), new Vector3(0.5f, 4, 4));
			TriggerBox("JumpClickBox", new Vector3(28, 0, 0), new Vector3(0.5f, 4, 4));
			TriggerBox("JumpBox", new Vector3(30, 0, 0), new Vector3(0.5f, 4, 4));
			TriggerBox("JumpRecordBox", new Vector3(32, 0, 0), new Vector3(0.5f, 12, 4));
			// The mattress past the end of the flight path (MakeJumpSucceedLine, about 2.4 m from the release): met in the fall
			// after OnJumpComplete, which sets the time scale back from the release's slow motion. The body never rises
			// (no animated bones), so the box reaches below the ground.
			TriggerBox("MattressBox", new Vector3(34, 0, 0), new Vector3(2, 4, 4));
			// The podium's flags that CharManager.AssetActiveAward dresses.
			Child("obj_honor_platform", "flag_1st", "flag_2nd", "flag_3rd");
			// The set ranking banner between the sets (JoinGameUIMgmt: SetRankingShow/Hide).
			Put<cm_rankers>(Child("UI_Rankers_Prefab", RankRows()));
			// The pole playerObject hangs on the body: its link point, the body's parent from the plant (PjumpCharPawn.CharPoleLink).
			EngineHost.Prefabs["prefabs/common/PoleJump/pole"] = pole => pole.transform.Find("objlink");
			Put<MainPolejump>("MainPolejump");
		};
		EngineHost.Scenes["Swimming"] += () => {
			CameraPaths<SwimCameraMgmt>("CameraPathSwim", (int)ESwimCamPathType.MaxCamPathType, "IntroCamera");
			ControlParticles("LSlider", "sw_con_point_01", "LSlider - Knob");
			ControlParticles("RSlider", "sw_con_point_01", "RSlider - Knob");
			Child("obj_honor_platform", "flag_1st", "flag_2nd", "flag_3rd");
			Put<SwimUIControl>("SwimUIControl").ReadyParticle = Child("ready_particle", "booster01", "booster02");
			// The water effects MainSwim's inspector holds (SwimMeshEffect copies them onto each swimmer).
			MainSwim swim = Put<MainSwim>("SwimMain");
			swim.WinMeshEffect = GameObject.Find("w_win");
			swim.LazyMeshEffect = GameObject.Find("water_er");
			swim.EnterMeshEffect = GameObject.Find("w_enter");
			swim.TurnMeshEffect = GameObject.Find("w_turn");
			swim.FreestyleMeshEffect = GameObject.Find("water_fre");
			swim.ButterflyMeshEffect = GameObject.Find("water_but");
			swim.TurnParticle = GameObject.Find("turn_particle");
			swim.GoalMeshEffect = GameObject.Find("w_goal");
			// The 50 m pool along +z from the start wall at z 0 (pool_stand; the swimmers dive from 0.9 m behind it
			// onto it), across the five lanes 2 m apart, and the boxes SwimCharAsset.OnTriggerEnter tells apart by name:
			// out, the speed lock, the turn button and the turn at the far wall; back, the finish at the start wall.
			TriggerBox("SpeedLockedBox", new Vector3(0, 1, 45), new Vector3(12, 2, 0.5f));
			TriggerBox("TurnClickBox", new Vector3(0, 1, 47), new Vector3(12, 2, 0.5f));
			TriggerBox("TurnBox", new Vector3(0, 1, 49.75f), new Vector3(12, 2, 0.5f));
			TriggerBox("GameFinishBox", new Vector3(0, 1, 0.25f), new Vector3(12, 2, 0.5f));
			// The race clock ("Time"): SwimSceneStageMgmt sets its step to 9, added every second fixed step (0.02 s),
			// 225 a second: a race of about 20 to 27 s reads as the play logs' times (42 to 62 s).
			Put<cm_time>("Time").delay_time = 1;
		};
		EngineHost.Absent["Kayak"] = new HashSet<string> { "UI_Game_Prefab" };
		EngineHost.Scenes["Kayak"] += () => {
			// The boat and paddle, and the avatar each line is copied from: the body and boat mounts under the movers that
			// kayakAniControl moves (up and down, sideways, the lean), so the boat's box goes where the movers take it.
			GameObject kayak = Child("External_Kayak_Object_Prefab", "canoe2_prefab/obj_can_padle", "canoe2_prefab/obj_canoe",
				"KAvatar/" + KayakMovers + "/char", "KAvatar/" + KayakMovers + "/canoe", "KAvatar/water_effect", "obj_kayak_arrow");
			Put<kayakAniControl>(kayak.transform.Find("KAvatar").gameObject)._water_effect = kayak.transform.Find("KAvatar/water_effect").gameObject;
			// Five avatar slots, filled by AttechedAvatar; the course: waypoints down the water, 40 m apart.
			Put<KayakControl>("KayakControl")._KAvatar = new GameObject[5];
			var course = new Vector3[8];
			for (int i = 0; i < course.Length; i++)
				course[i] = new Vector3(i % 2 == 0 ? 0 : 4, 0, i * 40);
			Put<KayakRoadPath>("path_canoe")._path_all = Nodes(GameObject.Find("path_canoe").transform, "point", course);
			KayakCourse(course);
			// The avatars are made in KayakControl.Start, which runs before the action camera's.
			KayakActionCamera kayakCamera = Put<KayakActionCamera>("KayakAction Camera");
			kayakCamera._path = Adapters("KayakCameraPaths", (int)KayakCameraState.MAX);
			kayakCamera.camera_state = KayakCameraState.CAM_STATE_INTRO_PLAYERS_1;
			kayakCamera._action_Camera = kayakCamera.GetComponent<Camera>();
			kayakCamera._user_Camera = Put<Camera>("KayakUser Camera");
			Put<cm_rankers>(Child("UI_Rankers_Prefab", RankRows()));
			// The steering stick (used when tilt is off) in the lower left of the screen, its pad 120 pixels across.
			GuiBox(Put<ControlStick>("control_stick").gameObject, new Vector2(100, 100), new Vector2(120, 120));
			Put<ExternalValueMgmt>("ExternalValueMgmt");
			Put<KayakMain>("KayakStarter");
			Put<Starter>("Game_Process");
		};
		EngineHost.Scenes["DoubleTrap"] += () => {
			// The GUI: the aiming stick's pad in the lower left (before DtrapMain, which takes its collider in Awake) and the
			// pause button in the upper right that DtrapMain finds by name (the scene's; the play screen's own is laid out
			// in the same place), each with a box of its size, so a touch elsewhere is a shot.
			Put<Joystick>("joystick");
			GuiBox(GameObject.Find("joystick").transform.Find("joystick_bg").gameObject, new Vector2(100, 100), new Vector2(120, 120));
			GuiBox(GameObject.Find("button_pause"), PauseButton, new Vector2(60, 60));
			SetBoards();
			Child("External_Dtrap_Object_Prefab", "obj_sho_shotgun_ani/sho_shotgun_body/sho_shotgun_head", "obj_sho_bullet", "shot_obj_prefab");
			ImageFontMgmt font = Put<ImageFontMgmt>(Child("Image_Font_Mgmt", "combo/combo_num", "combo_img", "score_number"));
			font.combo = font.transform.Find("combo").gameObject;
			font.score_number = font.transform.Find("score_number").gameObject.AddComponent<SpriteText>();
			ActionCamera camera = Put<ActionCamera>("Action Camera");
			camera._path = Adapters("ActionCameraPaths", (int)CameraState.CAM_STATE_MAX);
			camera.camera_state = CameraState.CAM_STATE_INTRO_PLAYERS_1;
			// The clays: thrown from 15 m down the range, from the left house of the set (clay_pos_1..5) or one of the five
			// houses across the range (ExternalValueMgmt.pos_clay_start, x -8 to 8), over the middle point 40 m up, so
			// each flight tops out at x 0, 20.5 m high, 35 m down the range, half way through it. The shooting view of
			// each set (the play paths) stands still 10 m behind the line and puts that top at the screen point of the
			// sight held at the top of its range (y 8.7: 420 pixels up, see DtrapHud), where the clays cross it.
			for (int i = 1; i <= 5; i++)
				GameObject.Find("clay_pos_" + i).transform.position = new Vector3(-10, 1, 15);
			for (CameraState state = CameraState.CAM_STATE_PLAY_1; state <= CameraState.CAM_STATE_PLAY_5; state++)
			{
				PathAdapter view = camera._path[(int)state];
				foreach (Transform node in view._movePath) node.position = new Vector3(0, 1.5f, -10);
				foreach (Transform node in view._lookPath) node.position = new Vector3(0, 1.09f, 35);
			}
			Put<ExternalValueMgmt>("ExternalValueMgmt").clay_middle_pos = new Vector3(0, 40, 0);
			Put<DtrapMain>("DtrapStarter");
			Put<Starter>("Game_Process");
		};
		EngineHost.Scenes["Archery"] += () => {
			SetBoards();
			Child("External_Arc_Object_Prefab", "arrow_prefab/obj_arc_arrow_Yup", "obj_arc_bow_01_prefab/obj_arc_bow");
			Put<ArcActionCamera>("ArcAction Camera")._path = Adapters("ArcCameraPaths", (int)ArcCameraState.CS_STATE_QUIT_TO_RUN + 1);
			Child("hud_axis", "hud");
			// The draw slider on its panel 6 units left of the screen's middle: InputMgmt shows it at x 12.8 in the panel, on the
			// right of the screen, and parks it at x 500, off screen, while an arrow flies.
			GameObject.Find("arrow_panel").transform.position = new Vector3(-6, 0, 0);
			Put<InputMgmt>("Input Mgmt")._slider = Put<UISlider>("arrow_panel/arrow_slider");
			BgControl bg = Put<BgControl>(Child("Game_BackGround", "score_right"));
			bg._digitalBoard_left = new SpriteText[0];
			bg._digitalBoard_right = new SpriteText[0];
			bg.bg_wind_prefab_left = Child("bg_wind_left", "bg_arc_anemoscope02");
			bg.bg_wind_prefab_right = Child("bg_wind_right", "bg_arc_anemoscope02");
			bg.bg_arc_flag = Child("bg_arc_flag", "Bone_flag_001");
			Put<ExternalValueMgmt>("ExternalValueMgmt");
			Put<ArcMain>("ArcStarter");
			Put<Starter>("Game_Process");
		};
	}

	/// <summary>
	/// What the kayak meets along the course: the boat's body box (tag "canoe_body", with a body) on each avatar's
	/// "canoe"; twenty gate points down the course (can_gate_point_001..020 under KayakMakeGate's _gate_position)
	/// and the two gate prefabs KayakMakeGate places fourteen of, each a success area, two poles and the exit line
	/// ("skip_area") under the names KayakCollisionGate compares: a left gate's success area lies over the course
	/// line, a right gate's 4 m right of it, met only when the stick steers the boat there (a gate missed is +5);
	/// three course sections (KayakCollisionPath, named as their type) that turn the action camera; the flow zones
	/// FS_0..FS_5 (FS_5, at the end of the course, finishes the run) and the wall check (CollisionPath_Cam).
	/// </summary>
	static void KayakCourse(Vector3[] course)
	{
		GameObject canoe = GameObject.Find("External_Kayak_Object_Prefab").transform.Find("KAvatar/" + KayakMovers + "/canoe").gameObject;
		canoe.tag = "canoe_body";
		Put<BoxCollider>(canoe).size = new Vector3(1, 1, 3);
		Put<Rigidbody>(canoe);
		KayakMakeGate gates = Put<KayakMakeGate>("KayakMakeGate");
		gates._gate_position = GameObject.Find("can_gate_position");
		for (int i = 1; i <= 20; i++)
			gates._gate_position.transform.Find("can_gate_point_" + i.ToString("000")).position = iTween.PointOnPath(course, i / 21f);
		gates._gate_lt = KayakGate("can_gate_lt", -0.5f);
		gates._gate_rt = KayakGate("can_gate_rt", 4f);
		CollPathType[] sections = { CollPathType.PS_NOR_0, CollPathType.PS_LR_0, CollPathType.PS_RL_0 };
		for (int i = 0; i < sections.Length; i++)
		{
			GameObject section = GameObject.Find(sections[i].ToString());
			section.transform.position = iTween.PointOnPath(course, (i + 1) / 4f + 0.02f);
			Box(section, Vector3.zero, new Vector3(30, 6, 0.5f));
			Put<KayakCollisionPath>(section)._type = sections[i];
		}
		for (int i = 0; i < 6; i++)
			Put<FlowSpeed>("FS_" + i);
		Put<CollisionPath_Cam>("CollisionPath_Cam");
	}

	const string KayakMovers = "up_down_mover/left_right_mover/angle_mover";

	/// <summary>
	/// The EZ GUI camera that each scene holds, under the name its code finds it by ("GuiCamera" in the track and
	/// field and swimming scenes, whose camera managers take it by that name, "GUI Camera" elsewhere): orthographic,
	/// looking down +z from z -10, GuiUnit pixels to a world unit, so the 800 by 480 pixel screen has its middle at
	/// x 0, y 0, and a control parked 10 units or more from the middle is off screen.
	/// </summary>
	static Camera GuiCamera(string name)
	{
		Camera camera = Put<Camera>(name);
		camera.orthographic = true;
		camera.orthographicSize = Screen.height / 2f / GuiUnit;
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	const float GuiUnit = 40f;

	/// <summary>A GUI control at a screen point (pixels, from the lower left, in the view of GuiCamera) with a box collider of its size in pixels.</summary>
	static BoxCollider GuiBox(GameObject control, Vector2 screen, Vector2 size)
	{
		control.transform.position = new Vector3((screen.x - Screen.width / 2f) / GuiUnit, (screen.y - Screen.height / 2f) / GuiUnit, 0);
		BoxCollider box = Put<BoxCollider>(control);
		box.size = new Vector3(size.x / GuiUnit, size.y / GuiUnit, 0.1f);
		return box;
	}

	/// <summary>A kayak gate prefab: its success area at x from the gate point, poles 2 m either side, the exit line past it.</summary>
	static GameObject KayakGate(string name, float x)
	{
		GameObject gate = Prefab("kayak/" + name);
		string side = name.EndsWith("lt") ? "lt" : "rt";
		Type[] poles = side == "lt" ? new[] { Type.GATE_LT_01, Type.GATE_LT_02 } : new[] { Type.GATE_RT_01, Type.GATE_RT_02 };
		KayakGatePart(gate, "succ_area_" + side, Type.SUCC_AREA, new Vector3(x, 0, 0), new Vector3(3, 4, 0.5f));
		KayakGatePart(gate, "can_gate_" + side + "_01", poles[0], new Vector3(x - 2, 0, 0), new Vector3(0.3f, 4, 0.3f));
		KayakGatePart(gate, "can_gate_" + side + "_02", poles[1], new Vector3(x + 2, 0, 0), new Vector3(0.3f, 4, 0.3f));
		KayakGatePart(gate, "skip_area", Type.SKIP_AREA, new Vector3(0, 0, 2), new Vector3(30, 6, 0.5f));
		return gate;
	}

	static void KayakGatePart(GameObject gate, string name, Type type, Vector3 position, Vector3 size)
	{
		GameObject part = gate.transform.Find(name).gameObject;
		part.transform.localPosition = position;
		Box(part, Vector3.zero, size);
		KayakCollisionGate script = Put<KayakCollisionGate>(part);
		script.type = type;
		script._parent = gate;
	}

	/// <summary>100 m and 110 m hurdles: Athletics_control finds its parts on these objects in Awake.</summary>
	static void Athletics(string cameraPath, float length)
	{
		CameraPaths<Athletics_CameraMgmt>(cameraPath, (int)Athletics_PathType.MaxCamPathType, "MainCamera");
		Closed(Child("UI_Button_Prefab", "button_Lview", "button_Rview"));
		// The lines the race camera measures to: the end of the start shot and the finish.
		GameObject.Find("cameraend_line").transform.position = new Vector3(0, 0, 60);
		GameObject.Find("cameragoal_line").transform.position = new Vector3(0, 0, length);
		Track(length);
		Put<Athletics_process>("Game_Process");
		Athletics_chr chr = Put<Athletics_chr>("Game_Chr");
		chr.particle_start = Prefab("particle_start");
		chr.particle_fast = Prefab("particle_fast");
		chr.particle_spurt = Prefab("particle_spurt");
		Put<Athletics_ui>("Game_Ui");
		Put<obj_background>("Game_BackGround");
		Touch();
		Clock();
		Put<Athletics_control>("Athletics_control");
	}

	/// <summary>
	/// The track along +z (the runners face +z and move in z): five lanes 1.25 m apart from the start marks at z 0,
	/// and the trigger lines cm_TriggerEnter tells apart by tag across all lanes: the finish ("goal_line") at the
	/// race length and the spurt line 20 m before it (after the last hurdle in the 110 m). The 110 m has a hurdle
	/// (obj_hurdle, tag "hurdle") in each lane at 13.72 m and every 9.14 m after, and past the last one the line
	/// that ends the jump input (jumpend_line) and the "end_block" that hides the jump button.
	/// </summary>
	static void Track(float length)
	{
		for (int lane = 0; lane < 5; lane++)
			GameObject.Find("start_foot0" + (lane + 1)).transform.position = new Vector3(lane * 1.25f, 0, 0);
		Line("goal_line", "goal_line", length);
		if (length < 110f)
		{
			Line("spurt_line", "spurt_line", length - 20f);
			return;
		}
		Line("spurt_line", "spurt_line", 100f);
		Line("end_block", "end_block", 97.5f);
		GameObject.Find("jumpend_line").transform.position = new Vector3(0, 0, 97.5f);
		for (int lane = 0; lane < 5; lane++)
			for (int i = 0; i < 10; i++)
			{
				GameObject hurdle = GameObject.Find("hurdle_" + (lane + 1) + "_" + (i + 1));
				hurdle.tag = "hurdle";
				hurdle.transform.position = new Vector3(lane * 1.25f, 0, 13.72f + i * 9.14f);
				Put<obj_hurdle>(hurdle);
				Box(hurdle, new Vector3(0, 0.5f, 0), new Vector3(1f, 1f, 0.1f));
			}
	}

	/// <summary>A trigger line across the five lanes at z, 2 m high.</summary>
	static GameObject Line(string name, string tag, float z)
	{
		GameObject line = GameObject.Find(name);
		line.tag = tag;
		line.transform.position = new Vector3(2.5f, 0, z);
		Box(line, new Vector3(0, 1, 0), new Vector3(7, 2, 0.1f));
		return line;
	}

	/// <summary>A trigger box collider on obj.</summary>
	static BoxCollider Box(GameObject obj, Vector3 center, Vector3 size)
	{
		BoxCollider box = Put<BoxCollider>(obj);
		box.center = center;
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	/// <summary>
	/// The track events' race clock ("Time"): in hundredths of a second, two added each fixed step of 0.02 s.
	/// </summary>
	static void Clock()
	{
		cm_time clock = Put<cm_time>("Time");
		clock.plus_time = 2;
		clock.delay_time = -1;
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
	/// awards, top bar), each with its script and the buttons and parts it looks up without a null check. The intro,
	/// line-up, end, result, ability and awards screens and the play screen's pause button sit closed until the code
	/// brings their panel in.
	/// </summary>
	static void FlowUI()
	{
		Put<cm_playerlist_intro>(Closed(Child("UI_PlayerList_intro_Prefab", Plus(ListBars(5), "00_title_bar", "06_btn_help", "07_btn_skip",
			"08_acc_01", "08_acc_02", "08_acc_03", "08_acc_04", "08_acc_05", "01_rank_text"))));
		Put<cm_player_intro>(Closed(Child("UI_Player_intro_Prefab", "04_btn_help", "05_btn_next", "01_bar/00_No", "01_bar/01_Name",
			"01_bar/02_flags", "01_bar/04_NationName")));
		Put<cm_wmrecord>(Child("UI_WMRecord_Prefab", "gui_TextWr", "gui_TextOr", "gui_TextMy"));
		Put<cm_setrecord>(Child("UI_SetRecord_Prefab", "gui_olympicflag", "gui_1st/gui_Textset", "gui_2st/gui_Textset",
			"gui_3st/gui_Textset", "gui_4st/gui_Textset", "gui_5st/gui_Textset", "gui_6st/gui_Textset"));
		Put<cm_player_end>(Closed(Child("UI_Player_end_Prefab", Plus(ListBars(1), "05_btn_next", "10_btn_facebook", "11_btn_twitter", "12_img_socialback",
			"01_rank_text", "02_rank_text", "20_rank_img"))));
		menu_social social = Put<menu_social>("UI_Player_end_Prefab");
		social._FacebookEventListener = Prefab("FacebookEventListener");
		social._FacebookManager = Prefab("FacebookManager");
		social._TwitterAndroidEventListener = Prefab("TwitterAndroidEventListener");
		social._TwitterAndroidManager = Prefab("TwitterAndroidManager");
		Put<cm_rewards>(Closed(Child("UI_RewardsPopup_Prefab", "03_mission_back", "04_record_back", "00_mission_text",
			"11_btn_ok", "12_btn_menu", "13_btn_retry", "14_btn_missionok", "08_acc_01", "08_acc_02", "08_acc_03", "08_acc_04", "08_acc_05",
			"08_acc_06", "08_acc_07", "08_acc_08", "08_acc_09")));
		Child("20_popup_star", "00_star_text");
		Child("22_popup_item1", "00_star_text", "05_item1/00_ticket", "05_item1/01_img_event");
		Put<cm_playerlist_result>(Closed(Child("UI_PlayerList_Result_Prefab", Plus(ListBars(5), "00_star_text", "01_rank_text", "02_rank_text", "20_rank_img",
			"11_btn_menu", "11_btn_replay", "11_btn_next"))));
		var ability = new List<string>(ListBars(1)) { "11_btn_menu", "11_btn_replay", "03_ability/03_lv_txt", "03_ability/04_lv_prgress",
			"12_lv_imgarrow", "13_lv_imgtext", "10_rewards_img", "10_stamina_img" };
		foreach (string stat in new[] { "03_ability", "04_strength", "05_balance", "06_agility", "07_accuracy", "08_flexibility", "09_mind" })
			foreach (string part in new[] { "02_slot_prgress", "04_lv_txt", "05_maxlv_txt", "06_item_img", "07_item_txt", "08_plus_img" })
				ability.Add(stat + "/" + part);
		Put<cm_player_ability>(Closed(Child("UI_Player_ability_Prefab", ability.ToArray())));
		Put<cm_player_rewarding>(Closed(Child("UI_Player_rewarding_Prefab", "04_btn_menu", "05_btn_retry")));
		Put<cm_toppoint>(Child("UI_Toppoint_Prefab", "02_star_text", "03_stamina_gauge"));
		// The kayak holds none: no kayak code brings it in, and cm_pause wires the play screen's button_pause there.
		if (Application.loadedLevelName != "Kayak") Closed(Child("UI_Game_Prefab", "button_pause"));
	}

	/// <summary>
	/// Double trap and archery: the set notice and the bottom score board (UISetNotifyMgmt, UIBottomInfoMgmt),
	/// with a trap board and an archery board of four sets.
	/// </summary>
	static void SetBoards()
	{
		Child("UI_Set_Notify_Prefab", "ui_shooting_set_no", "ui_shooting_picto", "ui_shooting_set_box1", "ui_shooting_set_box3");
		var board = new List<string> { "total_score", "total_score_arc", "upper_info/ui_text_Player", "upper_info/ui_text_National",
			"upper_info/03_flags", "upper_info/line" };
		for (int set = 1; set <= 4; set++)
		{
			board.Add("down_set_score_board/ui_text_set_score_" + set);
			board.Add("down_set_score_board_arc/arc_set_score_" + set);
			for (int shot = 1; shot <= 3; shot++)
				board.Add("down_set_score_board_arc/score_" + set + "_" + shot);
		}
		Child("UI_Bottom_Info_Prefab", board.ToArray());
	}

	/// <summary>
	/// The play screens that MenuLoader brings in for double trap, archery and kayak, and the rankers board
	/// (kayak holds it in its scene), with the parts their managers look up.
	/// </summary>
	static void EventUIPrefabs()
	{
		var shots = new List<string> { "button_pause", "world_record/text_world_score", "ui_shooting_target1", "ui_shooting_target3",
			"digit_combo", "digit_score", "clay_num", "axis/target_lb", "axis/target_lt", "axis/target_rb", "axis/target_rt", "area_lt", "area_rb", "shot_area" };
		for (int i = 0; i < 10; i++)
			shots.Add("ui_shooting_shot1" + i);
		Model("prefabs/UI/UI_Dtrap_Main_Prefab", shots.ToArray());
		EngineHost.Prefabs["prefabs/UI/UI_Dtrap_Main_Prefab"] += DtrapHud;
		Model("prefabs/UI/UI_Dtrap_Introduce_Prefab", "gui_Title", "gui_TextWrtime", "gui_TextMytime");
		Model("prefabs/UI/UI_Arc_Main_Prefab", "button_pause", "world_record", "arrow_1", "arrow_2", "arrow_3", "count_1", "count_dot",
			"count_10", "text_record", "axis", "area_lt", "area_rb", "arc_arrow_axis", "shake", "idle_arrow");
		Model("prefabs/UI/UI_Kayak_Main_Prefab", "button_pause", "position", "gate_num", "text_record");
		EngineHost.Prefabs["prefabs/UI/UI_Kayak_Main_Prefab"] += hud => GuiBox(hud.transform.Find("button_pause").gameObject, PauseButton, new Vector2(60, 60));
		Model("prefabs/UI/UI_Rankers_Prefab", RankRows());
		EngineHost.Prefabs["prefabs/UI/UI_Rankers_Prefab"] += prefab => prefab.AddComponent<cm_rankers>();
	}

	static readonly Vector2 PauseButton = new Vector2(760, 440);

	/// <summary>
	/// The double trap's play screen in the GUI camera's view: the sight ("axis", tag "target_x10", which the recoil
	/// moves) with its corners 1.5 units (60 pixels) out, so the target rectangle is 120 pixels square around it; the root
	/// 4.2 units down, so the sight's range (UIDtrapMainMgmt and DtrapManager keep its y from 0.6 to 8.7) runs from 96
	/// to 420 pixels up the screen and its start (y 4.1) is at the middle; the pause button as the scene's.
	/// </summary>
	static void DtrapHud(GameObject hud)
	{
		hud.transform.position = new Vector3(0, -4.2f, 0);
		Transform axis = hud.transform.Find("axis");
		axis.gameObject.tag = "target_x10";
		axis.Find("target_lt").localPosition = new Vector3(-1.5f, 1.5f, 0);
		axis.Find("target_rb").localPosition = new Vector3(1.5f, -1.5f, 0);
		GuiBox(hud.transform.Find("button_pause").gameObject, PauseButton, new Vector2(60, 60));
	}

	/// <summary>The rankers board's five rows (cm_rankers, UIRankersMgmt).</summary>
	static string[] RankRows()
	{
		var rows = new List<string>();
		for (int rank = 1; rank <= 5; rank++)
			foreach (string part in new[] { "num", "Name", "score", "noN", "noS", "deco" })
				rows.Add("rank" + rank + "/" + part);
		return rows.ToArray();
	}

	/// <summary>
	/// A touch control of pole vault or swimming (PjumpUIControl / SwimUIControl): the control object with its
	/// three press-effect slots "1" to "3", each holding the named particle.
	/// </summary>
	static void ControlParticles(string control, string particle, params string[] more)
	{
		Child(control, Plus(more, "1/" + particle, "2/" + particle, "3/" + particle));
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

	/// <summary>A trigger box of the scene (a BoxCollider with isTrigger) centred at position.</summary>
	static BoxCollider TriggerBox(string name, Vector3 position, Vector3 size)
	{
		GameObject obj = GameObject.Find(name);
		obj.transform.position = position;
		BoxCollider box = obj.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return box;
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
