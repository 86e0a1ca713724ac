/*
 * Drives the kayak event as a per-frame state machine. The constructor looks up scene components
 * by name, resets the shared BaseGame data and takes a first sensor calibration. After that,
 * Update runs one state step and then updates player animation. Most states do one-shot work
 * (camera moves, UI panels, sounds, player placement) and immediately switch to PROCESSING so that
 * work runs once; the next state arrives later through KayakMain.delayStateChange, the button
 * delegates, or public calls such as SetRoundFire and Finish. While racing, tilt input or the
 * control stick fills _accel_data, which other code reads through GetAccelData, CalcPtichToTime
 * and GetFowardSpeed.
 */
using UnityEngine;


/// <summary>
/// 카약 게임의 움직임을 관장한다.
/// 움직임
///   1. 카메라 시점 움직임을 관장한다.
///   2. 게임시작 움직임을 관장한다.
/// </summary>
public class KayakManager : UIPopupDelegate 
{
    /// <summary>
    /// Indexes _audience_effect; MAX doubles as the array length, so there are two crowd effects,
    /// START and END, toggled together by SetAudienceEffect.
    /// </summary>
    private enum Audience
    {
        START       = 0,

        END         = 1,

        MAX
    };

	/// <summary>
	/// Public, but the constructor overwrites it with the component found on the "KayakAction
	/// Camera" object.
	/// </summary>
	public KayakActionCamera _actionCamera                      = null;
        
    private GameObject _arrow                                   = null;
    private Camera _main_camera                                 = null;
    private Accelemeter _accelemeter                            = null;    
    private AudienceEffect[] _audience_effect                   = null;
    private AccelemeterMgmt _accelemeterMgmt                    = null;
    /// <summary>
    /// Starts at EMPTY, so the first UpdateGameState call runs the reset branch and begins the
    /// whole intro sequence.
    /// </summary>
    private GGameState _gstate                                = GGameState.EMPTY;
    private AccelSimulator _accelSimulator                      = null; // 가속도 시뮬레이터.

    private KayakTimer _kayakTimer          = null;
    public KayakBgControl _bgControl        = null;
    private ControlStick _control_stick     = null;

    /// <summary>
    /// Stays false until the first Restart; that first call passes true to
    /// KayakPlayerManager.Restart and every later call passes false. createAllPlayer also checks
    /// and sets it.
    /// </summary>
    private bool _bIsCharactor              = false;

    /// <summary>
    /// External 카약 오브젝트
    /// </summary>
    private GameObject _external_kayak      = null;
    private GameObject _external_kayak_obj_prefab = null;

    /// <summary>
    /// Filled with the full screen size in the constructor, using Screen.width and Screen.height at
    /// construction time.
    /// </summary>
    public Rect ui_pos;
    
    /// <summary>
    /// 카메라의 이동좌표
    /// </summary>
    private Vector2 _camMoving              = new Vector2();

    /// <summary>
    /// items 플레이어 매니저.
    /// </summary>
    public KayakPlayerManager _playerManager  = null;
    /// <summary>
    /// Set per stage: _IDLE_1 on reset, _READY_1 during the single-player intro, and _ROW_LEFT_1
    /// when setStartPlay starts the run.
    /// </summary>
    public K_Motion _motion                 = K_Motion._EMPTY;
    private AccelData _accel_data           = new AccelData();

    private bool isDebug                    = false;

    // Flow 속도 체크
    private FlowSpeed[] _FlowSpeeds         = null;

    // 충돌검사 PATH
    private CollisionPath_Cam _CollisionPath = null;

    // 게이트생성
    private KayakMakeGate _MakeGate         = null;

	// 기록 등수체킹
	private cm_rankers _rankers				= null;

