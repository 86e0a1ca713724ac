/*
 * Runs one archery match: it finds its scene objects by name, keeps a state machine that moves the
 * match from player introductions through rounds and results to awards, and turns tilt or joystick
 * input into the aiming reticle's position. Update is called with the touch flag and runs the case
 * for the current state. Most cases switch straight to PROCESSING so they act only once, then
 * schedule the next state through the starter's delayed state change. Firing classifies the
 * wind-shifted aim point as ten ring, on the target or outside, and picks the arrow path and
 * camera shot from that. Scores go into shared BaseGame records, the per-player log systems and
 * the on-screen boards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ArcManager : UIPopupDelegate {
	ArcActionCamera			_actionCamera;
	
	Vector2					_goal_pos = Vector2.zero;

	Camera					_main_camera_clon;
	Camera					_main_camera;

	public					TARGET_TYPE				    _target_type;
	public 					ArcPlayerManager			_playerManager;
	Accelemeter 				_accelemeter;
	AudienceEffect				_audience_effect;
	ArcGameState				_gstate;
	BgControl					_bgControl;
	ArcTgs						_tgs;

	AccelSimulator				_accelSimulator;

	GameObject					_move_lr;
	GameObject					_move_ud;

	/// <summary>
	/// Order matters here: the accelerometer, simulator and HUD axis must be found before
	/// ResetCalibration runs, and players are loaded before their stay animations start.
	/// GameObject.Find returns null for a missing name, so GetComponent on it throws; only the
	/// player_N slots may be missing.
	/// </summary>
	public	ArcManager() {
		BaseGame.clearGameData();

		BaseGame.playerMaxCout		= 5;
		BaseGame.setNumber			= 0;
		BaseGame.gameIndex			= 8;
		
		_pos_clay_string			= new Transform[5];

		_camMoving					= new Vector2( 0.0f, 0.0f );

		_accelemeter				= new Accelemeter();
		_arrowlist					= new List<GameObject>();
		_gstate						= new ArcGameState();
		_playerManager				= new ArcPlayerManager();

		_isCensorOn					= false;

		_inputMgmt					= GameObject.Find("Input Mgmt").GetComponent<InputMgmt>();		
		_main_camera				= GameObject.Find("ArcAction Camera").GetComponent<Camera>();
		_main_camera_clon			= GameObject.Find("clon Camera").GetComponent<Camera>();
		_actionCamera				= GameObject.Find("ArcAction Camera").GetComponent<ArcActionCamera>();
		if(null == BaseGame.sound) BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();

		_bgControl					= GameObject.Find("Game_BackGround").GetComponent<BgControl>();

		_arcMain					= GameObject.Find("ArcStarter").GetComponent<ArcMain>();
		_audience_effect			= GameObject.Find("people").GetComponent<AudienceEffect>();
		_tgs						= GameObject.Find("ArcTgs").GetComponent<ArcTgs>();

		_accelSimulator				= GameObject.Find( "AccelSimulator" ).GetComponent<AccelSimulator>();
		honorPlatformObj			= GameObject.Find( "obj_honor_platform" );

		GameObject	alloc_arch_prefab	= GameObject.Find( "External_Arc_Object_Prefab" );
		GameObject  arrow_obj_prefab	= ObjectTools.findChild( alloc_arch_prefab, "arrow_prefab" );
		GameObject	arrow_ani_obj		= ObjectTools.findChild( arrow_obj_prefab, "obj_arc_arrow_Yup" );
		_playerManager.addArrowAnimationsEquip( arrow_ani_obj.gameObject );

		_arrow						= ObjectTools.findChild( arrow_obj_prefab, "arrow_prefab" );
		_objArrowStart				= GameObject.Find("arrow_start_pos");
		_objArrowEnd				= GameObject.Find("arrow_end_pos");
		_hud						= GameObject.Find("hud");
		_hud_axis					= GameObject.Find("hud_axis");
		_hud_ani					= ObjectTools.findChild(_hud_axis, "hud");
		_area_lt					= GameObject.Find("hud_area_lt");
		_area_rb					= GameObject.Find("hud_area_rb");

		if( Application.platform == RuntimePlatform.OSXEditor ) {
			_accelerat_speed			= 5.0f;
		} else {
			_accelerat_speed			= 5.0f;
		}

		// Fills slots 0-4 from objects named player_1 to player_5; a missing one leaves its slot
		// null.
		for( int x = 0 ; x < 5 ; x++ ) {
			GameObject _pos_player	= GameObject.Find("player_"+(x+1));
			if( null == _pos_player ) continue;

			_pos_clay_string[x]		= _pos_player.transform;
		};

		// The UI rectangle covers the whole screen, for example 1024x768 on a screen of that size.
		_ui_pos.x					= 0.0f;
		_ui_pos.y					= 0.0f;
		_ui_pos.width				= (float) Screen.width;
		_ui_pos.height				= (float) Screen.height;

		_playerManager.loadPlayers( true );
		for( int x = 0 ; x < BaseGame.humanObj.Length ; x++ ) {
			_playerManager.playStayAnimation( x, true );
		}

		ResetCalibration();

		// Hooks up the intro panel buttons that move the match on from the player list and the
		// player intro.
		add_Delegate();
		_hud_ani.animation.Play("hud");
	}
	
	public ArcPlayerManager getPlayerManager() {
		return _playerManager;
	}

	public ArcGameState getGameState() {
		return _gstate;
	}

	public GameObject getArrow() {
		return _arrow;
	}
	
	/// <summary>
	/// Reached from BEGINNING_START, which has just set PROCESSING; setting INTRODUCE here
	/// overrides that, so the intro case runs on the next Update.
	/// </summary>
	void Restart() {
		setState(GGameState.INTRODUCE);
		_gstate.gameInit();

		_tgs.Init();
		_bgControl.Init();

		BaseGame.setNumber						= 0;
		// Clears per-set records and totals for all playerMaxCout slots, so baseValues must hold
		// at least that many entries.
		for( int x = 0 ; x < BaseGame.playerMaxCout ; x++ ) {
			BaseGame.baseValues[x].set_record.Clear();
			BaseGame.baseValues[x].record		= 0;
		}

		ResetCalibration();
		_playerManager.Init_LogSystem();

		// The first Restart does the full player restart, hides the honor platform and resets both
		// reward flags; later ones only restart players.
		if(_bIsCharactor) {
			_playerManager.Restart( false );
		} else {
			_bIsCharactor							= true;
			_isCensorOn								= false;
			
			_playerManager.Restart( true );
			ShowHonorPlatform( false );
			Util.Init_GameReward( BaseGame.isSetReward );
			Util.Init_GameReward( BaseGame.isGameReward );
		}
	}

	/// <summary>
	/// Works only once: after the character flag is set, later calls return at once.
	/// </summary>
	protected void createAllPlayer() {
		if (_bIsCharactor) return;
		setState(GGameState.ROUND);
		_bIsCharactor = true;
	}

	/// <summary>
	/// Keeps the previous state in tmp_state, so each call overwrites the one older value.
	/// </summary>
	public void setState(GGameState state) {
		if( state == GGameState.FOUL ) {
			Debug.Log("GGameState.FOUL");
		}

		_gstate.tmp_state			= _gstate.state;
		_gstate.state				= state;
	}

	/// <summary>
	/// Returns until the game state exists, then steps the state machine and player animations
	/// before driving the HUD clip.
	/// </summary>
	public void Update( bool isTouch ) {
		if( _gstate == null ) return;

		UpdateGameState( isTouch );
		_playerManager.UpdateAni();

		AnimationState ani_state = _hud_ani.animation["hud"];
		if (ani_state != null)
		{			
			if( _hud_ani.animation.IsPlaying( "hud" ) == false ) {
				_hud_ani.animation.Play( "hud" );
			}

			// The HUD clip is scrubbed by the target timer instead of played freely: 10 s elapsed
			// gives normalizedTime 0.5, 20 s gives 1.0, and later times run past the clip's end.
			float time_play		= _tgs.GetElapseTime() / 20.0f;
			ani_state.normalizedTime = time_play;
		}
	}
	
	/// <summary>
	/// Each case runs once per Update for the current state. Most cases set PROCESSING first, which
	/// the default branch ignores, so their work is not repeated; the match then waits for a
	/// delayed state change or a button callback.
	/// </summary>
	void UpdateGameState( bool isTouch ) {
		switch( _gstate.state ) {
		case GGameState.EMPTY:
		case GGameState.RESTART:
			_playerManager.SetAniStateType( AniStateType.IDLE_EACH );
			for (int x = 0; x < BaseGame.humanObj.Length; x++) {
				BaseGame.humanObj[x]._equip.SetActiveRecursively( true );
			}

			setState( GGameState.BEGINNING_START );
			// Hides the honor platform if an earlier game's awards left it showing.
			if( honorPlatformObj.active ) honorPlatformObj.SetActiveRecursively( false );
			break;
		// Setting PROCESSING then calling Restart leaves the state at INTRODUCE, not PROCESSING.
		case GGameState.BEGINNING_START:
			_playerManager.setPlayerPosition( _gstate.state );
			setState( GGameState.PROCESSING );
			Restart();
			break;
		case GGameState.INTRODUCE:
			_playerManager.SetAniStateType( AniStateType.IDLE_ALL );
			_actionCamera.StartMoving( ArcCameraState.CS_INTRO_1 );
			setState( GGameState.PROCESSING );
			_audience_effect.set_update( true );
			_arcMain.delayStateChange( GGameState.INTRODUCE_ALL_PLAYER, 2.0f );
			break;
		case GGameState.INTRODUCE_ALL_PLAYER:
			setState( GGameState.PROCESSING );
			openPlayerList();
			break;
		case GGameState.INTRODUCE_EACH_PLAYER:
			_playerManager.SetAniStateType( AniStateType.IDLE_EACH );
			_playerManager.setPlayerPosition( _gstate.state );
			_actionCamera.StartMoving( ArcCameraState.CS_INTRO_USER );
			openHumanIntro();
			setState( GGameState.PROCESSING );
			break;
		case GGameState.MISSION:
			Debug.Log("MISSION");
			_playerManager.setPlayerPosition( GGameState.MISSION );
			setState( GGameState.MISSION_DISP );
			break;
		case GGameState.MISSION_DISP:
			Debug.Log("MISSION_DISP");
			setState( GGameState.PROCESSING );
			_arcMain.delayStateChange( GGameState.INTRODUCE_EVENTS, 1.0f );
			break;
		case GGameState.MISSION_HIDE:
			Debug.Log("MISSION_HIDE");
			setState( GGameState.PROCESSING );
			break;
		case GGameState.INTRODUCE_EVENTS:
			Debug.Log("INTRODUCE_EVENTS");
			setState( GGameState.PROCESSING );
			openGameIntroduce();
			_arcMain.delayStateChange( GGameState.ROUND, 2.0f );
			break;
		case GGameState.ROUND:
			_playerManager.setPlayerPosition( _gstate.state );
			setState( GGameState.PROCESSING );
			hideGameIntroduce();
			_arcMain.delayStateChange( GGameState.ROUND_START, 2.0f );
			break;
		case GGameState.ROUND_START:
			setState( GGameState.PROCESSING );
			// Each round starts with fresh wind and without the arrows left from the last round.
			ResetWindControls();

			_arcMain.DestoryArrowAll();

			_playerManager.setPlayerPosition( GGameState.ROUND_START );
			_audience_effect.set_update( false );
			
			ShowGuiController( true );
			openBottomInfoUI();
			openSetScoreNotify();
			// Picks consecutive sound enum entries by set: set 0 plays BG_ROUND_01 and set 1 plays
			// the entry after it.
			BaseGame.sound.Play_Sound( (CM_SOUND)CM_SOUND.BG_ROUND_01 + BaseGame.setNumber, false );

			resetCamMoving();
			_arcMain.delayStateChange( GGameState.ROUND_START_HIDE, 2.0f );
			break;
		case GGameState.ROUND_START_HIDE:
			setState( GGameState.PROCESSING );
			hideBottomInfoUI();
			// Only the first set goes through the ready/go prompts; later sets show the main UI
			// and go straight to shooting.
			if( BaseGame.setNumber == 0 ) {
				_arcMain.delayStateChange( GGameState.ROUND_READY, 1.0f );
			} else {
				showMainUI();
				_arcMain.delayStateChange( GGameState.ROUND_SHOT, 1.0f );
			}
			break;
		case GGameState.ROUND_READY:
			setState( GGameState.PROCESSING );
			ArcGuiManager arc_gui_ready		= _arcMain.getGuiManager();
			if(null != arc_gui_ready) arc_gui_ready.setRoundReady();
			BaseGame.sound.Play_Sound( CM_SOUND.VOICE_READY, false );
			break;
		case GGameState.ROUND_GO:
			setState( GGameState.PROCESSING );
			_arcMain.showMainUI();
			// The tilt guide is dismissed when tilt is on; the get-set guide is then shown,
			// subject to the guide setting.
			if(GameSaveLoad.instance.Get_Data().istilt) showGuideUI("guide_tilt_panel", false);
			ArcGuiManager arc_gui_go		= _arcMain.getGuiManager();
			if(null != arc_gui_go) arc_gui_go.setRoundGo();
			BaseGame.sound.Play_Sound( CM_SOUND.VOICE_GO, false );
			showGuideUI("guide_getset_panel", true);
			break;
		// Starts the input slider and enters ROUND_SIGHTING through SetStartPlay.
		case GGameState.ROUND_SHOT:
			_inputMgmt.PlaySlider();
			setState( GGameState.PROCESSING );
			SetStartPlay();
			break;
		// Has no state change, so it runs every frame: the reticle moves and the target timer
		// updates until firing, a foul or a timeout changes the state.
		case GGameState.ROUND_SIGHTING:
			updateMainGui();
			_tgs.UpdateTgs();
			break;
		case GGameState.ROUND_FIRE:
			break;
		case GGameState.ROUND_CLOSING:
			_tgs.EndTgs();
			setState( GGameState.PROCESSING );
			ShowGuiController( false );
			updateMainGui();
			break;
		// Does not set PROCESSING, so these calls repeat on every Update until the delayed change
		// to TOTAL_RESULT arrives.
		case GGameState.DISQUALIFY:
			Display_Util.Show_FontUI( "font_disqualify" );
			_actionCamera.StartMoving( ArcCameraState.CS_DISQUALIFY );
			Util.Check_RankRecord();
			_arcMain.delayStateChange( GGameState.TOTAL_RESULT, 1.0f );
			break;
		case GGameState.ROUND_RESULT:
			Debug.Log("ROUND_RESULT");
			setState( GGameState.PROCESSING );
			hideRankersUI();
			hideMainUIMgmt();
			BaseQuest.instance().ShowMission( false );
			_playerManager.HideAllPlayer();
			
			_arcMain.delayStateChange( GGameState.ROUND_START, 1.0f );
			break;
		case GGameState.ROUND_RESULT_SHOW:
			setState( GGameState.PROCESSING );
			openSetScoreNotify();
			BaseGame.sound.Play_Sound( (CM_SOUND)CM_SOUND.BG_ROUND_01 + BaseGame.setNumber, false );
			
			resetCamMoving();
			_arcMain.delayStateChange( GGameState.ROUND_RESULT_DISP_SCORE, 1.0f );
			break;
		case GGameState.ROUND_RESULT_DISP_SCORE:
			setState( GGameState.PROCESSING );
			Debug.Log( "round is result - set:" + BaseGame.setNumber );
			showMainUI();
			_arcMain.delayStateChange( GGameState.ROUND_SHOT, 1.0f );
			_arcMain.delayStartTimeCount( 1.0f );
			break;
		case GGameState.PERSON_RECORD:
			setState( GGameState.PROCESSING );
			BaseQuest.instance().ShowMission( false );
			hideRankersUI();
			hideMainUIMgmt();
			Util.Check_RankRecord();
			Util.Check_NewGameRocord();
			ObjectTools.Use_GameObj_Method( "UI_Player_end_Prefab", "setPlayerData" );

			_actionCamera.StartMoving( ArcCameraState.CS_STATE_PERSON_RECORD );
			_playerManager.SetAniStateType( AniStateType.PERSON_RECORD );
			break;
		// Needs at least three entries in BaseGame.ranking. First place stands at the platform
		// centre at height 1.00, second 1.5 units left at 0.79, third 1.5 units right at 0.60;
		// body and equipment get the same spot and all three face 180 degrees about Y.
		case GGameState.AWARDS_INIT:
			{
				setState( GGameState.PROCESSING );
				ShowHonorPlatform( true );
				Display_Util.Set_RewardFlag();
				ObjectTools.Use_GameObj_Method( "UI_Player_rewarding_Prefab", "start_RewardingmoveAni" );

				Vector3 obj_pos				= honorPlatformObj.GetComponent<Transform>().position;
				for( int x = 0 ; x < 3 ; x++ ) {
					_playerManager.View_Character( true, BaseGame.ranking[x] );
					_playerManager.Set_AwardAnimation( x, BaseGame.ranking[x] );
					BaseGame.humanObj[BaseGame.ranking[x]]._body.transform.rotation	= Quaternion.Euler( 0.0f, 180.0f, 0.0f );
				}
				
				BaseGame.humanObj[BaseGame.ranking[0]]._body.transform.position	= new Vector3( obj_pos.x, 1.00f, obj_pos.z );
				BaseGame.humanObj[BaseGame.ranking[1]]._body.transform.position	= new Vector3( obj_pos.x - 1.5f, 0.79f, obj_pos.z );
				BaseGame.humanObj[BaseGame.ranking[2]]._body.transform.position	= new Vector3( obj_pos.x + 1.5f, 0.60f, obj_pos.z );

				BaseGame.humanObj[BaseGame.ranking[0]]._equip.transform.position= new Vector3( obj_pos.x, 1.00f, obj_pos.z );
				BaseGame.humanObj[BaseGame.ranking[1]]._equip.transform.position= new Vector3( obj_pos.x - 1.5f, 0.79f, obj_pos.z );
				BaseGame.humanObj[BaseGame.ranking[2]]._equip.transform.position= new Vector3( obj_pos.x + 1.5f, 0.60f, obj_pos.z );

				BaseGame.sound.Play_Sound( CM_SOUND.BG_OLYMPIC_EVENT, false );
				_actionCamera.StartMoving( ArcCameraState.CS_STATE_AWARD_1 );
				_playerManager.SetAniStateType( AniStateType.AWARD );
			}
			break;
		case GGameState.NEW_RECORD:
			setState( GGameState.PROCESSING );
			ObjectTools.Use_GameObj_Method( "UI_Rankers_Prefab", "stop_moveAni" );
			ObjectTools.Use_GameObj_Method( "UI_SetRecord_Prefab", "stop_moveAni" );
			ObjectTools.Use_GameObj_Method( "UI_RewardsPopup_Prefab", "Set_RewardStarType" );
			break;
		case GGameState.TOTAL_RESULT:
			setState( GGameState.PROCESSING );
			hideMainUIMgmt();
			
			_arcMain.delayStateChange( GGameState.TOTAL_RESULT_SHOW, 1.0f );

			_playerManager.SetAniStateType( AniStateType.RESULT );

			Util.Check_RankRecord();

			_actionCamera.StartMoving( ArcCameraState.CS_STATE_RECORD_1 );
			_bgControl.Init();
			
			_playerManager._logSystem[BaseGame.myLineNumber].SaveData();
			break;
		case GGameState.TOTAL_RESULT_SHOW:
			setState( GGameState.PROCESSING );
			openResultListView();
			_arcMain.delayStateChange( GGameState.TOTAL_RESULT_DISP_SCORE, 1.0f );
			break;
		case GGameState.TOTAL_RESULT_DISP_SCORE:
			break;
		// Runs on every Update while in this state, so the stat view is refreshed each frame.
		case GGameState.TOTAL_RESULT_DISP_STAT:
			openResultStat();
			_arcMain.updateResultStat();
			break;
		case GGameState.ABILITY_INIT:
			openAbillityView();
			setState(GGameState.ABILITY_START);
			_playerManager.SetAniStateType( AniStateType.ABILITY );
			break;
		case GGameState.ABILITY_START:
			break;
		// Only a timeout scores the shot; both cases then use up the shot through ArcGame.Fire
		// without creating an arrow, update the arrow count and play the miss camera and
		// animation.
		case GGameState.FOUL:
		case GGameState.TIMEOUT:
			if( _gstate.state == GGameState.TIMEOUT ) {
				UpdateScore();
				BaseGame.sound.Play_Sound( CM_SOUND.SFX_AUDIENCE_3RD, false );
			}

			setState(GGameState.PROCESSING);
			hideMainUI();
			ShowGuiController( false );
			ShowHud( false );
			showGuideUI("guide_getset_panel", false);
			_inputMgmt.StopSlider();

			ArcGame.Fire();
			UIArcMainMgmt.SetArrowCnt( ArcGame.getSetRemainedArrow() );
			_actionCamera.StartMoving( ArcCameraState.CS_MISS );
			_playerManager.SetAniStateType(AniStateType.MISTAKE);
			Display_Util.Show_FontUI( "font_miss_arc" );
			break;
		case GGameState.PROCESSING:
		default:
			break;
		}
	}

	/// <summary>
	/// Starts the shot timer whose elapsed time also scrubs the HUD clip in Update.
	/// </summary>
	public void StartTimeCount() {
		_tgs.StartTgs();
	}
	
	void ResetWindControls() {
		_bgControl.ResetWind();
		if(isMainGuiCreate) UIArcMainMgmt.ResetWind();
	}
	
	void SetStartPlay() {
		setState(GGameState.ROUND_SIGHTING);
	}

	/// <summary>
	/// Counts down the shared counter that NextTurn checks; the main UI position resets only once
	/// it reaches zero or below.
	/// </summary>
	public void ResetTurn() {
		_isClayCount--;
		if (_isClayCount > 0) return;
		if(isMainGuiCreate) UIArcMainMgmt.ResetPosition();
	}

	/// <summary>
	/// Does nothing while the counter is above zero. Otherwise the game state decides whether the
	/// set continues, moves to the next set, or ends the game, each through ROUND_CLOSING or a
	/// delayed state.
	/// </summary>
	public void NextTurn() {
		if (_isClayCount <= 0) {
			ResetWindControls();
			ARC_RET_NEXTSET isNextSet	= _gstate.IsNextSet();
			
			switch( isNextSet ) {
			case ARC_RET_NEXTSET.RET_IS_CONTINUE:
				_arcMain.delayStateChange( GGameState.ROUND_SHOT, 1.0f );
				_arcMain.delayStartTimeCount( 1.0f );
				break;
			case ARC_RET_NEXTSET.RET_NEXT_IS_SET:
				setState(GGameState.ROUND_CLOSING);
				
				_arcMain.delayStateChange( GGameState.ROUND_RESULT, 2.0f );
				break;
			case ARC_RET_NEXTSET.RET_END_GAME_SET:
				setState( GGameState.ROUND_CLOSING );
				_arcMain.delayStateChange( GGameState.PERSON_RECORD, 2.0f );
				break;
			}
		}
	}

	public void singlePlayer(bool isSingle) {
		_playerManager.singlePlayer( isSingle );
	}

	public void showMainUI() {
		openRankersUI();
		openMainUIMgmt();
		BaseQuest.instance().ShowMission( true );
	}
	
	private void hideMainUI() {
		hideRankersUI();
		hideMainUIMgmt();
	}

	public void updateMainGui() {
		if(!isMainGuiCreate) return;

		updateTargetBox();
		UIArcMainMgmt.Update();
	}

	/// <summary>
	/// Refreshes the boards, then advances the NPC logs before adding the player's score for the
	/// current set.
	/// </summary>
	public void UpdateScore() {
		UIBottomInfoMgmt.UpdateToData();
		UIArcMainMgmt.setData();
		Debug.Log( "total score = " + ArcGame.getTotalScore() );
	
		UpdateLogSystem_ForNPC();
		
		int _current			= ArcGame.getScore( BaseGame.setNumber );
		UpdateLogSystem_ForOwner( _current );

		// In game mode 1 the crowd sound depends on the shot score: 0-6 plays the third-place
		// cheer, 7-8 a clap, and any other value, including 9 or more or a negative score, the
		// first-place cheer.
		if( BaseGame.gameMode == 1 ) {
			if( 0 <= _current && _current <= 6 ) {
				BaseGame.sound.Play_OneShot( CM_SOUND.SFX_AUDIENCE_3RD );
			} else if( 7 <= _current && _current <= 8 ) {
				BaseGame.sound.Play_OneShot( CM_SOUND.SFX_AUDIENCE_CLAP );
			} else {
				BaseGame.sound.Play_OneShot( CM_SOUND.SFX_AUDIENCE_1ST );
			}
		}
	}


	void resetCamMoving() {
		_camMoving.x		= 0.0f;
		_camMoving.y		= 0.0f;
	}
	
	/// <summary>
	/// The saved guide setting overrides the request: with guides off, the panel is always
	/// dismissed.
	/// </summary>
	public void showGuideUI( string name, bool isShow ) {
		if(!GameSaveLoad.instance.Get_Data().isguide) isShow = false;
		if( isShow ) ObjectTools.panelBringInForward( name );
		else ObjectTools.panelDismissBack( name );
	}
	
	/// <summary>
	/// Sets ROUND_FIRE, which UpdateGameState leaves idle, so sighting stops before the arrow is
	/// made; the arrow count shown comes from ArcGame after Fire.
	/// </summary>
	public void StartFireArrow() {
		_tgs.SetTgs( ArcTgs.TARGET_STATUS.TGS_FIRE );
		setState( GGameState.ROUND_FIRE );

		CreateArrow();

		BaseGame.sound.Play_Sound( CM_SOUND.SFX_ARC_SHOOT, false );

		ArcGame.Fire();
		UIArcMainMgmt.SetArrowCnt( ArcGame.getSetRemainedArrow() );
	}
	
	/// <summary>
	/// Reads the reticle's local x,y, shifts it by the wind through ArcGame, and sorts the result.
	/// The ten-ring test comes before the rectangle test, so a point inside both counts as ten.
	/// Outside points are split by side, with x exactly 0 counted as left, and trigger the miss
	/// display.
	/// </summary>
	public void CalcPositionToGoal() {
		Vector2 default_value	= new Vector2( (float)_hud_axis.transform.localPosition.x, (float)_hud_axis.transform.localPosition.y );
		
		_goal_pos				= ArcGame.GetImpactOfWind( default_value.x, default_value.y );
		if( null == _move_lr || null == _move_ud ) _target_type	= TARGET_TYPE.TARGET_LEFT;

		if( IsTenTarget( _goal_pos ) ) {
			_target_type		= TARGET_TYPE.TARGET_TEN;
		} else if( IsTargetBoarder( _goal_pos ) ) {
			_target_type		= TARGET_TYPE.TARGET_LEFT;
		} else {
			if( _goal_pos.x <= 0.0f ) _target_type = TARGET_TYPE.TARGET_OUTSIDE_LEFT;
			else _target_type	= TARGET_TYPE.TARGET_OUTSIDE_RIGHT;

			ShowHud( false );
			_arcMain.Corutine_ShowMiss();
		}
	}

	/// <summary>
	/// The rectangle spans x from -0.995 to 0.995 and y from 0.715 to about 2.69; Rect.Contains
	/// uses only x and y and excludes the max edges. For example (0.5, 1.0) is inside and (1.0,
	/// 1.0) is outside.
	/// </summary>
	public bool IsTargetBoarder( Vector3 pos ) {
		const float boarderX				= 1.99f;
		const float boarderY				= 1.9750001f;
		const float	PosX					= 0.0f - (1.99f/2.0f) ;
		const float PosY					= 0.715f;

		Rect combatArea						= new Rect(PosX,PosY,boarderX,boarderY);
		if( combatArea.Contains(pos) ) return true;
		return false;
	}


	/// <summary>
	/// A circle of radius 0.1746 around (0.0027, 1.695), ignoring z. For example (0.1, 1.8) gives
	/// dx 0.0973 and dy 0.105, a distance of about 0.143, so it counts as ten.
	/// </summary>
	public bool IsTenTarget( Vector3 pos ) {
		const float _ten_radius				= 0.1746f;
		Vector2 _base						= new Vector2(0.0027f,   1.695f);
		float   _pos_distX					= Mathf.Abs( _base.x - pos.x );
		float	_pos_distY					= Mathf.Abs( _base.y - pos.y );
		float	_length						= Mathf.Sqrt( (_pos_distX*_pos_distX) + (_pos_distY*_pos_distY) );

		if( _length <= _ten_radius ) return true;	
		return false;
	}
	
	/// <summary>
	/// The arrow is spawned at the middle position and then moved to (0,1,0) and turned 270 degrees
	/// about X. Its child movers are found before CalcPositionToGoal, which checks them. The target
	/// type and goal must be set before CreatPath. If the prefab has no obj_arrow_move, the
	/// instance stays in the scene but is neither launched nor listed.
	/// </summary>
	public void CreateArrow() {
		ExternalValueMgmt _ext	= _arcMain.getExternalValueMgmt();

		GameObject _go			= UnityEngine.Object.Instantiate( _arrow, _ext.clay_middle_pos, Quaternion.identity ) as GameObject;
		_go.transform.position	= new Vector3( 0.0f, 1.0f, 0.0f );
		_go.transform.Rotate( 270.0f, 0.0f, 0.0f );

		_move_lr				= ObjectTools.findChild( _go, "Move_LeftRight" );
		_move_ud				= ObjectTools.findChild( _go, "Move_UpDown" );

		obj_arrow_move obj_moving	= _go.GetComponent<obj_arrow_move>();
		if( null == obj_moving ) return;
		
		// Casting to int truncates the middle position, so 1.7 becomes 1.
		obj_moving.SetMiddlePos( (int)_ext.clay_middle_pos.x, (int)_ext.clay_middle_pos.y );
		float _speed			= _ext.fire_speed;

		Debug.Log ("speed = " + _speed);

		CalcPositionToGoal();
		obj_moving.CreatPath( _target_type, _goal_pos );
		
		if (this._target_type == TARGET_TYPE.TARGET_TEN) {
			this._actionCamera.StartMoving(ArcCameraState.CS_FOLLOW_X10_1);
		} else if (this._target_type == TARGET_TYPE.TARGET_LEFT || this._target_type == TARGET_TYPE.TARGET_RIGHT) {
			this._actionCamera.StartMoving(ArcCameraState.CS_FOLLOW_1);
		} else {
			this._actionCamera.StartMoving(ArcCameraState.CS_FOLLOW_OUTSIDE);
		}

		_playerManager.SetAniStateType( AniStateType.PLAY_FIRE );
		
		obj_moving.SetPosition( _objArrowStart.transform, _hud_axis.transform, _objArrowEnd.transform );
		obj_moving.SetSpeed( _speed );

		Debug.Log ("Distance : " + ( _objArrowEnd.transform.position.z - _objArrowStart.transform.position.z  ) );
		Debug.Log ("Speed : " + _speed );
		Debug.Log ("Speed2 : " + ( _objArrowEnd.transform.position.z - _objArrowStart.transform.position.z ) * _speed );

		obj_moving.goArrow();
		_arrowlist.Add(_go);
	}
	
	/// <summary>
	/// Returns the newest arrow, or null when none were made or the last one has been destroyed,
	/// since a destroyed Unity object compares equal to null.
	/// </summary>
	public Transform GetArrowObject() {
		int cnt							= _arrowlist.Count;
		if( cnt <= 0 ) return null;

		if( null == _arrowlist[cnt-1] ) return null;
		
		return _arrowlist[cnt-1].transform;
	}

	/// <summary>
	/// Only a pause: Update restarts the HUD clip on its next call when it is not playing.
	/// </summary>
	public void StartHudAnimation() {
		_hud_ani.animation.Stop("hud");
	}
	
	
	public void add_Delegate() {
		ObjectTools.root_AddDelegate ("UI_Player_intro_Prefab",		"05_btn_next",		new EZInputDelegate(btn_Ready_Delegator));
		ObjectTools.root_AddDelegate ("UI_PlayerList_intro_Prefab",	"07_btn_skip",		new EZInputDelegate(btn_Playerview_Delegator));
	}
	
	public void del_Delegate() {
		ObjectTools.root_DelDelegate ("UI_Player_intro_Prefab",		"05_btn_skip",		new EZInputDelegate(btn_Ready_Delegator));
		ObjectTools.root_DelDelegate ("UI_PlayerList_intro_Prefab",	"07_btn_skip",		new EZInputDelegate(btn_Playerview_Delegator));
	}

	/// <summary>
	/// On tap, closes the player list and moves to the per-player intro.
	/// </summary>
	public void btn_Playerview_Delegator(ref POINTER_INFO ptr) {
		if( POINTER_INFO.INPUT_EVENT.TAP == ptr.evt ) {
			ObjectTools.panelDismissBack( "UI_PlayerList_intro_Prefab" );
			setState( GGameState.INTRODUCE_EACH_PLAYER );
			BaseGame.sound.Play_Music( CM_SOUND.SFX_START_LINE01, false );
		}
	}

	/// <summary>
	/// On tap, closes the intro, points the camera at the play view and schedules MISSION after
	/// half a second.
	/// </summary>
	public void btn_Ready_Delegator(ref POINTER_INFO ptr) {
		if( POINTER_INFO.INPUT_EVENT.TAP == ptr.evt ) {
			ObjectTools.panelDismissBack( "UI_Player_intro_Prefab" );

			_main_camera.gameObject.transform.rotation			= new Quaternion( 0.0f, 0.0f, 0.0f, 0.0f );

			_actionCamera.StartMoving( ArcCameraState.CS_PLAY_1 );
			_arcMain.delayStateChange( GGameState.MISSION, 0.5f );
		}
	}

	public void btn_Ability_Delegator(ref POINTER_INFO ptr) {
		if( POINTER_INFO.INPUT_EVENT.TAP == ptr.evt ) {
			ObjectTools.panelDismissBack( "UI_PlayerList_Result_Prefab" );
			setState( GGameState.ABILITY_INIT );
		}
	}
	
	public void btn_Result_Delegator(ref POINTER_INFO ptr) {
		if( POINTER_INFO.INPUT_EVENT.TAP == ptr.evt ) {
			ObjectTools.panelDismissBack( "UI_Player_ability_Prefab" );
			setState( GGameState.TOTAL_RESULT );
		}
	}

	/// <summary>
	/// Closes the ability panel if the global game state is in the ability range, otherwise the
	/// results list. EMPTY then leads through BEGINNING_START to Restart on the next updates.
	/// </summary>
	public void btn_Retrywait_Delegator(ref POINTER_INFO ptr) {
		if( POINTER_INFO.INPUT_EVENT.TAP == ptr.evt ) {
			if(Game_Data.state >= GAME_STATE.ABILITY_INIT && Game_Data.state <= GAME_STATE.ABILITY_END ) {
				ObjectTools.panelDismissBack( "UI_Player_ability_Prefab" );
			}
			else {
				ObjectTools.panelDismissBack( "UI_PlayerList_Result_Prefab" );
			}
			
			setState( GGameState.EMPTY );
		}
	}
	
	/// <summary>
	/// Removes the intro button delegates before leaving for the main menu.
	/// </summary>
	public void btn_Menu_Delegator(ref POINTER_INFO ptr) {
		if( POINTER_INFO.INPUT_EVENT.TAP == ptr.evt ) {
			del_Delegate();
			Util.Set_LoadLevel( "menu_main" );
		}
	}
	
	public void ChangedIntoroduceAllPlayer() {
		setState(GGameState.INTRODUCE_ALL_PLAYER);
	}

	/// <summary>
	/// Adds each other player's logged value at the shared log cursor to their total; a null log
	/// adds 0. The cursor moves once per call, so each scored shot moves every NPC one step.
	/// </summary>
	private void UpdateLogSystem_ForNPC() {
		for( int x = 0 ; x < BaseGame.playerMaxCout ; x++ ) {
			if( BaseGame.myLineNumber == x ) continue;
			int _value					= 0;
			if( null != _playerManager._logSystem[x] ) {
				_value					= (int)(_playerManager._logSystem[x].Get_Value( _playerManager._log_count ));
			}
			
			BaseGame.baseValues[x].record += _value;
		}
		_playerManager._log_count++;
	}
	
	/// <summary>
	/// Records the score as a set event in the player's log, then adds it to both the log total and
	/// the shared record before the rankers list is rebuilt.
	/// </summary>
	private void UpdateLogSystem_ForOwner( int _current ) {
		int _me					= BaseGame.myLineNumber;
		if( BaseGame.myLineNumber == _me ) {
			if( null != _playerManager._logSystem[_me] ) {
				_playerManager._logSystem[_me].Set_Event( BaseGame.setNumber, (byte)HistoryRecode.NUMERIC_SCORE, _current );
			}
		}

		if( null != _playerManager._logSystem[_me] ) {
			_playerManager._logSystem[_me].Log_Record	+= _current;
		}
		
		BaseGame.baseValues[_me].record += _current;

		// 리스트 갱신
		hideRankersUI();
		openRankersUI();
		
		// 점수를 메뉴판에 반영.
		UIArcMainMgmt.SetRecord();
	}
	
	private void UpdateLogSystem_AddSetRecord() {
		for( int x = 0 ; x < BaseGame.playerMaxCout ; x++ ) {
			int _record					= 0;
			if( BaseGame.setNumber == 0 ) {
				_record					= BaseGame.record[x];
				BaseGame.baseValues[x].set_record.Add( _record );
			} else {
				for( int y = 0 ; y < BaseGame.setNumber - 1 ; y++ ) {
					_record				+= BaseGame.baseValues[y].set_record[y];
				}
				
				BaseGame.baseValues[x].set_record.Add( _record );
			}
		};
	}
	
	/// <summary>
	/// The slider's flag is inverted: showing the controller means passing false to HideSlider.
	/// </summary>
	public void ShowGuiController( bool isShow ) {
		_actionCamera._InputMgmt.HideSlider( !isShow );
	}
	
	public void ResetHudPosition() {
		// Puts the reticle back at the centre, keeping its depth of 68 units.
		if( _hud_axis ) _hud_axis.transform.localPosition	= new Vector3( 0.0f, 0.0f, 68.0f );
	}
	
	/// <summary>
	/// Only direct children's renderers are switched, and the objects stay active, so
	/// updateTargetBox keeps moving the hidden reticle.
	/// </summary>
	public void ShowHud( bool isShow ) {
		for( int x = 0 ; x < _hud.transform.GetChildCount() ; x++ ) {
			Renderer render		= _hud.transform.GetChild( x ).GetComponent<Renderer>();

			if(null != render) {
				render.enabled	= isShow;
			}
		}
	}

	/// <summary>
	/// The simulator wins over the device, then iPhone and Android read the real accelerometer;
	/// other platforms use (0.7, 0, 0.9). It also recentres the reticle and clears the cursor.
	/// </summary>
	public void ResetCalibration() {
		if (_accelSimulator._isSimulater) {
			_accelemeter.resetCalibration(_accelSimulator.PopAccel());
		} else if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ) {
			_accelemeter.resetCalibration( Util.InputAcceleration() );
		} else { 
			Vector3 defaultAccelerometer	= new Vector3( 0.7f, 0.0f, 0.9f );
			_accelemeter.resetCalibration( defaultAccelerometer );
		}
		
		ResetHudPosition();
		_cursor					= Vector3.zero;
	}
	
	public Vector3 getTargetToMiddlePosition() {
		// Gives the reticle's screen position as seen by the clone camera.
		return _main_camera_clon.WorldToScreenPoint( _hud_axis.transform.position );
	}

	/// <summary>
	/// Skips when the HUD object is inactive. The shake is scaled to 30% and added after
	/// Update_Acceleration clamps, so the final position can lie slightly outside the clamp range;
	/// the depth is kept from the current position.
	/// </summary>
	public void updateTargetBox() {
		if(!_hud.active) return;
		
		Vector3 _accel			= Update_Acceleration( _hud_axis.transform.localPosition );
		Vector2 _shaking		= _tgs.GetShaking();
		_shaking				= 0.3f * _shaking;
		_accel.x				+= _shaking.x;
		_accel.y				+= _shaking.y;
		_accel.z				= _hud_axis.transform.localPosition.z;
		
		_hud_axis.transform.localPosition	= _accel;
	}

	/// <summary>
	/// The gain is the stat times 0.01 plus 0.2, so a stat of 50 gives 0.7. With the joystick, a
	/// direction of (1,0) moves x by 0.18 * 0.7 = 0.126.
	/// </summary>
	public Vector3 Update_Acceleration( Vector3 vecTarget ) {
		float tmp_acc = _arcMain.GetAccStat() * 0.01f;
		if(!_joystick) _joystick = GameObject.Find("joystick").GetComponent<Joystick>();

		if(!_joystick.IsTilt()) {
			tmp_acc += 0.2f;
			Vector3 vDir = 0.18f * _joystick.GetDirection() ;

			vecTarget.x += (vDir.x * tmp_acc);
			vecTarget.y += (vDir.y * tmp_acc);
			vecTarget.z = 0.0f;
		}
		else {
			tmp_acc += 0.2f;
			// A high-pass step: tmp2 becomes 0.9 times the change since the last filtered reading,
			// so a steady tilt adds nothing and only changes move the reticle.
			Vector3 tmp1 = _lowPassFilter.LowPassFilterAccelerometer(Util.InputAcceleration());
			Vector3 tmp2 = 0.1f * tmp1 + 0.9f * _lastAcceleration;
			tmp2 = tmp1 - tmp2;
			Vector3 tmp3 = Vector3.zero;
			// Swaps the axes so device y drives screen x and device x drives screen y, then scales
			// by 100 before subtracting.
			tmp3.x = -tmp2.y;
			tmp3.y = tmp2.x;
			tmp3 *= 100.0f;
			vecTarget.x -= (tmp3.x * tmp_acc);
			vecTarget.y -= (tmp3.y * tmp_acc);
			_lastAcceleration = tmp1;			
		}

		// Keeps the reticle in x -2.5..2.5 and y 0.5..2.9.
		vecTarget.x = Mathf.Clamp(vecTarget.x, -2.5f, 2.5f);
		vecTarget.y = Mathf.Clamp(vecTarget.y, 0.5f, 2.9f);

		return vecTarget;
	}

	private GameObject			_objArrowStart;
	private GameObject			_objArrowEnd;

	private Transform[]			_pos_clay_string;

	private GameObject			_area_lt;
	private GameObject			_area_rb;
	
	/// <summary>
	/// False until the first Restart; after that Restart skips the full player setup.
	/// </summary>
	private bool				_bIsCharactor;
	
	/// <summary>
	/// Counter shared by ResetTurn and NextTurn; NextTurn only advances when it is zero or below.
	/// </summary>
	private int					_isClayCount;

	private GameObject			_arrow;
	/// <summary>
	/// Every launched arrow in firing order; GetArrowObject reads the last entry.
	/// </summary>
	public List<GameObject>		_arrowlist;
	
	private GameObject			_hud;
	private GameObject			_hud_axis;
	private GameObject			_hud_ani;

	public Rect					_ui_pos;

	private float				_accelerat_speed;
	
	private Vector2				_camMoving;

	public bool					_isCensorOn;

	private Vector3				_cursor;

	private InputMgmt			_inputMgmt;

	public bool 				isCollWall;
	
	/// <summary>
	/// Found the first time Update_Acceleration runs and kept after that.
	/// </summary>
	private Joystick 				_joystick = null;

	/// <summary>
	/// Last filtered accelerometer reading, kept between frames so tilt aiming reacts to change
	/// rather than steady tilt.
	/// </summary>
	private Vector3				_lastAcceleration	= Vector3.zero;
	private LowPassFilter		_lowPassFilter		= new LowPassFilter();
}
