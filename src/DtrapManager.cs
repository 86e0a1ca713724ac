/*
 * Runs one clay-shooting game session as a per-frame state machine. The constructor looks up scene
 * objects by name, resets the shared BaseGame data and builds the state, score and player
 * managers. Update calls UpdateGameState, which does each state's work once and then usually parks
 * the state in PROCESSING until a delayed change from the main object, a button delegate or
 * destoryIsClay moves it on. While aiming, FixedUpdate moves the target box from joystick or tilt
 * input, and Update tests touches against live clays tagged "target" inside that box. Each clay
 * broken or lost ends in destoryIsClay, which counts the turn down and chooses the next turn, the
 * next set or the end of the game.
 */
using UnityEngine; // Rect


public class DtrapManager : UIPopupDelegate
{
	private const float _accelerat_speed = 2.0f;			// 가속 속도.

	private ActionCamera _actionCamera;

	private Camera _main_camera;
	/// <summary>
	/// Zeroed here and again by resetCamMoving at each set start and result display.
	/// </summary>
	private Vector2 _camMoving;
	
	private Accelemeter _accelemeter;

	//@dtrap
	AudienceEffect _audience_effect;

	//add for sim accel
	private AccelSimulator _accelSimulator;

	//add for Vision Camera
	private Camera _vision_camera_right;
	/// <summary>
	/// When true, the constructor enables the right vision camera and INTRODUCE_EACH_PLAYER
	/// disables it again.
	/// </summary>
	private bool _IsVisionCamera = false;

	//add for game process

	public DtrapPlayerManager _playerManager = null;
	private DtrapGameState _gstate = null;

	private DtrapScore _score;

	//추가 : 사격할 클레이가 나오는 시작부분.
	private Transform[] _pos_clay_string = new Transform[5];		

	//Gameobject
	private bool _bIsCharactor = false;

	//UI
	public Rect ui_pos;
	/// <summary>
	/// Set back to zero by ResetCalibration.
	/// </summary>
	private Vector3 _cursor;

	//object
	private GameObject _clay	= null;

	/// <summary>
	/// Clays still pending in the current turn: set in setStartPlay as the turn's maximum minus the
	/// clays already thrown, and lowered once per clay in destoryIsClay; the turn ends when it
	/// reaches zero.
	/// </summary>
	private int isClayCount;

	/// <summary>
	/// Whether a live clay sat inside the target rectangle on the last ProcessTouch.
	/// </summary>
	private bool _isOnTarget;

	/// <summary>
	/// Found lazily on the first Update_Acceleration call, so updateTargetBox must call that method
	/// before it reads IsTilt.
	/// </summary>
	private Joystick _joystick;

	/// <summary>
	/// Re-initialised at each ROUND; its moving object is bound lazily the first time tilt mode
	/// runs.
	/// </summary>
	private TiltController _tiltController = new TiltController();

	/// <summary>
	/// All lookups go through GameObject.Find, so the named scene objects must exist when this
	/// runs. The order matters: _accelSimulator and _accelemeter must be assigned before the
	/// closing ResetCalibration call reads them.
	/// </summary>
	public DtrapManager()
	{
		_main_camera = GameObject.Find("Action Camera").GetComponent<Camera>(); 

		if (_IsVisionCamera)
		{
			_vision_camera_right = GameObject.Find("VCamera_Right").GetComponent<Camera>();
			_vision_camera_right.enabled = true;
		}

		_accelSimulator = GameObject.Find("AccelSimulator").GetComponent<AccelSimulator>();		

		honorPlatformObj = GameObject.Find("obj_honor_platform");
		//pos clay
		for (int i = 0; i < 5; i++)
		{
			// Slot i holds clay_pos_(i+1); createClay later picks one slot by the current set
			// number.
			GameObject pos = GameObject.Find("clay_pos_" + (i + 1));
			_pos_clay_string[i] = pos.transform;
		}

		//load camera
		GameObject obj = GameObject.Find("Action Camera");
		_actionCamera = obj.GetComponent<ActionCamera>();

		//load sound
		if (BaseGame.sound == null)
		{
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}

		// @dtrap
		_audience_effect = GameObject.Find("bg_sho_odi").GetComponent<AudienceEffect>();
		
		//Load Main
		_dtrapMain = GameObject.Find("DtrapStarter").GetComponent<DtrapMain>();

		//Load Clay Object
		GameObject obj_clay_obj = GameObject.Find("External_Dtrap_Object_Prefab");		// Prefab
		_clay = ObjectTools.findChild(obj_clay_obj, "shot_obj_prefab");					// shot_obj_prefab : shot_obj(round_obj)

		//game init 
		BaseGame.clearGameData();
		// Loops in Restart and UpdateLogSystem_ForNPC run over this count, so per-player arrays
		// are indexed 0 to 4.
		BaseGame.playerMaxCout = 5;
		BaseGame.gameIndex = 7;

		//get data
		_camMoving = new Vector2(0.0f,0.0f);

		//cal
		_accelemeter = new Accelemeter();

		//scoring
		_score = new DtrapScore();

		//set state
		_gstate = new DtrapGameState();

		//create player
		_playerManager = new DtrapPlayerManager();
		_playerManager.loadPlayers(true);
		for (int i = 0; i < BaseGame.humanObj.Length; i++)
		{
			//애니메이션 셋팅 - 처음엔 foPlayStart
			_playerManager.playStayAnimation(i, true);
		}

		//UI
		ui_pos.x = 0f;
		ui_pos.y = 0f;
		// The UI rectangle covers the whole screen as sized at construction.
		ui_pos.width = Screen.width;
		ui_pos.height = Screen.height;

		//센서 초기화
		ResetCalibration();
	 

		// UI동작을 위한 delegate
		add_Delegate();
	}