    /// <summary>
    /// Every lookup uses GameObject.Find with a fixed name, so each named object must exist in the
    /// scene. A missing one makes GetComponent fail on null with a NullReferenceException. The
    /// order matters at the end: _accelemeter and _accelSimulator must be assigned before
    /// ResetCalibration runs, and the delegates are registered only once the managers exist.
    /// </summary>
    public KayakManager()
	{
		_main_camera = GameObject.Find( "KayakAction Camera" ).GetComponent< Camera >();
        _actionCamera = GameObject.Find( "KayakAction Camera" ).GetComponent<KayakActionCamera>();
        _accelSimulator = GameObject.Find( "AccelSimulator" ).GetComponent<AccelSimulator>();

        if( BaseGame.sound == null )
        {
            BaseGame.sound = GameObject.Find( "Sound_mgmt" ).GetComponent<cm_sound>();
        }

        _accelemeterMgmt = GameObject.Find( "AccelemeterMgmt" ).GetComponent<AccelemeterMgmt>();
        honorPlatformObj = GameObject.Find( "obj_honor_platform" );
        _kayakMain = GameObject.Find( "KayakStarter" ).GetComponent<KayakMain>();

        _kayakTimer                             = GameObject.Find( "KayakControl" ).GetComponent<KayakTimer>();
        _bgControl                              = GameObject.Find( "Game_BackGround" ).GetComponent<KayakBgControl>();
        _control_stick                          = GameObject.Find( "control_stick" ).GetComponent<ControlStick>();
        // Sized by Audience.MAX, which is 2, so the loop below must supply exactly two object
        // names.
        _audience_effect                        = new AudienceEffect[ (uint)Audience.MAX ];

        // 관중 이펙트.
        string[] audience = { "Plane012", "Plane015" };
	    // The enum index pairs with the name array: index 0 (START) takes "Plane012" and index 1
	    // (END) takes "Plane015".
	    for( int i = 0 ; i < (uint)Audience.MAX; i++ )
	    {
              _audience_effect[ i ] = GameObject.Find( audience[i] ).GetComponent<AudienceEffect>();
	    }

        // ---
        // Kayak 오브젝트.
        // ---
        GameObject obj_kayak_prefab = GameObject.Find( "External_Kayak_Object_Prefab" );
        // The arrow is a child of the External_Kayak_Object_Prefab object and is handed out
        // through getArrow.
        _arrow          = ObjectTools.findChild( obj_kayak_prefab, "obj_kayak_arrow" );


        _FlowSpeeds     = null;
        _FlowSpeeds     = new FlowSpeed[6];

        // Six flow-speed objects, FS_0 to FS_5, are expected. The count is fixed here, while
        // Restart loops over _FlowSpeeds.Length.
        for(int i=0; i<6; i++)
        {
            _FlowSpeeds[i] = null;
            _FlowSpeeds[i] = new FlowSpeed();
            // Whatever was stored in the slot before, the component found in the scene is what
            // stays, and it is restarted right away.
            _FlowSpeeds[i] = GameObject.Find( "FS_" + i ).GetComponent<FlowSpeed>();
            _FlowSpeeds[i].Restart();
        }

        _CollisionPath  = GameObject.Find( "CollisionPath_Cam" ).GetComponent<CollisionPath_Cam>();
        _CollisionPath.Restart();

        _MakeGate       = GameObject.Find( "KayakMakeGate" ).GetComponent<KayakMakeGate>();

		_rankers = GameObject.Find("UI_Rankers_Prefab").GetComponent<cm_rankers>();

        // ------
        // 게임 셋팅
        // ------

        BaseGame.clearGameData();      // 초기화.
        // Five players. This count bounds the record reset in Restart and every placement loop in
        // KayakPlayerManager, so BaseGame.baseValues, BaseGame.humanObj and the position marker
        // arrays need at least this many entries.
        BaseGame.playerMaxCout  = 5;   // 최대 인원수를 셋팅한다.
        BaseGame.setNumber      = 0;
        BaseGame.gameIndex      = 6;

        // --------
        // 가속도 센서 모듈.
        // --------
        _camMoving = new Vector2( 0.0f, 0.0f );
        // Must be created before ResetCalibration below, which writes the baseline reading into
        // it.
        _accelemeter = new Accelemeter();

        _accel_data = new AccelData();
        _accel_data.setYaw( 0.0f );
        _accel_data.setPitch( 0.0f );
        _accel_data.setRoll( 0.0f );

        _playerManager = new KayakPlayerManager();
        _playerManager.loadPlayers( true );

        ui_pos.x        = 0.0f;
        ui_pos.y        = 0.0f;
        ui_pos.width    = Screen.width;
        ui_pos.height   = Screen.height;

		// Captures the device's current tilt (or the simulator's value) as the zero point. Later
		// differences are measured from it, and ROUND_READY repeats this.
		ResetCalibration();

        // Hooks the intro screens' next and skip buttons to the delegators further down. These are
        // what move the state machine past the player introductions.
        add_Delegate();
    }

    /// <summary>
    /// 가속도 데이터를 얻는다.
    /// </summary>
    public AccelData GetAccelData()
    {
        return _accel_data;
    }

