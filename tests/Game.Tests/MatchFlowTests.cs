using System;
using System.IO;
using UnityEngine;
using Xunit;

// The end of a match as the events join it, from the start's scene table (Scenes.Register): the
// record check and its star rewards (Util.Check_NewGameRocord / Check_RewardValue, cm_rewards,
// cm_playerlist_result), training growth (cm_player_ability), the retry (Popup_Util.View_RetryPopup)
// and the Olympic awards (cm_player_rewarding), and the kayak's gate demerits.
public class MatchFlowTests
{
	// A fresh world and save with one character in slot 0, and the event's scene loaded through the
	// loading screen as the menu does; no server (the result screen's upload is skipped).
	internal static BaseChar StartEvent(int gameIndex, int gameMode, Action<BaseChar> shape = null)
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "matchflowtests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		typeof(ShopItemMgmt).GetField("s_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		ShopItemMgmt.Instance.Install();							// as the title leaves it
		AssetBundleManager._assetBundle = new AssetBundle();		// as the logo scene leaves it
		Data_NetWork.instance.netmgmt = null;
		Scenes.Register();
		BaseChar chr = new BaseChar { _gender = BaseChar.EN_GENDER.DEF_MALE, _playerName = "Runner" };
		chr.BasicWear();
		if (shape != null) shape(chr);
		GameSaveLoad.instance.Init_Stamina(0);
		Util.Create_PlayerData("1", 0, chr);
		BaseGame.slotIndex = 0;
		BaseGame.gameMode = gameMode;
		BaseGame.isOlympic = gameMode == 1;
		BaseGame.isStaminainGame = false;
		BaseGame.gameIndex = gameIndex;
		BaseQuest.instance().clear();
		Util.Set_LoadLevel(Util.Get_GameSceneName(gameIndex));
		return chr;
	}

	// The 100 m from the line-up to the record check.
	static void Race100m()
	{
		RaceTests.RunToTheGoal();
		for (int i = 0; i < 180 && Game_Data.state != GAME_STATE.PERSON_RECORD; i++) EngineHost.Step();
		Assert.Equal(GAME_STATE.PERSON_RECORD, Game_Data.state);
		EngineHost.RunSeconds(1);
	}

	static void Tap(string name)
	{
		Assert.True(UIManager.Tap(GameObject.Find(name)), "no control on " + name);
		EngineHost.RunSeconds(0.5f);
	}

	static int Star() { return GameSaveLoad.instance.Get_Data().star; }

	[Fact]
	public void TrainingRace_PaysThePersonalBestAndPlace_GrowsAndSavesTheStats_AndARetryCostsOneStamina()
	{
		int levelMax = 0;
		BaseChar chr = StartEvent(0, 0, c => {
			levelMax = Util.Check_MaxStetLv(0, c._playerStats[0, 0]);
			c._playerStats[0, 1] = levelMax - 1;						// one point short of a level
		});
		int level = chr._playerStats[0, 0];
		int agility = chr._playerStats[(int)BASE_STATE.AGI, 1];
		Util.Use_Stamina(0, 10, true);
		int stars = Star();
		Race100m();

		int me = BaseGame.myLineNumber;
		int record = BaseGame.baseValues[me].record;
		int rank = BaseGame.baseValues[me].rank;
		Assert.Equal(me, BaseGame.isSetReward[2]);					// the first time is a personal best
		Tap("UI_Player_end_Prefab/05_btn_next");
		EngineHost.RunSeconds(3);
		Assert.Equal(GAME_STATE.NEW_RECORD, Game_Data.state);
		Assert.Equal(stars + 30, Star());
		Tap("UI_RewardsPopup_Prefab/11_btn_ok");
		EngineHost.RunSeconds(3);
		Assert.Equal(GAME_STATE.RESULT, Game_Data.state);			// the reward is paid once
		int place = rank < 3 ? new[] { 10, 7, 5 }[rank] : 0;
		Assert.Equal(stars + 30 + place, Star());

		Tap("UI_PlayerList_Result_Prefab/11_btn_next");
		EngineHost.RunSeconds(16);
		Assert.Equal(Util.Get_StaminaMax(0), Util.Get_Stamina(0));	// the level-up refills
		BaseChar saved = new BaseChar();
		saved.chr_readfile(Util.writeablePath + "/" + GameSaveLoad.instance.Get_Data().slotname[0] + "/player.dat");
		Assert.Equal(level + 1, saved._playerStats[0, 0]);
		Assert.Equal(new[] { 5, 3, 2, 1, 1 }[rank] - 1, saved._playerStats[0, 1]);	// the rest carries over
		Assert.Equal(agility + 3 * new[] { 5, 3, 2, 1, 1 }[rank], saved._playerStats[(int)BASE_STATE.AGI, 1]);
		Assert.Equal(record, saved._my_record[0]);
		Assert.Equal(stars + 30 + place, Star());

		Tap("UI_Player_ability_Prefab/11_btn_replay");
		Assert.Equal(POPUP_ID.P_ID_PP_310, PopupMgmt._slectpopup);
		Tap("type_310/ok");
		Assert.Equal(GAME_STATE.RETRYWAIT, Game_Data.state);
		Assert.Equal(Util.Get_StaminaMax(0) - 1, Util.Get_Stamina(0));
		Assert.True(BaseGame.isStaminainGame);
		EngineHost.RunSeconds(5);
		Assert.Equal(-1, BaseGame.isSetReward[2]);
		Assert.Contains(Game_Data.state, new[] { GAME_STATE.NULL, GAME_STATE.GROUNDVIEW, GAME_STATE.LISTVIEW });
	}

	// One match's record check on a save holding the given world and Olympic records and the
	// player's best (line 0; -1: none yet), then the stars of each reward in the order the flow pays
	// them: a popup (cm_rewards) for each record flag, then the result screen's (cm_playerlist_result).
	static int[] StarsPaid(int gameIndex, int mode, int world, int olympic, int myBest, params int[] records)
	{
		string dir = Path.Combine(Path.GetTempPath(), "matchflowtests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		UserData data = GameSaveLoad.instance.Get_Data();
		data.world_record[gameIndex] = (short)world;
		data.olympic_record[gameIndex] = (short)olympic;
		data.gameslot[gameIndex] = 1;
		Util.Create_PlayerData("1", 0, new BaseChar());
		BaseQuest.instance().clear();
		BaseGame.clearGameData();
		BaseGame.slotIndex = 0;
		BaseGame.gameIndex = gameIndex;
		BaseGame.gameMode = mode;
		BaseGame.playerMaxCout = records.Length;
		BaseGame.humanObj = new playerObject[records.Length];
		BaseGame.baseValues = new BaseValues[records.Length];
		for (int i = 0; i < records.Length; i++) {
			BaseGame.humanObj[i] = new playerObject { _playerAttrs = new BaseChar() };
			BaseGame.baseValues[i] = new BaseValues { record = records[i] };
		}
		BaseGame.humanObj[0]._playerAttrs._my_record[gameIndex] = myBest;
		Util.Check_RankRecord();
		Util.Check_NewGameRocord();

		var paid = new System.Collections.Generic.List<int>();
		while (true) {
			int kind = Util.Check_RewardValue();
			paid.Add(BaseGame.rewardStar);
			if (kind < 0) return paid.ToArray();
		}
	}

	[Fact]
	public void RecordCheck_PaysWorldOlympicPersonalOrPlacingStars()
	{
		// Olympic, a world record (also a personal best): 200, then 30, then first place of slot 1.
		Assert.Equal(new[] { 200, 30, 15 }, StarsPaid(0, 1, 1000, 1000, -1, 950, 990, 1100, 1200, 1300));
		GameSaveLoad saved = new GameSaveLoad();
		saved.Load();
		Assert.Equal(950, saved.Get_Data().world_record[0]);
		Assert.Equal(950, saved.Get_Data().olympic_record[0]);
		// Triple jump (longer is better): an Olympic record short of the world's, no personal best.
		Assert.Equal(new[] { 100, 15 }, StarsPaid(2, 1, 1600, 1400, 1550, 1500, 1300, 1200, 1100, 1000));
		Assert.Equal(1600, GameSaveLoad.instance.Get_Data().world_record[2]);
		Assert.Equal(1500, GameSaveLoad.instance.Get_Data().olympic_record[2]);
		// An opponent's world record pays the player nothing: a personal best and second place.
		Assert.Equal(new[] { 30, 10 }, StarsPaid(0, 1, 900, 1000, -1, 950, 890, 1100, 1200, 1300));
		Assert.Equal(890, GameSaveLoad.instance.Get_Data().world_record[0]);
		Assert.Equal(1, BaseGame.isGameReward[0]);
		// Training: no world or Olympic check; second place 7, fourth nothing.
		Assert.Equal(new[] { 7 }, StarsPaid(0, 0, 1000, 1000, 940, 950, 930, 1100, 1200, 1300));
		Assert.Equal(1000, GameSaveLoad.instance.Get_Data().world_record[0]);
		Assert.Equal(new[] { 0 }, StarsPaid(0, 0, 1000, 1000, 940, 1150, 930, 1100, 1000, 1300));
		// A swimming time-out is recorded as 1: no personal best, and the best kept.
		Assert.Equal(new[] { 0 }, StarsPaid(4, 0, 5000, 5000, 5400, 1, 5500, 5600, 5700, 5800));
		Assert.Equal(5400, BaseGame.humanObj[0]._playerAttrs._my_record[4]);
	}

	[Fact]
	public void RetryWithoutStamina_TrainingRetriesUnpaid_OlympicOpensTheStaminaShop()
	{
		StartEvent(0, 0);
		EngineHost.RunSeconds(2);
		UserData data = GameSaveLoad.instance.Get_Data();
		data.stamina[0] = 0;
		data.staminaPay[0] = 0;

		// Each screen is brought in as the match flow brings it in (RESULT, AWARDS_INIT).
		ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "start_moveAni");
		Tap("UI_PlayerList_Result_Prefab/11_btn_replay");
		Assert.Equal(POPUP_ID.P_ID_PP_311, PopupMgmt._slectpopup);
		Tap("type_311/ok");
		Assert.Equal(GAME_STATE.RETRYWAIT, Game_Data.state);
		Assert.False(BaseGame.isStaminainGame);
		Assert.Equal(0, Util.Get_Stamina(0));
		EngineHost.RunSeconds(4);

		BaseGame.gameMode = 1;
		ObjectTools.Use_GameObj_Method("UI_Player_rewarding_Prefab", "start_RewardingmoveAni");
		Tap("UI_Player_rewarding_Prefab/05_btn_retry");
		Assert.Equal(POPUP_ID.P_ID_PP_211, PopupMgmt._slectpopup);
		Tap("type_211/ok");
		Assert.NotEqual(GAME_STATE.RETRYWAIT, Game_Data.state);
		Assert.True(GameObject.Find("11_stamina_poup").GetComponent<UIPanel>().IsShown);
		Assert.Equal(0, Util.Get_Stamina(0));
	}

	[Fact]
	public void OlympicRace_NextGoesToTheAwardsPodiumAndItsMenuButtonToTheMenu()
	{
		StartEvent(0, 1);
		Race100m();
		Tap("UI_Player_end_Prefab/05_btn_next");
		EngineHost.RunSeconds(3);
		if (Game_Data.state == GAME_STATE.NEW_RECORD) {
			Tap("UI_RewardsPopup_Prefab/11_btn_ok");
			EngineHost.RunSeconds(3);
		}
		Assert.Equal(GAME_STATE.RESULT, Game_Data.state);
		Assert.False(UIManager.Tap(GameObject.Find("UI_Player_rewarding_Prefab/04_btn_menu")));	// not brought in yet

		Tap("UI_PlayerList_Result_Prefab/11_btn_next");
		Assert.Equal(GAME_STATE.AWARDS_INIT, Game_Data.state);
		GameObject podium = GameObject.Find("obj_honor_platform");
		Assert.True(podium.active);
		Vector3 top = podium.transform.position;
		Assert.Equal(new Vector3(top.x, 1f, top.z), BaseGame.humanObj[BaseGame.ranking[0]]._body.transform.position);
		Assert.Equal(new Vector3(top.x, 0.6f, top.z + 1.5f), BaseGame.humanObj[BaseGame.ranking[2]]._body.transform.position);

		Tap("UI_Player_rewarding_Prefab/04_btn_menu");
		Assert.Equal("menu_main", BaseGame.loadState);
		Assert.Equal("menu_main", Application.loadedLevelName);
	}

	// The kayak (6) or double trap (7) in training, its intro buttons released as the player does.
	static void PastTheReleaseIntro(int game)
	{
		StartEvent(game, 0);
		EngineHost.RunSeconds(8);
		UIManager.SendInput(GameObject.Find("07_btn_skip"), POINTER_INFO.INPUT_EVENT.RELEASE);
		EngineHost.RunSeconds(3);
		UIManager.SendInput(GameObject.Find("05_btn_next"), POINTER_INFO.INPUT_EVENT.RELEASE);
	}

	// The gates KayakMakeGate placed, in course order.
	static System.Collections.Generic.List<GameObject> KayakGates()
	{
		return (System.Collections.Generic.List<GameObject>)typeof(KayakMakeGate).GetField("_gates",
			System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameObject.Find("KayakMakeGate").GetComponent<KayakMakeGate>());
	}

	[Fact]
	public void KayakRun_EachMissedGateAddsFiveSecondsToTheTime()
	{
		PastTheReleaseIntro(6);
		KayakManager manager = GameObject.Find("KayakStarter").GetComponent<KayakMain>().getManager();
		for (int i = 0; i < 150 && (manager.getGameState() != GGameState.PROCESSING || UIKayakMainMgmt.GetTime() < 1); i++)
			EngineHost.RunSeconds(1);							// down the course to the record check
		Assert.Equal(GGameState.PROCESSING, manager.getGameState());

		int missed = 0;
		foreach (GameObject gate in KayakGates())
			if (gate.name.StartsWith("can_gate_rt")) missed++;		// the course line runs beside a right gate
		int demerits = GameObject.Find("KayakControl").GetComponent<KayakControl>().GetDemerits();
		Assert.True(missed > 0);
		Assert.Equal(5 * missed, demerits);
		int me = BaseGame.myLineNumber;
		// The record (hundredths) is the time at the boat's last log entry, some seconds before the
		// clock stops, plus the demerits: past the clock, and the time alone before it.
		int time = (int)(UIKayakMainMgmt.GetTime() * 100);
		Assert.True(BaseGame.baseValues[me].record > time);
		Assert.InRange(BaseGame.baseValues[me].record - 100 * demerits, time - 1500, time);
	}

	[Fact]
	public void KayakRun_AHeldStickTakesTheBoatsBoxOffTheLineThroughARightGate()
	{
		PastTheReleaseIntro(6);
		KayakManager manager = GameObject.Find("KayakStarter").GetComponent<KayakMain>().getManager();
		for (int i = 0; i < 300 && manager.getGameState() != GGameState.ROUND_FIRE; i++) EngineHost.Step();
		KayakControl control = GameObject.Find("KayakControl").GetComponent<KayakControl>();
		Transform mover = control.GetAniControl(BaseGame.myLineNumber)._mover_lr.transform;
		Transform canoe = mover.Find("angle_mover/canoe");
		float onLine = canoe.position.x;

		Input.SetTouch(1, new Vector2(145, 100));					// the stick's pad (100, 100), 60 pixels across: 3/4 right
		EngineHost.Step();
		Assert.Equal(StickState.STICK_RIGHT_3, GameObject.Find("control_stick").GetComponent<ControlStick>()._stick);
		for (int i = 0; i < 100 && mover.localPosition.x < 4f; i++) EngineHost.Step();
		Input.Lift(1);
		EngineHost.Step();
		Assert.Equal(StickState.STICK_CENTER, GameObject.Find("control_stick").GetComponent<ControlStick>()._stick);
		Assert.InRange(mover.localPosition.x, 4f, 5f);
		Assert.InRange(canoe.position.x - onLine, 3.5f, 5.5f);		// the box goes with the mover

		// Down the course 4 m right of the line: the right gates are passed, the left ones missed.
		for (int i = 0; i < 150 && manager.getGameState() != GGameState.PROCESSING; i++) EngineHost.RunSeconds(1);
		var gates = KayakGates();
		int left = 0;
		for (int i = 0; i < gates.Count; i++) {
			bool right = gates[i].name.StartsWith("can_gate_rt");
			if (!right) left++;
			Assert.Equal(right, control.IsSuccess(i));
		}
		Assert.Equal(5 * left, control.GetDemerits());
	}

	[Fact]
	public void KayakPause_ContinueBringsBackTheRankersBoardWithThePlayScreen()
	{
		PastTheReleaseIntro(6);
		UIPanel rankers = GameObject.Find("UI_Rankers_Prefab").GetComponent<UIPanel>();
		for (int i = 0; i < 900 && !rankers.IsShown; i++) EngineHost.Step();	// the board comes at the first gate
		Assert.True(rankers.IsShown);

		Tap("UI_Kayak_Main_Prefab/button_pause");
		Assert.False(rankers.IsShown);
		Tap("09_continue");
		Assert.True(rankers.IsShown);
		Assert.True(GameObject.Find("UI_Kayak_Main_Prefab").GetComponent<UIPanel>().IsShown);
	}

	[Fact]
	public void DoubleTrapShot_BreaksAClayInTheTargetRectangle_AndAShotOutsideItMisses()
	{
		PastTheReleaseIntro(7);
		DtrapManager manager = GameObject.Find("DtrapStarter").GetComponent<DtrapMain>().getManager();
		DtrapGameState state = manager.getGameState();
		GameObject[] clays = new GameObject[0];
		for (int i = 0; i < 900 && clays.Length == 0; i++) {
			EngineHost.Step();
			clays = GameObject.FindGameObjectsWithTag("target");
		}
		Assert.Equal(GGameState.ROUND_SIGHTING, state.state);
		Transform clay = clays[0].transform;
		Camera view = GameObject.Find("Action Camera").GetComponent<Camera>();
		int me = BaseGame.myLineNumber;

		Shoot(new Vector2(100, 100));								// on the stick's pad: no shot
		Assert.Equal(10, state.getRemainedBullet());
		Shoot(new Vector2(600, 300));								// at the launch, the clay low on the screen
		Assert.True(clay.GetComponent<obj_move>().Get_state());
		Assert.Equal(9, state.getRemainedBullet());
		Assert.Equal(0, state.getSetScore(me));

		Input.SetKey(KeyCode.UpArrow, true);						// the sight up to the top of its range
		for (int i = 0; i < 90 && clay.position.x < 0; i++) EngineHost.Step();	// the clay at the top of its flight
		Rect target = UIDtrapMainMgmt.getTargetRect();
		Assert.Equal(120, target.width, 1);
		Assert.True(target.Contains(view.WorldToScreenPoint(clay.position)), target + " " + view.WorldToScreenPoint(clay.position));
		Shoot(new Vector2(600, 300));
		Assert.True(clay == null);								// broken
		Assert.Equal(8, state.getRemainedBullet());
		Assert.Equal(1, state.getSetScore(me));
		Assert.Equal(1, BaseGame.baseValues[me].record);
	}

	// A finger on the screen at that pixel for a frame, then lifted.
	static void Shoot(Vector2 at)
	{
		Input.SetTouch(1, at);
		Input.Lift(1);
		EngineHost.RunFrames(2);
	}
}