	public DtrapGameState getGameState()
	{
		return _gstate;
	}

	/// <summary>
	/// BEGINNING_START calls this right after setting PROCESSING, and the setState here overwrites
	/// that with INTRODUCE, so the next Update starts the introduction. The first call restarts the
	/// players with true, hides the honor platform and initialises both reward sets; later calls
	/// only restart with false.
	/// </summary>
	private void Restart()
	{
		setState(GGameState.INTRODUCE);
		_gstate.gameInit();
 
		if (UIBottomInfoMgmt._bottomInfo!=null)
			UIBottomInfoMgmt._bottomInfo.clearAll();

		for (int i = 0; i < BaseGame.playerMaxCout; ++i)
		{
			// Clears each player's per-set records and total before a new game.
			BaseGame.baseValues[i].set_record.Clear();
			BaseGame.baseValues[i].record = 0;
		}

		ResetCalibration();

		_playerManager.Init_LogSystem();

		if (_bIsCharactor)
		{
			_playerManager.Restart(false);
		}
		else
		{
			_bIsCharactor = true;
			_playerManager.Restart(true);
			ShowHonorPlatform(false);

			Display_Util.Set_standFlag_RamdomSpeed();	// 기본체형만.
			Util.Init_GameReward(BaseGame.isSetReward);
			Util.Init_GameReward(BaseGame.isGameReward);
		}
	}

	/// <summary>
	/// Runs at most once: the flag blocks further calls and jumps the state to ROUND.
	/// </summary>
	protected void createAllPlayer()
	{
		if (_bIsCharactor) return;
		
		_gstate.state = GGameState.ROUND;

		_bIsCharactor = true;
	}

	/// <summary>
	/// Used as the index into _pos_clay_string, so it must stay between 0 and 4.
	/// </summary>
	private int NowSetNumer()
	{
		return getGameState().nowSet;
	}

	/// <summary>
	/// Spawns one clay at the middle position with a random start slot and sets its speed. It
	/// lowers the set's clay count and then advances the NPC log by one entry, so NPC scores grow
	/// in step with the clays thrown.
	/// </summary>
	public void createClay(bool isLeft)
	{
		ExternalValueMgmt mgmt = _dtrapMain.getExternalValueMgmt();

		// 클레이 오브젝트가 생성.
		GameObject clay_obj = Object.Instantiate(_clay, mgmt.clay_middle_pos, Quaternion.identity) as GameObject;

		// 위치 및 속도 설정하기.
		obj_move clay_move = clay_obj.GetComponent<obj_move>();		
		if (clay_move)
		{
			clay_move.leftTrsf = _pos_clay_string[NowSetNumer()];

			// The int overload of Random.Range excludes the maximum, so i is 0 to 4 and matches
			// the five start positions.
			int i = Random.Range(0, 5);
			clay_move.SetStartPos(mgmt.pos_clay_start[i], i);

			clay_move.SetMiddlePos((int)mgmt.clay_middle_pos.x, (int)mgmt.clay_middle_pos.y);
			float spd = clay_move.DefaultSpeed();

			// For example, with 10 clays left in the set the default speed is kept; with 8 left
			// the FLX-adjusted speed is used.
			if (_gstate.getSetLeftClay(BaseGame.myLineNumber) < 9)		// 모션다 보여줄려구.
				spd = SpeedToFLX(spd);

			Debug.Log("speed = " + spd);

			clay_move.SetSpeed(spd);

			clay_move.goClay(isLeft);
		}		
		// Runs even when the instance has no obj_move, so the count still drops.
		int cnt_clay = _gstate.DecClay();

		if (isMainGuiCreate)
		{
			UIDtrapMainMgmt.SetClayCount(cnt_clay);
		}

		UpdateLogSystem_ForNPC();
	}

	/// <summary>
	/// Only the state from just before the last call survives in tmp_state.
	/// </summary>
	public void setState(GGameState state)
	{
		_gstate.tmp_state = _gstate.state;
		_gstate.state = state;
	}


	/// <summary>
	/// Advances the state first and then the animations, so an animation type set in this frame is
	/// picked up in the same frame.
	/// </summary>
	public void Update(bool isTouch)
	{
		if (_gstate == null) 
			return;

		UpdateGameState(isTouch);
		_playerManager.UpdateAni();

		return;
	}

	/// <summary>
	/// Moves the target box on the physics step, and only in the two aiming states.
	/// </summary>
	public void FixedUpdate()
	{
		switch (_gstate.state)
		{
			case GGameState.ROUND_SIGHTING:
			case GGameState.ROUND_FIRE:
				updateMainGui();
				break;
		}
	}