    /// <summary>
    /// 매니저를 얻는다.
    /// </summary>
    public KayakPlayerManager getPlayerManager()
    {
        return _playerManager;
    }

    /// <summary>
    /// 현재 상태를 얻는다.
    /// </summary>
    public GGameState getGameState()
    {
        return _gstate;
    }

    /// <summary>
    /// 현재 액션캠 상태얻기 
    /// </summary>
    public KayakCameraState GetActionCameraState()
    {
        // Reads the camera's own state field and does not return a copy kept here.
        return _actionCamera.camera_state;
    }


    /// <summary>
    /// 카약 상태 변경.
    /// </summary>
    public void setState( GGameState state_ )
    {
        _gstate = state_;
    }
        
    public GameObject getArrow()
    {
        return _arrow;
    }

    /// <summary>
    /// 반복 시작.
    /// </summary>
    private void Restart()
    {
        // Setting INTRODUCE here replaces the PROCESSING that BEGINNING_START writes just before
        // calling Restart, so the next frame starts the intro.
        this.setState( GGameState.INTRODUCE );
        BaseGame.setNumber = 0;

        // Clears the per-set records and the total record for players 0 to playerMaxCout-1 (0 to
        // 4).
        for( int i = 0; i < BaseGame.playerMaxCout; i ++ )
        {
            BaseGame.baseValues[i].set_record.Clear();
            BaseGame.baseValues[i].record = 0;
        }

        _control_stick.UpdateFireUI( true );
        
        this.ShowHonorPlatform( false );

        _playerManager.Init_LogSystem();
        // The first Restart passes true and marks the characters as created. Every later restart
        // passes false.
        if( _bIsCharactor )
        {
             _playerManager.Restart( false );
        }
        else
        {
            _bIsCharactor = true;
             _playerManager.Restart( true );
        }

        // The main race UI is reset only if it has already been built.
        if( true == UIKayakMainMgmt._isCreate )
        {
            UIKayakMainMgmt.Restart();
        }

        // 물흐름 속도 초기화
        for(int i=0; i<_FlowSpeeds.Length; i++)
        {
            _FlowSpeeds[i].Restart();
        }

        _CollisionPath.Restart();
        _MakeGate.Restart();

        _actionCamera.Restart();
        Display_Util.Set_standFlag_RamdomSpeed();

        // Resets both reward flags, the per-set one and the per-game one, through the same helper.
        Util.Init_GameReward( BaseGame.isSetReward );
        Util.Init_GameReward( BaseGame.isGameReward );

        BaseGame.sound.Play_Sound_Third(CM_SOUND.SFX_KAYAK_RAPIDS, true);
    }

    /// <summary>
    /// Runs once. If Restart has already set _bIsCharactor, it returns at once. Otherwise it jumps
    /// straight to ROUND, skipping the intro states.
    /// </summary>
    protected void createAllPlayer()
    {
        if( _bIsCharactor )
        {
            return;
        }
        this._gstate = GGameState.ROUND;
        _bIsCharactor = true;
    }

    /// <summary>
    /// 매 프레임 갱신.
    /// </summary>
    public void Update( bool isTouch )
    {
        // The state step runs before the animation update, so a state that changes animation
        // settings takes effect in the same frame.
        UpdateGameState( isTouch );
        _playerManager.UpdateAni();
    }

