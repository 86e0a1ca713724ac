using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The event rules of archery, double trap and kayak, through their managers. The managers'
// constructors build the players from art (bones and child objects found by walking the prefab
// hierarchy), which the engine stand-in does not hold, so each test makes the manager without its
// constructor and gives it the objects the rule under test reads, as the scene would.
public class EventRulesTests
{
	private static void NewWorld()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "eventtests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		BaseGame.gameMode = 0;
		BaseGame.slotIndex = 0;
		BaseGame.setNumber = 0;
		BaseGame.myLineNumber = 0;
		AssetBundleManager._assetBundle = new AssetBundle();			// the sounds' bundle
		GameObject.Find("UI_Rankers_Prefab").GetComponent<cm_rankers>();	// the rankers' screen
	}

	private static void Set(object target, string field, object value)
	{
		for (System.Type t = target as System.Type ?? target.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target is System.Type ? null : target, value); return; }
		}
		throw new MissingFieldException(field);
	}

	private static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
	}

	// Five new players (stats 200) with records at zero; the local one is line 0.
	private static void Players()
	{
		BaseGame.playerMaxCout = 5;
		BaseGame.humanObj = new playerObject[5];
		BaseGame.baseValues = new BaseValues[5];
		for (int i = 0; i < 5; i++) {
			BaseGame.humanObj[i] = new playerObject();
			BaseGame.humanObj[i]._playerAttrs = new BaseChar();
			BaseGame.humanObj[i]._body = new GameObject("body" + i);
			BaseGame.baseValues[i] = new BaseValues();
		}
	}

	private static void SetStat(BASE_STATE stat, int value)
	{
		BaseGame.humanObj[0]._playerAttrs._playerStats[(int)stat, (int)BASE_VALUE.NUM] = value;
	}

	// DtrapMain on "DtrapStarter" holding a DtrapManager in the state of a running round.
	private static DtrapManager DoubleTrap()
	{
		BaseGame.gameIndex = 7;
		DtrapMain main = new GameObject("DtrapStarter").AddComponent<DtrapMain>();
		DtrapManager manager = (DtrapManager)RuntimeHelpers.GetUninitializedObject(typeof(DtrapManager));
		DtrapPlayerManager players = (DtrapPlayerManager)RuntimeHelpers.GetUninitializedObject(typeof(DtrapPlayerManager));
		players._logSystem = new cm_logSystem[5];
		manager._playerManager = players;
		manager._dtrapMain = main;
		Set(manager, "_score", new DtrapScore());
		Set(manager, "_gstate", new DtrapGameState());
		Set(main, "gameManager", manager);
		Set(main, "statInfluence", new StatInfluence());
		UIDtrapMainMgmt.uiMain = new UIDtrapMain();
		UIBottomInfoMgmt.create();
		return manager;
	}

	// One turn of two clays, each broken by a shot (scored as ProcessTouch does) or flown out;
	// returns the score of the second.
	private static int Turn(DtrapManager manager, bool first, bool second)
	{
		Set(manager, "isClayCount", 2);
		int score = 0;
		foreach (bool isHit in new[] { first, second }) {
			score = isHit ? (int)Call(manager, "updateScore", true) : 0;
			manager.destoryIsClay(isHit);
		}
		return score;
	}

	[Fact]
	public void DoubleTrapScoresAClayAPointAndTenMoreForAPerfectGame()
	{
		NewWorld();
		Players();
		DtrapManager manager = DoubleTrap();
		DtrapGameState state = manager.getGameState();

		int last = 0;
		for (int i = 0; i < 20; i++) last = Turn(manager, true, true);

		Assert.Equal(11, last);										// the 40th clay of an unbroken run
		Assert.Equal(50, state.getTotalScore(0));
		Assert.Equal(GGameState.PERSON_RECORD, state.state);		// four sets of ten clays
	}

	[Fact]
	public void DoubleTrapMissBreaksTheComboAndLosesTheBonus()
	{
		NewWorld();
		Players();
		DtrapManager manager = DoubleTrap();
		DtrapGameState state = manager.getGameState();

		Assert.Equal(1, Turn(manager, true, true));
		Assert.Equal(1, UIDtrapMainMgmt.uiMain.getCombo());		// the second hit in a row
		Assert.Equal(1, Turn(manager, false, true));				// the miss starts a new run
		Assert.Equal(0, UIDtrapMainMgmt.uiMain.getCombo());
		int last = 0;
		for (int i = 2; i < 20; i++) last = Turn(manager, true, true);

		Assert.Equal(1, last);										// 37 in a row: no bonus
		Assert.Equal(39, state.getTotalScore(0));
		Assert.Equal(36, UIDtrapMainMgmt.uiMain.getCombo());
		Assert.Equal(GGameState.PERSON_RECORD, state.state);
	}

	[Fact]
	public void DoubleTrapAccuracyBringsTheLaterClaysOfATurnForward()
	{
		NewWorld();
		Players();
		SetStat(BASE_STATE.ACC, 0);
		DtrapManager manager = DoubleTrap();
		float[] delays = { 1.0f, 3.0f, 5.5f };
		manager.ClaySpeedToACC(ref delays);
		Assert.Equal(new[] { 1.0f, 3.0f, 5.5f }, delays);

		SetStat(BASE_STATE.ACC, 1000);
		delays = new[] { 1.0f, 3.0f, 5.5f };
		manager.ClaySpeedToACC(ref delays);
		Assert.Equal(new[] { 1.0f, 2.5f, 4.5f }, delays);
	}

	// ArcMain on "ArcStarter" holding an ArcManager with the sight, the arrow and its camera.
	private static ArcManager Archery()
	{
		// Camera paths with a long shot each, so no shot ends during the test.
		GameObject cameraObj = new GameObject("ArcAction Camera");
		cameraObj.SetActive(false);
		ArcActionCamera actionCamera = cameraObj.AddComponent<ArcActionCamera>();
		actionCamera._path = new PathAdapter[(int)ArcCameraState.CS_STATE_QUIT_TO_RUN + 1];
		for (int i = 0; i < actionCamera._path.Length; i++) {
			PathAdapter path = new GameObject("path" + i).AddComponent<PathAdapter>();
			path._movePath = new[] { new GameObject("m0").transform, new GameObject("m1").transform };
			path._lookPath = new[] { new GameObject("l0").transform, new GameObject("l1").transform };
			path._lookTarget = new GameObject("look").transform;
			path._sec = 100.0f;
			actionCamera._path[i] = path;
		}
		cameraObj.SetActive(true);

		// Awake's own ArcManager stops at the missing art (after setting the game data); this one
		// replaces it, and the main's update is left to the test.
		ArcMain main = new GameObject("ArcStarter").AddComponent<ArcMain>();
		main.enabled = false;
		ArcManager manager = (ArcManager)RuntimeHelpers.GetUninitializedObject(typeof(ArcManager));
		manager._arcMain = main;
		Set(main, "gameManager", manager);
		Set(main, "statInfluence", new StatInfluence());
		Set(main, "externalValueMgmt", new GameObject("ExternalValueMgmt").AddComponent<ExternalValueMgmt>());

		ArcPlayerManager players = new ArcPlayerManager();
		players._logSystem = new cm_logSystem[5];
		manager._playerManager = players;
		manager._arrowlist = new System.Collections.Generic.List<GameObject>();
		Set(manager, "_gstate", new ArcGameState());
		Set(manager, "_arrow", (GameObject)Resources.Load("prefabs/arc/arrow_prefab", typeof(GameObject)));
		Set(manager, "_hud", new GameObject("hud"));
		Set(manager, "_hud_axis", new GameObject("hud_axis"));
		Set(manager, "_objArrowStart", new GameObject("arrow_start_pos"));
		GameObject end = new GameObject("arrow_end_pos");
		end.transform.position = new Vector3(0.0f, 0.0f, 70.0f);
		Set(manager, "_objArrowEnd", end);

		Set(manager, "_actionCamera", actionCamera);

		BgControl background = GameObject.Find("Game_BackGround").GetComponent<BgControl>();
		background.enabled = false;
		Set(background, "score_right", new GameObject("score_right").AddComponent<SpriteText>());

		UIArcMainMgmt.uiMain = new UIArcMain();
		Set(typeof(UIArcMainMgmt), "_text_record", new GameObject("text_record").AddComponent<SpriteText>());
		UIBottomInfoMgmt.create();
		BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		return manager;
	}

	// Fires one arrow at the sight position and lets it fly; returns the arrow's score.
	private static int Shoot(ArcManager manager, float x, float y)
	{
		GameObject.Find("hud_axis").transform.localPosition = new Vector3(x, y, 68.0f);
		manager.CreateArrow();
		EngineHost.RunSeconds(1.5f);
		int score = ArcGame.getScore(BaseGame.setNumber);
		ArcGame._sets[BaseGame.setNumber].setUsed();
		ArcGame._sets[BaseGame.setNumber].next();
		return score;
	}

	[Fact]
	public void ArcheryScoresTheRingWhereTheArrowLands()
	{
		NewWorld();
		ArcManager manager = Archery();
		Players();

		Assert.Equal(10, Shoot(manager, 0.0f, 1.7f));				// in the ten ring
		Assert.Equal(TARGET_TYPE.TARGET_TEN, manager._target_type);
		ArcActionCamera camera = GameObject.Find("ArcAction Camera").GetComponent<ArcActionCamera>();
		Assert.Equal(ArcCameraState.CS_VIEW_TARGET_1, camera.camera_state);	// its end starts the next turn
		Assert.Equal(8, Shoot(manager, 0.3f, 1.695f));				// second ring out
		Assert.Equal(0, Shoot(manager, 2.0f, 1.695f));				// off the board
		Assert.Equal(TARGET_TYPE.TARGET_OUTSIDE_RIGHT, manager._target_type);

		Assert.Equal(18, BaseGame.baseValues[0].record);
		Assert.Equal(18, ArcGame.getSetScore(0));
	}
}