	/// <summary>
	/// Each active case does its work once and then switches to PROCESSING, which does nothing, so
	/// the work is not repeated every frame. The next state arrives later through delayStateChange,
	/// a button delegate or destoryIsClay.
	/// </summary>
	private void UpdateGameState(bool isTouch)
	{
		switch(_gstate.state)
		{
			// EMPTY falls through and is handled the same as RESTART.
			case GGameState.EMPTY:
	 
			case GGameState.RESTART:			
				// BEGINNING_START is handled on the next Update, after equipment is shown and the
				// honor platform is hidden.
				_gstate.state = GGameState.BEGINNING_START;
 
				_playerManager.SetAniStateType(AniStateType.IDLE_ALL);

				for (int i = 0; i < BaseGame.humanObj.Length; i++)
				{
					BaseGame.humanObj[i]._equip.SetActiveRecursively(true);
				}

				if (honorPlatformObj.active)
				{
					honorPlatformObj.SetActiveRecursively(false);
				}
				break;

			case GGameState.BEGINNING_START:
				_actionCamera.StartMoving(CameraState.CAM_STATE_INTRO_PLAYERS_1);
				_actionCamera.percentage = 0.0f;
				setState(GGameState.PROCESSING);		// 캐릭터가 생성이 끝난뒤.
								
				Restart();
				break;

			case GGameState.INTRODUCE:

				_playerManager.setPlayerPosition(_gstate.state);

				_playerManager.SetAniStateType(AniStateType.IDLE_ALL);

				setState(GGameState.PROCESSING);
				
				_audience_effect.set_update(true);

				// The player list opens two seconds later.
				_dtrapMain.delayStateChange(GGameState.INTRODUCE_ALL_PLAYER, 2f);

				break;

			case GGameState.INTRODUCE_ALL_PLAYER:
				setState(GGameState.PROCESSING);				
				
				// The list stays open until its skip button, whose delegate sets
				// INTRODUCE_EACH_PLAYER.
				openPlayerList();
				break;

			case GGameState.INTRODUCE_EACH_PLAYER:
				_playerManager.SetAniStateType(AniStateType.IDLE_EACH);

				if (_IsVisionCamera)
				{
					_vision_camera_right.enabled = false;
				}
				_playerManager.setPlayerPosition(GGameState.INTRODUCE_EACH_PLAYER);
				_actionCamera.StartMoving(CameraState.CAM_STATE_INTRO_USER); 

				setState(GGameState.PROCESSING);
				// The intro panel's next button, btn_Ready_Delegator, continues to MISSION.
				openHumanIntro();
				break;

			case GGameState.MISSION:
	            
	            Debug.Log("MISSION");

				_playerManager.setPlayerPosition(GGameState.MISSION);	
		
				setState(GGameState.MISSION_DISP);
				break;

			case GGameState.MISSION_DISP:
	            Debug.Log("MISSION_DISP");
				setState(GGameState.PROCESSING);
				// The sequence is MISSION, then MISSION_DISP on the next frame, then
				// INTRODUCE_EVENTS after 1 s, then ROUND after 2 more seconds.
				_dtrapMain.delayStateChange(GGameState.INTRODUCE_EVENTS, 1.0f);
				break;

			case GGameState.MISSION_HIDE:
	            Debug.Log("MISSION_HIDE");
				setState(GGameState.PROCESSING);
				break;

			case GGameState.INTRODUCE_EVENTS:
	            Debug.Log("INTRODUCE_EVENTS");
				setState(GGameState.PROCESSING);
				openGameIntroduce();
				_dtrapMain.delayStateChange(GGameState.ROUND, 2);
				break;

			case GGameState.ROUND:
				_playerManager.ClearLookAtPlayer();

				_playerManager.setPlayerPosition(GGameState.ROUND);
				setState(GGameState.PROCESSING);
				hideGameIntroduce();
				_dtrapMain.delayStateChange(GGameState.ROUND_START, 2);
				_playerManager.SetAniStateType(AniStateType.RELOADED);

	            // Tilt input is reset at the start of every round.
	            _tiltController.Init();
				break;

			case GGameState.ROUND_START:
				ResetToClayStartingPoint();
				_playerManager.ClearLookAtPlayer();
				_playerManager.setPlayerPosition(GGameState.ROUND_START);
				if (BaseGame.setNumber > 0)
				{
					// Set 0 keeps the camera started by btn_Ready_Delegator. Set 1 picks the state
					// two after CAM_STATE_PLAY_1, set 2 the state three after, and so on.
					_actionCamera.StartMoving((1+BaseGame.setNumber) + CameraState.CAM_STATE_PLAY_1);		// 처음이 아니면...
				}


				setState(GGameState.PROCESSING);
				openBottomInfoUI();
				openSetScoreNotify();
				// Voices are counted from VOICE_SET1, so set 0 plays VOICE_SET1 and set 1 the next
				// voice.
				BaseGame.sound.Play_Sound((CM_SOUND)((int)CM_SOUND.VOICE_SET1 + BaseGame.setNumber), false);
				resetCamMoving();
				_dtrapMain.delayAniStateChange(AniStateType.PLAYAIMING, 1.0f);
				// The aiming animation starts after 1 s and the set banner hides after 2 s.
				_dtrapMain.delayStateChange(GGameState.ROUND_START_HIDE, 2.0f);
				break;

			case GGameState.ROUND_START_HIDE:
				setState(GGameState.PROCESSING);
				hideBottomInfoUI();
				
				// Only the first set goes through the READY and GO prompts; later sets reload,
				// show the main UI and shoot after 1 s.
				if (_gstate.nowSet == 0)
				{
					_dtrapMain.delayStateChange(GGameState.ROUND_READY, 1.0f);
				}
				else
				{
					showMainUI();
					_dtrapMain.delayStateChange(GGameState.ROUND_SHOT, 1.0f);
					_gstate.bullerIsReloaded();
				}
				break;

			case GGameState.ROUND_READY:	
				setState(GGameState.PROCESSING);
				DtrapGuiManager gui1 = _dtrapMain.getGuiManager();
				if(gui1 != null)
					gui1.setRoundReady();	
				
				BaseGame.sound.Play_OneShot(CM_SOUND.VOICE_READY);

				// No next state is scheduled here; ROUND_GO is set from outside this switch.
				_gstate.bullerIsReloaded();

				break;

			case GGameState.ROUND_GO:
				setState(GGameState.PROCESSING);
				_dtrapMain.showMainUI();
				DtrapGuiManager gui2 = _dtrapMain.getGuiManager();
				if(gui2 != null)
					gui2.setRoundGo();		// 여기서 UI팝업.
				
				BaseGame.sound.Play_Sound(CM_SOUND.VOICE_GO, false);
				break;

			case GGameState.ROUND_SHOT:
				// setStartPlay sets ROUND_SIGHTING, which is not parked in PROCESSING, so the case
				// below runs on every Update.
				setStartPlay();
				break;

			case GGameState.ROUND_SIGHTING:
			case GGameState.ROUND_FIRE:
				int cntFire = _gstate.getRemainedBullet();
				// The players look at the shooter only while bullets remain.
				if (cntFire > 0)
				{
					_playerManager.LookAtPlayer();
				}
				else
				{
					_playerManager.ClearLookAtPlayer();
				}

				ProcessTouch(isTouch);
				UIRankersMgmt.update();
				break;

			case GGameState.ROUND_DISP_SCORE:
				break;

			case GGameState.ROUND_RESULT:
				_playerManager.ClearLookAtPlayer();
				setState(GGameState.PROCESSING);
				hideRankersUI();
				hideMainUIMgmt();
				BaseQuest.instance().ShowMission(false);
				_playerManager.HideAllPlayer();

				// After 1 s the next set starts from ROUND_START.
				_dtrapMain.delayStateChange(GGameState.ROUND_START, 1.0f);
				break;

			case GGameState.ROUND_RESULT_SHOW:
				setState(GGameState.PROCESSING);
				openSetScoreNotify();
				BaseGame.sound.Play_Sound((CM_SOUND)((int)CM_SOUND.VOICE_SET1 + BaseGame.setNumber), false);
				resetCamMoving();

				_dtrapMain.delayStateChange(GGameState.ROUND_RESULT_DISP_SCORE, 1.0f);
				break;

			case GGameState.ROUND_RESULT_DISP_SCORE:
				
				setState(GGameState.PROCESSING);
				Debug.Log("round is result - set:" + _gstate.nowSet);

				showMainUI();
				_dtrapMain.delayStateChange(GGameState.ROUND_SHOT, 1.0f);
				break;

			case GGameState.PERSON_RECORD:
				setState(GGameState.PROCESSING);
				BaseQuest.instance().ShowMission(false);
				hideRankersUI();
				hideMainUIMgmt();

				Util.Check_RankRecord();
				Util.Check_NewGameRocord();
				ObjectTools.Use_GameObj_Method("UI_Player_end_Prefab", "setPlayerData");

				_actionCamera.StartMoving(CameraState.CAM_STATE_PERSON_RECORD);

				_playerManager.setPlayerPosition(GGameState.PERSON_RECORD);
				_playerManager.SetAniStateType(AniStateType.PERSON_RECORD);

				break;

			case GGameState.AWARDS_INIT:
				setState(GGameState.PROCESSING);
				ShowHonorPlatform(true);

				Display_Util.Set_RewardFlag();			// 보상모델 보이게.

				ObjectTools.Use_GameObj_Method("UI_Player_rewarding_Prefab", "start_RewardingmoveAni");


				// Read after ShowHonorPlatform(true) so the podium is active.
				Vector3 position = honorPlatformObj.GetComponent<Transform>().position;
				// ranking[0..2] are player indices for first to third place.
				for (int i = 0; i < 3; i++)	// 1등부터 3등까지.
				{			
					_playerManager.View_Character(true, BaseGame.ranking[i]);	// 보상모델 보여주기.
					_playerManager.Set_AwardAnimation(i, BaseGame.ranking[i]);		// 보여진 보상모델 다시세팅.
					BaseGame.humanObj[BaseGame.ranking[i]]._body.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);	// 보상모델 회전 세팅.
				}

				BaseGame.sound.Play_Sound(CM_SOUND.BG_OLYMPIC_EVENT, false);

				_actionCamera.StartMoving(CameraState.CAM_STATE_AWARD_1);

				_playerManager.SetAniStateType(AniStateType.AWARD);

				_playerManager.setPlayerPosition(GGameState.AWARDS_INIT);

				// These run after setPlayerPosition and override it: first place at the platform
				// centre at height 1.0, second 1.5 to the right at 0.79, third 1.5 to the left at
				// 0.60.
				BaseGame.humanObj[BaseGame.ranking[0]]._body.transform.position = new Vector3(position.x, 1.00f, position.z);	// 1등 위치 결정.
				BaseGame.humanObj[BaseGame.ranking[1]]._body.transform.position = new Vector3(position.x + 1.5f, 0.79f, position.z);	// 2등 위치 결정.
				BaseGame.humanObj[BaseGame.ranking[2]]._body.transform.position = new Vector3(position.x - 1.5f, 0.60f, position.z);	// 3등 위치 결정.

				break;

			case GGameState.NEW_RECORD:
				setState(GGameState.PROCESSING);

				_actionCamera.StartMoving(CameraState.CAM_STATE_RECORD_1);

				ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "stop_moveAni");		// Record 화면 이동멈추기.
				ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "stop_moveAni");
				ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_RewardStarType");
				break;

			case GGameState.TOTAL_RESULT: 
				setState(GGameState.PROCESSING);
				hideMainUIMgmt();
				_dtrapMain.delayStateChange(GGameState.TOTAL_RESULT_SHOW, 1.0f);
				_playerManager.SetAniStateType(AniStateType.RESULT);

				// Only the local player's log is saved.
				_playerManager._logSystem[BaseGame.myLineNumber].SaveData();
				break;

			case GGameState.TOTAL_RESULT_SHOW:
				setState(GGameState.PROCESSING);
				openResultListView();
				_actionCamera.StartMoving(CameraState.CAM_STATE_RECORD_1);
				_dtrapMain.delayStateChange(GGameState.TOTAL_RESULT_DISP_SCORE, 1.0f);
				break;

			case GGameState.TOTAL_RESULT_DISP_SCORE:
				// Nothing here changes the state, so this logs on every Update until the state is
				// changed elsewhere.
				Debug.Log("game is result - set:" + _gstate.nowSet);
				break;

			case GGameState.TOTAL_RESULT_DISP_STAT:
				openResultStat();
				break;

			case GGameState.ABILITY_INIT:
				openAbillityView();
				// ABILITY_START does nothing, so the ability view stays until the state is changed
				// elsewhere.
				setState(GGameState.ABILITY_START);

				_playerManager.SetAniStateType(AniStateType.ABILITY);

				break;

			case GGameState.ABILITY_START:
				break;

			// DISQUALIFY, FOUL and TIMEOUT do the same work: a failure camera and the mistake
			// animation.
			case GGameState.DISQUALIFY:
				setState(GGameState.PROCESSING);
				_actionCamera.StartMoving(CameraState.CAM_STATE_WIN_OR_FAILED);

				_playerManager.SetAniStateType(AniStateType.MISTAKE);

				break;

			case GGameState.FOUL:
				setState(GGameState.PROCESSING);
				_actionCamera.StartMoving(CameraState.CAM_STATE_WIN_OR_FAILED);

				_playerManager.SetAniStateType(AniStateType.MISTAKE);

				break;

			case GGameState.TIMEOUT:
				setState(GGameState.PROCESSING);
				_actionCamera.StartMoving(CameraState.CAM_STATE_WIN_OR_FAILED);

				_playerManager.SetAniStateType(AniStateType.MISTAKE);

				break;

			case GGameState.PROCESSING:
				break;
		}
		return;
	}

	/// <summary>
	/// Switches to aiming and schedules the turn's remaining clays. If none remain, it stays in
	/// ROUND_SIGHTING and throws nothing.
	/// </summary>
	private void setStartPlay()
	{
		setState(GGameState.ROUND_SIGHTING);
		dtrapTurn pTurn = _gstate.getInfoTurn(BaseGame.myLineNumber);
		// For example, a turn with a maximum of 3 clays and 1 already thrown leaves 2.
		isClayCount = pTurn.maxCntClay - pTurn.thisCntClay;
		if (isClayCount <= 0)
			return;

		bool isLeft = true;

		// The first set, or any turn after the first, uses short gaps. The first turn of a later
		// set waits longer so the set intro can finish.
		if (BaseGame.setNumber == 0 || _gstate.nowTurn != 0)
		{
			float[] delays = new float[] { 1.0f, 3.0f, 5.5f };		// 일정 간격.
			
			ClaySpeedToACC(ref delays);

			_dtrapMain.fireClay(isLeft, isClayCount, delays);
		}
		else
		{
			float[] delays = new float[] { 5.0f, 7.0f, 9.5f };

			ClaySpeedToACC(ref delays);

			_dtrapMain.fireClay(isLeft, isClayCount, delays);
		}
	}

	/// <summary>
	/// Adds each non-local player's logged value at the shared index _log_count to that player's
	/// record; a player with no log gets 0. The index then advances once per call, so one call per
	/// clay keeps all NPCs in step.
	/// </summary>
	public void UpdateLogSystem_ForNPC()
	{
		for (int i = 0; i < BaseGame.playerMaxCout; i++)
		{
			if (BaseGame.myLineNumber == i)
			{
				continue;
			}

			int log_Value = 0;

			if (_playerManager._logSystem[i] != null)
			{
				log_Value = (int)_playerManager._logSystem[i].Get_Value(_playerManager._log_count);				
				Debug.Log(" log_Value[" + _playerManager._log_count + "] = " + log_Value + ", Player idx =" + i);
			}

			BaseGame.baseValues[i].record += log_Value;
		}

		_playerManager._log_count++;
	}

	/// <summary>
	/// Records the local player's points: it logs an event of type 5 for the current set, adds the
	/// points to the log total and to baseValues, and then rebuilds the rankers UI by hiding and
	/// reopening it.
	/// </summary>
	public void UpdateLogSystem_ForOwner(int _current)
	{
		int i = BaseGame.myLineNumber;

		// 본인기록에 대한 로그.
		if (BaseGame.myLineNumber == i &&
			_playerManager._logSystem[i] != null)
		{
			_playerManager._logSystem[i].Set_Event(BaseGame.setNumber, (byte)5, (float)_current);
		}

		// 기록.
		if (_playerManager._logSystem[i] != null)
			_playerManager._logSystem[i].Log_Record += _current;
		
		BaseGame.baseValues[i].record += _current;

		hideRankersUI();
		openRankersUI();
	}

	/// <summary>
	/// A clay that was not broken counts as a miss: the combo resets and 0 points are logged. When
	/// the turn's last clay is gone, the result of nextTurn picks the next state.
	/// </summary>
	public void destoryIsClay(bool isBroken)
	{
		if (isBroken == false)
		{
			_score.ResetCombo();
			UpdateLogSystem_ForOwner(0);
		}

		isClayCount--;
		if (isClayCount > 0)
			return;

		//ready to next turn
		if (isMainGuiCreate)
		{
			UIDtrapMainMgmt.ResetPosition();
		}
		// A next turn shoots again, a next set goes through ROUND_RESULT, and the end of the game
		// goes to the personal record screen.
		DT_RET_NEXTTURN res = _gstate.nextTurn(BaseGame.myLineNumber);
		
		switch (res)
		{
			case DT_RET_NEXTTURN.RET_TURN_IS_NEXT:
				setState(GGameState.ROUND_SHOT);
				break;
			case DT_RET_NEXTTURN.RET_NEXT_IS_SET:
				setState(GGameState.ROUND_RESULT);
				break;
			case DT_RET_NEXTTURN.RET_END_GAME_SET:
				_score.ResetCombo();
				setState(GGameState.PERSON_RECORD);
				break;
		}
	}

	public void singlePlayer(bool isSingle)
	{
		_playerManager.singlePlayer(isSingle);
	}

	// Delegator process.
	public void skipPlayerListDelegator(ref POINTER_INFO ptr)
	{
		// Acts only on release, so a press or drag over the button does nothing.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			Debug.Log("skipPlayerListDelegator " + ptr.evt);
			ObjectTools.panelDismissBack("UI_PlayerList_intro_Prefab");
			setState(GGameState.INTRODUCE_EACH_PLAYER);
		}
	}

	public void showMainUI()
	{
		openRankersUI();
		openMainUIMgmt();
		BaseQuest.instance().ShowMission(true);
		// Bullets are reloaded before the count is shown, so the display starts full.
		_gstate.bullerIsReloaded();

		UIDtrapMainMgmt.showFireCnt(_gstate.getRemainedBullet());
	}

	//main gui
	public void updateMainGui()
	{
		// Returns early until the main UI exists, so the target box does not move before then.
		if (!isMainGuiCreate)
		{
			return;
		}
		updateTargetBox();
		UIDtrapMainMgmt.Update();

		updateMovingCamera();
	}

	//logic
	private void ProcessTouch(bool isTouch)
	{
		obj_move _obj_move;
		bool isClayBroke = false;

		bool isTargeting = false;

		bool isCooltimeProgress = false;

		Vector3 posClayObj = Vector3.zero;

		// While paused, nothing updates, including the on-target highlight.
		if (BaseGame.isPause)
			return;

		GameObject[] targets = GameObject.FindGameObjectsWithTag("target");
		if (targets == null)
		{
			return;
		}

		// With no bullets left, the target highlight is not updated either.
		int cntFire = _gstate.getRemainedBullet();
		if (cntFire <= 0)
			return;

		//	targeting cooltime
		if (isTouch)
		{
			float add_per	= _dtrapMain.getStatInfluence(BASE_STATE.MND, 0);
					add_per = 0.1f;		// 테스트를 위해서...
			// The cooldown is checked only on a touch; without one, isCooltimeProgress stays false
			// and no shot is fired.
			isCooltimeProgress = _gstate.isPassedCooltime(add_per);
		}
		

		// Any live clay whose screen position falls in the target rectangle marks the player as on
		// target. On a valid shot, the first such clay is broken and the loop stops, so one shot
		// breaks at most one clay.
		for (int i = 0; i < targets.Length; i++)
		{
			_obj_move = targets[i].GetComponent<obj_move>();
			if (_obj_move != null && _obj_move.Get_state() == true)
			{
				// Gives pixel coordinates; Rect.Contains uses only x and y, so the depth is
				// ignored.
				Vector3 screenPosition = _main_camera.WorldToScreenPoint(targets[i].transform.position);
				Rect rcTarget = UIDtrapMainMgmt.getTargetRect();
				if (rcTarget.Contains(screenPosition))
				{
					isTargeting = true;

					if (cntFire > 0 && isTouch && isCooltimeProgress)	// 쿨타임 체크.
					{
						obj_move om = targets[i].GetComponent<obj_move>();
						om.middle_x = (int)_dtrapMain.getExternalValueMgmt().clay_middle_pos.x;		// 동시에 날아와서.
						om.middle_y = (int)_dtrapMain.getExternalValueMgmt().clay_middle_pos.y;
						if (om.Get_state() == true)
						{
							om.IsBroken = true;
							posClayObj = targets[i].transform.position;
							isClayBroke = true;
							// Marking the clay dead makes later passes skip it.
							om.Set_state(false);
						}
					}
				}
			}

			if (isClayBroke)
			{
				break;
			}
		}

		if (_isOnTarget != isTargeting)
		{
			_isOnTarget = isTargeting;
		}

		UIDtrapMainMgmt.uiMain.setIsOnTarget(isTargeting);

		// Every valid shot uses a bullet, vibrates and plays either the fire or the empty
		// animation. A miss resets the combo; a hit adds smoke, scores and logs the points.
		if (cntFire > 0 && isTouch && isCooltimeProgress)
		{
			if (!isClayBroke)
			{
				_score.ResetCombo();
			}
			else
			{
				createSmoke(posClayObj);
				int cur_record	= updateScore(isClayBroke);
				UpdateLogSystem_ForOwner(cur_record);
			}

			UIDtrapMainMgmt.uiMain.setCombo(_score.Combo);

			UIDtrapMainMgmt.setData();

			// Returns the remaining bullets, which choose the animation below.
			cntFire	= _gstate.bullerIsAdd(-1);

			UIDtrapMainMgmt.showFireCnt(_gstate.getRemainedBullet());

			Util.Play_Vibrate();

			// 애니메이션.
			if (cntFire > 0)
			{
				_playerManager.SetAniStateType(AniStateType.PLAY_FIRE);
			}
			else
			{
				_playerManager.SetAniStateType(AniStateType.PLAY_EMPTY);
			}

			ReactionToMnd();

			// 발사 사운드.
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_CLAY_SHOOT, false);
		}
	}

	private void ResetToClayStartingPoint()
	{
	}

	private void createSmoke(Vector3 pos)
	{
		//add clay smoke
		GameObject smokeObj = (GameObject)Object.Instantiate((GameObject)Resources.Load("Prefabs/dtrap/clay_smoke", typeof(GameObject)));
		// Positioned only if the prefab was loaded and instantiated.
		if (smokeObj)
		{
			smokeObj.transform.position = pos;
		}
	}

	/// <summary>
	/// Adds the hit score, plus a 10-point bonus when combo plus one equals the total clays for the
	/// local line. For example, with 25 clays and a combo of 24 the bonus applies. It then stores
	/// the score for the set and shows it in the bottom bar under the current set.
	/// </summary>
	private int updateScore(bool isHit)
	{
		int score = _score.AddScore(isHit);
		int combo = _score.Combo;
		if (combo + 1 == _gstate.TotalCountForCaly(BaseGame.myLineNumber))
		{
			Debug.Log("perfect play!!");
			score += 10;
		}

		UIDtrapMainMgmt.showScoreCombo(score, combo);
		_gstate.setSetScore(BaseGame.myLineNumber, score);

		UIBottomInfoMgmt._bottomInfo.setSetScore(_gstate.nowSet, score); 

		return score;
	}

	//no use
	private void updateMovingCamera()
	{
	}

	private void resetCamMoving()
	{
		_camMoving.x = 0.0f;
		_camMoving.y = 0.0f;
	}

	/// <summary>
	/// Takes the neutral tilt from the simulator when it is active, from the device accelerometer
	/// on iPhone or Android, and otherwise from a fixed vector. It also recenters the HUD if the
	/// main UI exists.
	/// </summary>
	public void ResetCalibration()
	{
		if (_accelSimulator._isSimulater)
		{
			Vector3 vec = _accelSimulator.PopAccel();
			_accelemeter.resetCalibration(vec);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer ||
				 Application.platform == RuntimePlatform.Android)
		{
			_accelemeter.resetCalibration(Util.InputAcceleration());
		}
		else
		{
			Vector3 vec = new Vector3(0.7f, 0.0f, 0.9f);

			_accelemeter.resetCalibration(vec);
		}
		
		if (isMainGuiCreate)
		{
			UIDtrapMainMgmt.ResetHudPosition();
		}

		_cursor = Vector3.zero;
	}

	

	/// <summary>
	/// Joystick mode writes the computed box position; in tilt mode the tilt controller moves the
	/// axis itself, and the returned value is not applied.
	/// </summary>
	public void updateTargetBox()
	{
		Vector3 vecTarget = UIDtrapMainMgmt.getTargetLocalPosition();
		Vector3 vecCur = Update_Acceleration(vecTarget);		// 조이스틱 추가로 인한 Accel_Interface() 사용 안함.

		if (!_joystick.IsTilt())
		{
			UIDtrapMainMgmt.setTargetToLocalPosition(vecCur);
		}
	}

	public Vector3 Update_Acceleration(Vector3 vecTarget)
	{
		if (_joystick == null)
		{
			_joystick = GameObject.Find("joystick").GetComponent<Joystick>();
		}

		// Values above 1000 count only one tenth beyond 1000; the result is divided by 3900 and
		// clamped to 0.1 to 1. For example, 2000 gives 1100, then 0.282, so the joystick speed is
		// 0.2 + 0.0282 = 0.228.
		float stat_flx = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.FLX, BASE_VALUE.NUM);
		if (stat_flx > 1000.0f)
		{
			stat_flx = 1000.0f + (stat_flx - 1000) * 0.1f;
		}
		stat_flx /= 3900.0f;
		stat_flx = Mathf.Clamp(stat_flx, 0.1f, 1.0f);

		if (!_joystick.IsTilt())
		{
			float speed = 0.1f + (0.1f + 0.1f * stat_flx);
			Vector3 vecJoystick = _joystick.GetDirection();	// ( scriptJoystick.cs )
			vecTarget.x += vecJoystick.x * speed;
			vecTarget.y += vecJoystick.y * speed;
			vecTarget.z = 0.0f;
		}
		else
		{
			// Bound once the axis exists; if the axis is not found, binding is retried on the next
			// call.
			if (_tiltController._movingObject == null)
			{
				float speed = 0.2f + (0.2f + 0.2f * stat_flx);
				GameObject axis = UIDtrapMainMgmt.getAxis();
				if (axis != null)
				{
					_tiltController._movingObject = axis.transform;
					_tiltController._speed = speed * 26.0f;	// 쉐이더 속도 = speed * 26.0f 기본값.
				}
			}
			
			_tiltController.Update();
		}

		// The clamp limits the box to the aiming area in both modes.
		vecTarget.x = Mathf.Clamp(vecTarget.x, -13.88337f, 13.81097f);
		vecTarget.y = Mathf.Clamp(vecTarget.y, 0.6f, 8.7f);

		return vecTarget;
	}


	private void showGuideUI(string name, bool isShow)
	{
		if (isShow)
		{
			ObjectTools.panelBringInForward(name);
		}
		else
		{
			ObjectTools.panelDismissBack(name);
		}
	}

	// ------------------------------------------
	// UI반응을 위한 delegate추가.
	private void ui_AddDelegate(string _root, string _btn, EZInputDelegate dele)
	{
		GameObject obj_root = GameObject.Find(_root);
		GameObject obj_btn = ObjectTools.findChild(obj_root, _btn);

		ObjectTools.addBtnDelegate(obj_btn, dele);
	}

	private void ui_DelDelegate(string _root, string _btn, EZInputDelegate dele)
	{
		GameObject obj_root = GameObject.Find(_root);
		GameObject obj_btn = ObjectTools.findChild(obj_root, _btn);

		ObjectTools.removeBtnDelegate(obj_btn, dele);
	}

	/// <summary>
	/// del_Delegate removes the same root, button and delegate pairs, so the two lists must stay
	/// matched.
	/// </summary>
	public void add_Delegate()
	{
		ObjectTools.root_AddDelegate("UI_Player_intro_Prefab", "05_btn_next", btn_Ready_Delegator);
		ObjectTools.root_AddDelegate("UI_PlayerList_intro_Prefab", "07_btn_skip", btn_Playerview_Delegator);		// 선수목록에서 skip시 각 캐릭터 페이지로.
	}

	public void del_Delegate()
	{
		ObjectTools.root_DelDelegate("UI_Player_intro_Prefab", "05_btn_next", btn_Ready_Delegator);
		ObjectTools.root_DelDelegate("UI_PlayerList_intro_Prefab", "07_btn_skip", btn_Playerview_Delegator);		// 선수목록에서 skip시 각 캐릭터 페이지로.
	}

	public void btn_Playerview_Delegator(ref POINTER_INFO ptr)
	{
		// Acts only on release; it closes the player list and starts the per-player intro with a
		// start sound.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			ObjectTools.panelDismissBack("UI_PlayerList_intro_Prefab");
			setState(GGameState.INTRODUCE_EACH_PLAYER);

			BaseGame.sound.Play_Music(CM_SOUND.SFX_START_LINE01, false);
		}
	}

	public void btn_Ready_Delegator(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			ObjectTools.panelDismissBack("UI_Player_intro_Prefab");
			_main_camera.gameObject.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
			_actionCamera.StartMoving(CameraState.CAM_STATE_PLAY_1);
			// The players are positioned at once, while the MISSION state follows after 0.5 s.
			_dtrapMain.delayStateChange(GGameState.MISSION, 0.5f);		// touch시 위치.
			_playerManager.setPlayerPosition(GGameState.MISSION);
		}
	}

	/// <summary>
	/// Leaves the first delay unchanged, subtracts the ACC influence from the second and twice that
	/// from the third. For example, an influence of 0.5 turns {1, 3, 5.5} into {1, 2.5, 4.5}. The
	/// array needs at least three entries.
	/// </summary>
	public void ClaySpeedToACC(ref float[] delay)
	{
		float add_delay = _dtrapMain.getStatInfluence(BASE_STATE.ACC, 0);

		delay[1] -= add_delay;
		delay[2] -= (add_delay * 2);
	}

	/// <summary>
	/// The FLX influence takes the clay's default speed as input and returns the adjusted speed.
	/// </summary>
	public float SpeedToFLX(float speed)
	{
		float result_speed = _dtrapMain.getStatInfluence(BASE_STATE.FLX, speed);

		return result_speed;
	}

	/// <summary>
	/// Called after every valid shot, passing the MND influence to the UI reaction.
	/// </summary>
	public void ReactionToMnd()
	{
		float result_mnd = _dtrapMain.getStatInfluence(BASE_STATE.MND, 0);

		UIDtrapMainMgmt.Reaction(result_mnd);
	}
}