    /// <summary>
    /// Returns the state as it was on entry, not the one a branch switched to. Branches that write
    /// PROCESSING run once; branches that leave the state unchanged repeat every frame.
    /// </summary>
    private GGameState UpdateGameState( bool isTouch )
    {
        GGameState old_state = _gstate;
        
        switch( this._gstate )
        {
            // Reset path. Worked trace: frame 1, EMPTY becomes BEGINNING_START; frame 2, Restart
            // sets INTRODUCE; frame 3, the intro camera starts. The honor platform left over from
            // an earlier awards scene is hidden here.
            case GGameState.EMPTY:               // 아무것도 아닌 상태.
            case GGameState.RESTART:
            {
                _bgControl.Water_ChangeAni( 0 );
                _playerManager.setPlayerPosition( this._gstate );
                _actionCamera.UpdateAniControl(false);
                _motion = K_Motion._IDLE_1;

                _kayakTimer.SetLabTime( K_SetTime.INIT );

                this.setState( GGameState.BEGINNING_START );

                if( honorPlatformObj.active == true )
                {
                    honorPlatformObj.SetActiveRecursively(false);
                }
            }
            break;
            // setState(PROCESSING) is immediately overridden because Restart sets INTRODUCE.
            case GGameState.BEGINNING_START:     // 게임 시작 시작
            {
                _bgControl.Water_ChangeAni( 0 );
                _playerManager.setPlayerPosition( this._gstate );
                setState( GGameState.PROCESSING );
                this.Restart();
            }
            break;

            // Waits in PROCESSING for 2 seconds, then KayakMain switches to INTRODUCE_ALL_PLAYER.
            // The crowd START effect is switched on here.
            case GGameState.INTRODUCE:           // 게임 소개 5명 카메라 이동
            {
                _actionCamera.StartMoving( KayakCameraState.CAM_STATE_INTRO_PLAYERS_1 );
                this.setState( GGameState.PROCESSING );

                SetAudienceEffect( true, false );
                _kayakMain.delayStateChange( GGameState.INTRODUCE_ALL_PLAYER, 2.0f );
                _playerManager.SetAniStateType( AniStateType.IDLE_ALL );

                _playerManager._kayakControl.CanoeEffect_Mulsal( BaseGame.myLineNumber, true , false);

            }
            break;
            // Opens the five-player list. Leaving it depends on btn_Playerview_Delegator, which
            // sets INTRODUCE_EACH_PLAYER when the skip button is released.
            case GGameState.INTRODUCE_ALL_PLAYER: // 게임 소개 5명 보여주기 
            {
                this.setState( GGameState.PROCESSING );
                this.openPlayerList();
            }
            break;
            // Shows only the local player, at the intro markers. The next step waits for
            // btn_Ready_Delegator, which schedules MISSION 0.5 seconds later.
            case GGameState.INTRODUCE_EACH_PLAYER: // 게임 소개 사용자 별로 화면보여주기
            {
                _motion = K_Motion._READY_1;
                _playerManager.SetAniStateType( AniStateType.PLAY_STAY);
                _playerManager.SetImmediateReadyAnimation();
                _playerManager.SetUpdateAniControl(true);

                _playerManager.setPlayerPosition( this._gstate );
                _actionCamera.StartMoving( KayakCameraState.CAM_STATE_INTRO_USER );
                 this.setState( GGameState.PROCESSING );

                this.openHumanIntro();
                                
            }
            break;
            // Switches to MISSION_DISP on the next frame, with no delay.
            case GGameState.MISSION:             // 게임 시작전 카메라 이동.
            {

                Debug.Log( "MISSION" );
                _playerManager.setPlayerPosition( this._gstate );
                this.setState( GGameState.MISSION_DISP );
            }
            break;
            // Waits 1 second and then moves on to INTRODUCE_EVENTS.
            case GGameState.MISSION_DISP:        // 게임 시작전 도와주기 
            {
                Debug.Log( "MISSION_DISP" );
                this.setState( GGameState.PROCESSING );
                _kayakMain.delayStateChange( GGameState.INTRODUCE_EVENTS, 1.0f );
            }
            break;
            // Only parks the machine in PROCESSING; no follow-up state is scheduled from here.
            case GGameState.MISSION_HIDE:        // 게임 시작전 도와주기 숨기기.
            {
                Debug.Log( "MISSION_HIDE" );
                this.setState( GGameState.PROCESSING );
               
            }
            break;
            // Shows the event introduction, and 1.5 seconds later ROUND hides it again.
            case GGameState.INTRODUCE_EVENTS:   // 게임 소개 이벤트 알려줌. 
            {
                Debug.Log( "INTRODUCE_EVENTS" );
                this.setState( GGameState.PROCESSING );
                this.openGameIntroduce();
                _kayakMain.delayStateChange( GGameState.ROUND , 1.5f);

            }
            break;

            // Water animation 1 and the player-corner camera. ROUND, ROUND_START and
            // ROUND_START_HIDE are each 1 second apart, so ROUND_READY follows about 3 seconds
            // after ROUND.
            case GGameState.ROUND:               // 라운드 시작 카메라 이동.
            {
                SetAudienceEffect( true, false );
                _bgControl.Water_ChangeAni( 1 );
		        _actionCamera.UpdateAniControl(true);
				_actionCamera.StartMoving( KayakCameraState.CAM_STATE_USER_CORNER_N );
                _playerManager.setPlayerPosition( this._gstate );
                this.setState( GGameState.PROCESSING );
                this.hideGameIntroduce();
                _kayakMain.delayStateChange( GGameState.ROUND_START, 1.0f );
            }
            break;
            // The log counter is zeroed before the log system starts, so the run is recorded from
            // an empty count.
            case GGameState.ROUND_START:         // 라운드 시작 도와주기 보여주기.
            {
                _playerManager._log_count = 0;
                _playerManager.Start_LogSystem();

                this.setState( GGameState.PROCESSING );
                this.resetCamMoving();
                _kayakMain.delayStateChange( GGameState.ROUND_START_HIDE, 1.0f );
            }
            break;
            case GGameState.ROUND_START_HIDE:    // 라운드 시작 도와주기 숨기기.
            {
                this.setState( GGameState.PROCESSING );
                _kayakMain.delayStateChange( GGameState.ROUND_READY, 1.0f );
            }
            break;
            // Recalibrating here makes the way the player holds the device at the ready call count
            // as zero tilt for the race. No follow-up state is scheduled in this class; the
            // machine stays in PROCESSING until a caller sets ROUND_GO.
            case GGameState.ROUND_READY:         // 라운드 준비
            {
                SetAudienceEffect( false, false );
                this.setState( GGameState.PROCESSING );

                KayakGuiManager gui_manger = _kayakMain.getGuiManager();
                if( gui_manger != null )
                {
                    gui_manger.setRoundReady();
                }
                BaseGame.sound.Play_Sound( CM_SOUND.VOICE_READY, false );
                ResetCalibration();

                // The tilt guide panel is shown only when the saved tilt option is on, and
                // ROUND_GO hides it under the same condition.
                if( GameSaveLoad.instance.Get_Data().istilt == true )
                {
                    showGuideUI( "guide_kayak_panel", true );
                }

            }
            break;
            // The timer starts from zero here and the fire UI is switched off. The state then
            // stays PROCESSING until SetRoundFire or setStartPlay moves it into racing.
            case GGameState.ROUND_GO:                     // 라운드 GO
            {
                this.setState( GGameState.PROCESSING );
                _kayakMain.showMainUI();
                _control_stick.UpdateFireUI( false );

                if( GameSaveLoad.instance.Get_Data().istilt == true )
                {
                    showGuideUI( "guide_kayak_panel", false );
                }

                KayakGuiManager gui_manger = _kayakMain.getGuiManager();
                if( gui_manger != null )
                {
                    gui_manger.setRoundGo();
                }
                
                BaseGame.sound.Play_Sound( CM_SOUND.VOICE_GO, false );
                _kayakTimer.SetLabTime( K_SetTime.START );
            }
            break;
            // These racing states never change _gstate, so each frame they read the sensor into
            // _accel_data and check rank records until Finish sets PERSON_RECORD.
            case GGameState.ROUND_FIRE:                     // 라운드 발사 게임중
            case GGameState.ROUND_SIGHTING:                 // 라운드 시작 게임 중 
            {
                updateMainGui();

				Util.Check_RankRecord();
            }
            break;
            case GGameState.ROUND_CLOSING:
            {
                this.setState( GGameState.PROCESSING );
            }
            break;
            // These states are left unchanged as well, so the local player's animation update is
            // switched off again on every frame they last.
            case GGameState.ROUND_RESULT:                   // 결과 화면 보여주기
            case GGameState.ROUND_RESULT_SHOW:              // 결과 보여주기
            case GGameState.ROUND_RESULT_DISP_SCORE:        // 점수보여주기
            {
                _playerManager.SetUpdateAniControl(false);
            }
            break;

            // 이벤트 완료 처리 ---------
            case GGameState.ABILITY_INIT:
            {
                openAbillityView();
                this.setState( GGameState.ABILITY_START );
            }
            break;
            case GGameState.ABILITY_START:
            {
            }
            break;
            // --------------------- 이벤트 완료 처리

            // --------------------- 신기록 
            case GGameState.NEW_RECORD:
            {
                this.setState( GGameState.PROCESSING );

                _actionCamera.StartMoving( KayakCameraState.CAM_STATE_RECORD_1 );

				_rankers.stop_moveAni();
                ObjectTools.Use_GameObj_Method( "UI_SetRecord_Prefab"   , "stop_moveAni"            );
                ObjectTools.Use_GameObj_Method( "UI_RewardsPopup_Prefab", "Set_RewardStarType"      );
            }
        	break;
            // The state is not changed here, so StartMoving is called again on every frame while
            // DISQUALIFY holds.
            case GGameState.DISQUALIFY:
            {
                _actionCamera.StartMoving( KayakCameraState.CAM_STATE_WIN_OR_FAILED );
            }
            break;
            // --------------------- 신기록 

            // 개인 출전 기록 처리
            case GGameState.PERSON_RECORD:
            {
                this.setState( GGameState.PROCESSING );

                SetAudienceEffect( false, true );
                _bgControl.Water_ChangeAni( 1 );
                BaseGame.sound.Stop_Music();
                _kayakTimer.SetLabTime( K_SetTime.FINISH );

				BaseQuest.instance().ShowMission( false );
				hideMainUIMgmt();

				Util.Check_RankRecord();
				Util.Check_NewGameRocord();

                ObjectTools.Use_GameObj_Method( "UI_Player_end_Prefab"         , "setPlayerData"           );

                _actionCamera.StartMoving( KayakCameraState.CAM_STATE_PERSON_RECORD );

                _playerManager.setPlayerPosition( GGameState.PERSON_RECORD );
                _playerManager.SetAniStateType( AniStateType.PERSON_RECORD );
		
                ObjectTools.panelDismissBack( "UI_Rankers_Prefab" );
			}
            break;
            // --------------------- 수상 소감
            case GGameState.AWARDS_INIT:
            {
                this.setState( GGameState.PROCESSING );

                _actionCamera.UpdateAniControl(false);
                _playerManager.SetUpdateAniControl(false);

                ShowHonorPlatform( true );
                
                Display_Util.Set_RewardFlag();  // 보상플레그 셋팅

                ObjectTools.Use_GameObj_Method( "UI_Player_rewarding_Prefab", "start_RewardingmoveAni" );
                
                Vector3 honor_pos = honorPlatformObj.GetComponent<Transform>().position;
                for( var i = 0; i < 3; i ++ )
                {
                    _playerManager.View_Character(true , BaseGame.ranking[i] );
                    _playerManager.Set_AwardAnimation(i , BaseGame.ranking[i] );
                    BaseGame.humanObj[BaseGame.ranking[i]]._body.transform.rotation = Quaternion.Euler( 0f , 180f , 0f );
                }
                BaseGame.humanObj[BaseGame.ranking[0]]._body.transform.position = new Vector3( honor_pos.x			, 1f	, honor_pos.z );
                BaseGame.humanObj[BaseGame.ranking[1]]._body.transform.position = new Vector3( honor_pos.x - 1.5f	, 0.79f	, honor_pos.z );
                BaseGame.humanObj[BaseGame.ranking[2]]._body.transform.position = new Vector3( honor_pos.x + 1.5f	, 0.6f	, honor_pos.z );

                BaseGame.sound.Play_Music( CM_SOUND.BG_OLYMPIC_EVENT, false ); 
                _actionCamera.StartMoving( KayakCameraState.CAM_STATE_AWARD_1 );
                _playerManager.SetAniStateType( AniStateType.AWARD );
            }
            break;
            // --------------------- 종합 결과
            case GGameState.TOTAL_RESULT:
            {
                this.setState( GGameState.PROCESSING );

                _actionCamera.UpdateAniControl(false);
                _actionCamera.ResetParentCamera();
                _actionCamera.StartMoving( KayakCameraState.CAM_STATE_RECORD_1 );
                _playerManager.SetUpdateAniControl(false);

                hideMainUIMgmt();
                _kayakMain.delayStateChange( GGameState.TOTAL_RESULT_SHOW, 1.0f );
                _playerManager.setPlayerPosition( GGameState.TOTAL_RESULT );
                _playerManager.SetAniStateType( AniStateType.RESULT );

                _playerManager._logSystem[BaseGame.myLineNumber].SaveData();
            }
            break;
            case GGameState.TOTAL_RESULT_SHOW:     // 결과보여줌.
            {
                // Opens the result list, and 1 second later moves to TOTAL_RESULT_DISP_SCORE,
                // which does nothing.
                this.setState( GGameState.PROCESSING );
                this.openResultListView();
                _kayakMain.delayStateChange( GGameState.TOTAL_RESULT_DISP_SCORE, 1.0f );
            }
            break;
            case GGameState.TOTAL_RESULT_DISP_SCORE:
            {
            }
            break;
            // The state is not changed, so openResultStat is called on every frame while it holds.
            case GGameState.TOTAL_RESULT_DISP_STAT:
            {
				this.openResultStat();
            }
            break;
            // ---- 기타
            case GGameState.PROCESSING:
            {
            }
            break;
            default:
            { 
            }
            break;
        }

        // The state as it was when this call started.
        return old_state;
    }

