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
		EngineHost.Scenes["Athletics_100"] += Athletics;
		EngineHost.Scenes["Athletics_110"] += Athletics;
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
			Put<ExternalValueMgmt>("ExternalValueMgmt");
			Put<KayakMain>("KayakStarter");
			Put<Starter>("Game_Process");
		};
		EngineHost.Scenes["DoubleTrap"] += () => {
			Child("joystick", "joystick_bg");
			Put<ExternalValueMgmt>("ExternalValueMgmt");
			Put<DtrapMain>("DtrapStarter");
			Put<Starter>("Game_Process");
		};
		EngineHost.Scenes["Archery"] += () => {
			Child("External_Arc_Object_Prefab", "arrow_prefab/obj_arc_arrow_Yup");
			Put<ExternalValueMgmt>("ExternalValueMgmt");
			Put<ArcMain>("ArcStarter");
			Put<Starter>("Game_Process");
		};
	}

	/// <summary>100 m and 110 m hurdles: Athletics_control finds its parts on these objects in Awake.</summary>
	static void Athletics()
	{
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

	static UIButton Button(Component owner, string name)
	{
		return owner.transform.Find(name).gameObject.AddComponent<UIButton>();
	}
}