    /// <summary>
    /// Ignores repeat calls while PERSON_RECORD is still pending, so the finish step is not queued
    /// twice.
    /// </summary>
    public void Finish()
    {
        if( _gstate == GGameState.PERSON_RECORD ) // 완료상태일때는 패스.
        {
            return ;
        }
        setState( GGameState.PERSON_RECORD );
    }

    /// <summary>
    /// Enters the per-frame racing state and sets the first rowing motion.
    /// </summary>
    private void setStartPlay()
    {
        this.setState( GGameState.ROUND_SIGHTING );
        _motion  = K_Motion._ROW_LEFT_1;
    }

    public void singlePlayer( bool isSingle )
    {
        _playerManager.singlePlayer( isSingle );
    }

	public void showMainUI()
    {
        openMainUIMgmt();
		BaseQuest.instance().ShowMission( true );
    }

	/// <summary>
	/// Tilt is not read until the main GUI exists, so _accel_data keeps its last values before
	/// then.
	/// </summary>
	public void updateMainGui()
	{
		if( false == isMainGuiCreate )
		{
			return;
		}


		Update_Acceleration();
	}

	// 터치처리.
	private void ProcessTouch( bool isTouch )
	{
	}


    /// <summary>
    /// Zeros the camera offset. ROUND_START calls it so each run starts centred.
    /// </summary>
    private void resetCamMoving()
    {
        _camMoving.x = 0.0f;
        _camMoving.y = 0.0f;
    }

    /// <summary>
    /// The simulator's value takes the place of the device when _isSimulater is set. The baseline
    /// stored here is what Update_Acceleration later measures differences from.
    /// </summary>
    public void ResetCalibration()
    {
        if (_accelSimulator._isSimulater == true)
        {
            Vector3 vec = (Vector3)_accelSimulator.PopAccel();
            _accelemeter.resetCalibration( vec );
        }
        else
        {
            _accelemeter.resetCalibration( Util.InputAcceleration() );
        }

    }

	/// <summary>
	/// 가속도를 업데이트 한다.
	/// </summary>
	public void Update_Acceleration()
	{
        

        if( GameSaveLoad.instance.Get_Data().istilt == false )
        {
            return;
        }




		// 현재 가속도 입력값
		Vector3 input_now = (Vector3)Util.InputAcceleration();

        // The simulator value replaces the device reading, the same way ResetCalibration chooses
        // its input.
        if (_accelSimulator._isSimulater == true)
        {
            input_now = (Vector3)_accelSimulator.PopAccel();
        }

		// 현재 값을 업데이트한다. ( 항상 최신화 되어야 한다. )
		_accelemeter.nowCalibration( input_now );

        AccelData accel = new AccelData();

        // Fills accel with the difference between the current reading and the calibration
        // baseline.
        _accelemeter.diffentAccel( ref accel );

		// The three angles are read before Nomallize is called, so whatever that call changes does
		// not reach _accel_data or the debug output.
		float yaw_		= accel.getYaw();
		float pitch_	= accel.getPitch();
		float roll_		= accel.getRoll();

        accel.Nomallize();

		// 수정전 log값
		_accelemeterMgmt.Debug_Accel_Start( _accelemeter._accel_start.getYaw(), _accelemeter._accel_start.getPitch(), _accelemeter._accel_start.getRoll() );
		_accelemeterMgmt.Debug_Accel_Calc( yaw_, pitch_, roll_ );
        if (isDebug == true)
        {
            Debug.Log("yaw_:" + yaw_ + "pitch_ :" + pitch_);

        }

        Vector3 vecGoal = (Vector3)_accelemeter.GetPosition(yaw_, pitch_, roll_);
        if (isDebug == true)
        {
            Debug.Log("vecGoal = " + vecGoal);
        }

        // These are the values that GetAccelData and CalcPtichToTime return.
        _accel_data.setYaw( yaw_ );
        _accel_data.setPitch( pitch_ );
        _accel_data.setRoll( roll_ );	
	}

   

    /// <summary>
    /// Water animation 3 and ROUND_FIRE, which the state step then repeats every frame.
    /// </summary>
    public void SetRoundFire()
    {
        _bgControl.Water_ChangeAni( 3 );
        setState( GGameState.ROUND_FIRE );
    }

    /// <summary>
    /// guide UI를 출력 한다.
    /// </summary>
    private void showGuideUI( string name , bool isShow )
    {
        if( isShow )
        {
            ObjectTools.panelBringInForward( name );
        }else
        {
            ObjectTools.panelDismissBack( name );
        }
    }


    /// <summary>
    /// 델리게이트를 등록한다.
    /// </summary>
    public void add_Delegate()
    {
        ObjectTools.root_AddDelegate( "UI_Player_intro_Prefab"      , "05_btn_next", btn_Ready_Delegator       );
        ObjectTools.root_AddDelegate( "UI_PlayerList_intro_Prefab"  , "07_btn_skip", btn_Playerview_Delegator  );
    }
    /// <summary>
    /// 델리게이트를 삭제한다.
    /// </summary>
    public void del_Delegate()
    {
        ObjectTools.root_DelDelegate( "UI_Player_intro_Prefab"      , "05_btn_skip", btn_Ready_Delegator       );
        ObjectTools.root_DelDelegate( "UI_PlayerList_intro_Prefab"  , "07_btn_skip", btn_Playerview_Delegator  );
    }

    /// <summary>
    /// 5명 사용자 보여주기 델리게이트
    /// </summary>
    public void btn_Playerview_Delegator( ref POINTER_INFO ptr )
    {
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            ObjectTools.panelDismissBack( "UI_PlayerList_intro_Prefab" );
            this.setState( GGameState.INTRODUCE_EACH_PLAYER );
        }
    }
    /// <summary>
    /// 사용자별 보여주기 
    /// </summary>
    public void btn_Ready_Delegator( ref POINTER_INFO ptr )
    {
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            ObjectTools.panelDismissBack( "UI_Player_intro_Prefab" );
            this._main_camera.gameObject.transform.rotation = new Quaternion( 0.0f, 0.0f, 0.0f, 0.0f );

            this._kayakMain.delayStateChange( GGameState.MISSION, 0.5f );
        }
    }

    /// <summary>
    /// 5명 캐릭터 소개를 보여준다.
    /// </summary>
    public void ChangedIntoroduceAllPlayer()
    {
        // Jumps back into the five-player list step from outside the state machine.
        this.setState( GGameState.INTRODUCE_ALL_PLAYER );
    }

    /// <summary>
    /// The first flag drives the START crowd effect and the second the END one.
    /// </summary>
    private void SetAudienceEffect( bool start_, bool end_ )
    {
        _audience_effect[(uint)Audience.START   ].set_update( start_ );
        _audience_effect[(uint)Audience.END     ].set_update( end_ );

    }



    /// <summary>
    /// 가속도 피치에 의해서 시간을 계산함.
    /// </summary>
    public float CalcPtichToTime()
    {
        float slider = _accel_data.getPitch();
        slider /= 100;
        return slider;
    }

    /// <summary>
    /// The roll read first is replaced by the stick angle computed by KayakControl, and pitch takes
    /// the stick's acceleration. This writes to the same _accel_data as the tilt path.
    /// </summary>
    public void ChangedControlStick()
    {
        float angle     = _accel_data.getRoll();
        float accele    = 0.0f;

        angle = _playerManager._kayakControl.GetStickToAngle( _control_stick._stick );
        _accel_data.setRoll( angle );
        accele = _control_stick._accel;
        _accel_data.setPitch( accele );
    }

    /// <summary>
    /// Forward speed comes straight from the control stick, not from the tilt data.
    /// </summary>
    public float GetFowardSpeed()
    {
        return _control_stick._speed;
    }

    public float GetKayakPos()
    {
        // Reads the kayak's course progress value from KayakControl.
        return _playerManager._kayakControl.Percent;
    }

	/// <summary>
	/// Showing fills the rank data, starts the slide-in animation and asks KayakMain to hide the
	/// panel later. Hiding only stops the animation.
	/// </summary>
	public void ShowRankersUI( bool isShow )
	{
		if ( true == isShow )
		{
			_rankers.setRankData();
			_rankers.start_moveAni();
	        _kayakMain.delayHideRankersUI();
		}
		else
		{
			_rankers.stop_moveAni();
		}
	}

    /// <summary>
    /// Does nothing if the gate maker was never found.
    /// </summary>
    public void PlayGateSuccAnimation( int idx )
    {
        if( null == _MakeGate )
        {
            return;
        }

        _MakeGate.StartAni_GatePassed( idx );
    }
};
