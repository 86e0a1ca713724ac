/*
 * Runs a stage scene as a main-state/sub-state machine driven by a queue of delayed commands. Each
 * UpdateStage call fires the due commands first, then updates the characters, then polls the
 * current state for a condition that queues the next transition, and then advances the texture
 * effect. A fired SceneStateChange command calls a SetActive*State hook, and those hooks queue
 * further UI and state commands, so the scene advances by commands feeding more commands. State
 * polling is turned off whenever it queues a transition or finds nothing to check, and only a
 * successful SceneStateChange turns it back on. Game time comes from a cm_time component and ends
 * up in the player's record, and subclasses extend the flow through the virtual hooks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Declares no abstract members; each virtual hook has a default body, so a subclass overrides only
/// the stages it changes.
/// </summary>
public abstract class SceneStageManager
{
	//--------------------
	// Protected Member
	//--------------------
	protected ESceneState					_sceneState = ESceneState.None;									// 현재 Stage Scene에서의 상태.
	/// <summary>
	/// Set together with _sceneState in SceneStateChange and read by SceneStateUpdate to decide
	/// which condition to poll.
	/// </summary>
	protected int						    _sceneSubState = 0;												// 현재 Stage Scene에서의 상태.
	/// <summary>
	/// Filled by LinkStageObject in the same order as the name array, so GetLinkStageObject indexes
	/// match positions in that array.
	/// </summary>
	protected GameObject[]					_stageLinkObjs = null;											// Stage에 속해 있는 Game Object.
	/// <summary>
	/// Gate for SceneStateUpdate: SceneStateChange sets it after a state change succeeds, and
	/// polling clears it when it queues a transition or has nothing to check, so each change allows
	/// at most one polled transition.
	/// </summary>
	protected bool							_isUpdateSceneStateEnable = false;								// Scene State의 Update Enable.
	/// <summary>
	/// Pending commands waiting for their delay. PushOneStageCommand keeps at most one entry per
	/// main/sub type pair.
	/// </summary>
	protected List<GameCommand>				_stageCommandList = new List<GameCommand>();					// Stage에서 Command들 List.
	/// <summary>
	/// Scratch list that is filled and cleared inside each StageCommandUpdate call. Commands queued
	/// while it is dispatched go to _stageCommandList, so they wait at least until the next update.
	/// </summary>
	protected List<GameCommand>				_fireStageCommandList = new List<GameCommand>();				// Stage에서 Fire되는 Command들 List.
	/// <summary>
	/// Dereferenced without a null check by ShowUIGuide dispatch and by the Foul and TimeOut hooks,
	/// so it must be set before those run.
	/// </summary>
	protected UIGuide						_uiGuide = null;												// Stage UI Guide.
	protected SceneTextureAnim				_sceneTextureAnim = null;										// Stage Scene에서의 Texture Effect Animation.
	/// <summary>
	/// Set by InitializeGameTime; every use in this class checks it for null first, so a scene
	/// without a timer still runs.
	/// </summary>
	protected cm_time						_timeScript = null;												// Stage Scene에서의 Game Time.
    /// <summary>
    /// Holds plus_time from before InitializeGameTime replaced it. It stays 0 when nothing was
    /// replaced, and RevertGameTime then does nothing.
    /// </summary>
    protected int                           _originalGameTimeStep = 0;						                // Game Time Original Time Step	
	/// <summary>
	/// Limit compared against the timer in PlayState polling; once get_time() exceeds it, a timeout
	/// transition is queued.
	/// </summary>
	protected int						    _timeOutCheck = 0;						                        // 게임 시간.
	/// <summary>
	/// Found and hidden by LinkStageObject, hidden again at Intro sub-state 1, and shown at the
	/// Award state.
	/// </summary>
	protected GameObject					_honorPlatformObj = null;										// 표창대 오브젝트.	
	/// <summary>
	/// Turned on at Play sub-state 5. It is turned off, with the count reset, at Intro 1,
	/// Disqualify, SetEnd 8 and End 10.
	/// </summary>
	protected bool						    _isEnableUpdateStageFrameCount = false;							// 시간기록 체크를 위한 프레임 카운트 Enable.
	/// <summary>
	/// Counts UpdateStage calls, not seconds, while counting is enabled.
	/// </summary>
	protected int						    _updateStageFrameCount = 0;										// 시간기록 체크를 위한 프레임 카운트.	
	protected bool						    _isInputProblemDevice = false;						            // 키 처리 문제 단말기 체크.									
	
	protected SceneStageManager()
	{
		// Gives each new instance empty command lists, so no stale commands carry over.
		_stageCommandList		= new List<GameCommand>();
		_fireStageCommandList	= new List<GameCommand>();
	}

	//--------------------
	// Singleton Function
	//--------------------
	protected static SceneStageManager _stageMgmtInstance = null;										// SceneStageManager Instance.
	public	static SceneStageManager GetInstance()														// 인스턴스 얻어오기.
	{
		// Returns the shared instance as stored; it is null until assigned and again after
		// ReleaseInstance.
		return _stageMgmtInstance;
	}
	public	static void ReleaseInstance()														// 인스턴스 메모리 풀기.
	{
		// Calls Release before dropping the reference so the dependent managers are also released.
		// It does nothing if the instance is already null.
		if(_stageMgmtInstance != null) { _stageMgmtInstance.Release(); }
		_stageMgmtInstance = null;
	}
	
	//--------------------
	// Public Get Functions
	//--------------------
	public ESceneState SceneMainState { get { return _sceneState; } }					// 현재 stage Scene 주상태 획득.
	public int SceneSubState { get { return _sceneSubState; } }							// 현재 stage Scene 부상태 획득.
	public UIGuide UIGuide { get { return _uiGuide; } }									// UIGuide 획득.
	public GameObject HonorPlatformObj { get { return _honorPlatformObj; } }			// 표창대 오브젝트 획득.
	/// <summary>
	/// Number of UpdateStage calls since Play sub-state 5 enabled counting.
	/// </summary>
	public int UpdateStageFrameCount { get { return _updateStageFrameCount; } }			// UpdateFrame Count 획득.
	public bool IsInputProblemDevice { get { return _isInputProblemDevice; } }			// 키 처리 문제 단말기 체크.

    //--------------------
	// Public Functions
	//--------------------
	public virtual bool Initialize()
	{
		// Resets only the state pair and the device flag. Queued commands and linked objects are
		// left as they are.
		_sceneState		= ESceneState.None;
		_sceneSubState  = 0;
		_isInputProblemDevice = Util_DevieceSetting.Get_InputproblemDevice();
		return true;
	}	

	public virtual void Release()
	{   
		// Clears the state and drops every scene reference. The command lists are set to null, so
		// this instance must not be updated or sent commands afterwards.
		_sceneState			= ESceneState.None;
		_sceneSubState		= 0;
		_stageLinkObjs		= null;
		_sceneTextureAnim	= null;
		_uiGuide			= null;
		_timeScript			= null;
		_honorPlatformObj	= null;

		// Each list is emptied before its reference is dropped, so anything else holding the list
		// sees it empty.
		_stageCommandList.Clear();
		_stageCommandList = null;
		_fireStageCommandList.Clear();
		_fireStageCommandList = null;

		// Manager Release
		CharManager.ReleaseInstance();
		// Releases the character, UI and join-info managers together with the stage, so the next
		// stage starts with fresh instances.
		JoinGameUIMgmt.ReleaseInstance();
		JoinGameInfoMgmt.ReleaseInstance();
	}
	
	public virtual void UpdateStage(float deltaTime)
	{
		// Commands fire before state polling, so a state change fired this frame is polled in the
		// same frame with the new state.
		StageCommandUpdate(deltaTime);
		// Counts frames only while counting is enabled.
		if(_isEnableUpdateStageFrameCount) { _updateStageFrameCount++; }
		
		// Characters update before SceneStateUpdate, so the animation checks in Ready polling see
		// this frame's animation state.
		CharManager.GetInstance().UpdateCharManager(deltaTime);
		
		SceneStateUpdate(deltaTime);
		
		// The effect exists only after InitSceneTextureAnim has run.
		if(_sceneTextureAnim != null)
			_sceneTextureAnim.UpdateEffect(deltaTime);
	}

	/// <summary>
	/// Hook reached when a ShowUIControl command fires, with the command's subType as the argument;
	/// the base body does nothing.
	/// </summary>
	public virtual void ShowControlUI(int touchControlState)
	{	
	}

	//=======================================================================
	// SceneStateUpdate()
	//-----------------------------------------------------------------------
	// SceneState의 Update 함수.
	// <IN>
	// 		deltaTime : late Update Frame Time.
	//=======================================================================
	protected void SceneStateUpdate(float deltaTime)
	{
		// Returns at once while polling is off, which is the case from when a transition is queued
		// until SceneStateChange applies one.
		if(!_isUpdateSceneStateEnable) return;
		
		switch(_sceneState)
		{
			// Ready State.
			case ESceneState.ReadyState:
				switch(_sceneSubState)
				{
					case 3:	// SceneSubStateReadyUI:
							// When CharManager's check passes, polling stops and a
							// SceneStateChange is queued. Its subType 3 becomes the ESceneState
							// and its parameter 4.0 becomes sub-state 4, with no delay.
							if( CharManager.GetInstance().AllCharAssetIsTargetAnimStop(true, EAnimGroupType.Ready, 0) )
							{
								_isUpdateSceneStateEnable = false;
								PushOneStageCommand(ESceneCommand.SceneStateChange, 3, 4.0f, 0.0f);	// Change Sub Ready State : ReadyUIReadyForMove.
							}
							break;
					case 4:	// SceneSubStateReadyForMove
							if( CharManager.GetInstance().AllCharAssetIsTargetAnimStop(false, EAnimGroupType.Ready, 1) )
							{
								_isUpdateSceneStateEnable = false;
								
								// Skips queuing when a SceneStateChange with subType 5 is already
								// pending. Polling is switched off either way.
								if(!IsPushStageCommand(ESceneCommand.SceneStateChange, 5))
								{
									// Entry player 1 gets a 4-second delay: with deltaTime 0.5 the
									// command fires on the eighth update, when AccrueTime reaches
									// 4.0. Other entry players get the transition on the next
									// update.
									if(JoinGameInfoMgmt.GetInstance().GetGameEntryPlayer() == 1)
									{	// 1(퀘스트) 9(메달).X.
										PushOneStageCommand(ESceneCommand.SceneStateChange, 8, 5.0f, 4.0f);	// Change Sub Ready State : PlayForIntro.
									}
									else
									{	// 나머지.
										PushOneStageCommand(ESceneCommand.SceneStateChange, 8, 5.0f, 0.0f);	// Change Sub Ready State : PlayForIntro.
									}
								}
							}
							break;
					// Ready sub-states other than 3 and 4 have nothing to poll, so polling is
					// turned off.
					default: _isUpdateSceneStateEnable = false; break;
				}
				break;
			case ESceneState.PlayState:
				// The comparison is strict: with _timeOutCheck 100, a time of 100 does not trigger
				// and 101 does.
				if(_timeScript != null && _timeScript.get_time() > _timeOutCheck)
				{
					_isUpdateSceneStateEnable = false;
					// Queues a change to main state 6 with sub-state 0, with no delay.
					PushOneStageCommand(ESceneCommand.SceneStateChange, 6, 0.0f, 0.0f);	// Change Sub Play State : PlayToTimeOut
				}
				break;
			default:
				// Every main state except Ready and Play goes to the subclass hook. Since the base
				// hook returns false, the base class polls only Ready and Play.
				if(SceneStateUpdateExtend(deltaTime) == false)
				{
					_isUpdateSceneStateEnable = false;
				}
				break;
		}
	}
	//=======================================================================
	// SceneStateUpdateExtend()
	//-----------------------------------------------------------------------
	// SceneState의 Update 함수 Extend.
	// <IN>
	// 		deltaTime : late Update Frame Time.
	//=======================================================================
	protected virtual bool SceneStateUpdateExtend(float deltaTime)
	{
		// Return true to keep polling on for the next frame; false turns it off until the next
		// state change.
		return false;
	}


	//=======================================================================
	// LinkStagePeople()
	//-----------------------------------------------------------------------
	// Game 무대에 통관사람들를 연결하는 함수.
	//=======================================================================
	protected void LinkStagePeople()
	{
		// Leaves flags, 3D sound and the named objects untouched when BaseGame.gameIndex is 3.
		if(BaseGame.gameIndex == 3) { return; }

		if (BaseGame.gameMode == (int)GameEntry.GameMode.JOIN)
		{
			// 통관 깃발 .
			int humanNum = BaseGame.humanObj.Length;
			// One flag texture name per human, taken from that human's nationality.
			string[] flagname = new string[humanNum];
			for(int i=0;i<humanNum;i++)
			{				
				flagname[i] = Util.Get_FlagName(BaseGame.humanObj[i]._playerAttrs._nationality);
			}

			
			
			GameObject[] flaganim = GameObject.FindGameObjectsWithTag("tag_flagani");
			foreach(GameObject obj in flaganim)
			{
				// Random.Range with float bounds includes both ends, so each flag plays its
				// animation at a speed from 0.5 to 1.2.
				obj.animation["flag_moving"].speed = UnityEngine.Random.Range(0.5f,1.2f);
				// Random.Range with int bounds excludes the upper bound, so this gives 0 to 6.
				// Rolls 5 and 6 are replaced by the player's line, so flagname needs at least five
				// entries and PlayerLine must index into it.
				int rndLine = UnityEngine.Random.Range(0,7);
				if(rndLine > 4 ) rndLine = CharManager.GetInstance().PlayerUserAsset.PlayerLine;
				
				// The texture goes on the child named "Plane031", loaded from Resources under
				// "texture/flags/" plus the chosen name.
				GameObject mesh = ObjectTools.findChild(obj,"Plane031" );								
				mesh.renderer.material.mainTexture = (Texture2D)Resources.Load("texture/flags/" + flagname[rndLine]);
			}
			
			// 3D sound is turned on in join mode and off otherwise.
			Util.Set_3dSoundPlay(true);
		}
		else
		{
			Util.Set_3dSoundPlay(false);
			// GameObject.Find only finds active objects and returns null otherwise, so these three
			// objects must be present and active or this call throws.
			GameObject.Find("chr_epex").SetActiveRecursively(false);
			GameObject.Find("pool_flag_point").SetActiveRecursively(false);
			GameObject.Find("pool_flash_point").SetActiveRecursively(false);
		}
	}
	//=======================================================================
	// LinkStageObject()
	//-----------------------------------------------------------------------
	// Stage에 속한 오브젝트들을 연결함.
	// <IN>
	// 		linkObjNames : Link 될 오브젝트명들.
	// <OUT>
	// 		bool : false - Link된 오브젝트 갯수가 (Max)갯수와 다를 경우.실패!
	// 			   true  - 성공!
	//=======================================================================
	protected bool LinkStageObject(ref string[] linkObjNames, int linkObjMax)
	{
		// 지정된 갯수와 다를 경우.
		if(linkObjNames.Length != linkObjMax)
		{
			// A count that differs from linkObjMax fails before anything is looked up, so
			// _stageLinkObjs keeps its earlier contents.
			Debug.LogError("======= Error - Stage Link Object (Max)");
			return false;
		}
		
		// Each call replaces the array. If a later name fails, the array keeps the objects found
		// before it and null for the rest.
		_stageLinkObjs = new GameObject[linkObjMax];
		for(int a=0; a<linkObjMax; a++)
		{
			_stageLinkObjs[a] = GameObject.Find(linkObjNames[a]);
			
			// 오브젝트가 NULL.
			if(_stageLinkObjs[a] == null)
			{
				Debug.LogError("======= Error NULL - Stage Link Object : " + linkObjNames[a]);
				// Returning here also skips LinkStagePeople and the honor platform lookup.
				return false;
			}
		}	
		
		// 사람 연결
		LinkStagePeople();
		
		// 시상대
		_honorPlatformObj = GameObject.Find("obj_honor_platform");
		// The platform must be active in the scene when this runs because Find needs it. It stays
		// hidden until the Award state.
		_honorPlatformObj.gameObject.SetActiveRecursively(false);
        return true;
    }
    public GameObject GetLinkStageObject(int linkObjIndex)
    {
		// Requires LinkStageObject to have run. An out-of-range index or an entry that was never
		// found logs an error and gives null.
		if(linkObjIndex < 0 || linkObjIndex >= _stageLinkObjs.Length || (_stageLinkObjs[linkObjIndex] == null))
		{
			Debug.LogError("======= Error - GetLinkStageObject() linkObjIndex : " + linkObjIndex);
			return null;
		}
		return _stageLinkObjs[linkObjIndex];
    }
    /// <summary>
    /// The cast is unchecked by default, so 4294967295u becomes -1, fails the range check and
    /// returns null.
    /// </summary>
    public GameObject GetLinkStageObject(uint linkObjIndex) { return GetLinkStageObject((int)linkObjIndex); }

	//=======================================================================
	// RestartPlay()
	//-----------------------------------------------------------------------
	// 실패했을 경우 Retry.
	//=======================================================================
	protected virtual void RestartPlay()
	{
		// Restarts the characters' logs and queues a SceneStateChange whose subType 2 becomes the
		// main state, with sub-state 1 and no delay.
		CharManager.GetInstance().AllCharAssetRestartLogSystem();
		PushOneStageCommand(ESceneCommand.SceneStateChange, 2, 1.0f, 0.0f);		// Change Sub Ready State : ReadyUIIntro.
	}
	
	//=======================================================================
	// InitSceneTextureAnim()
	//-----------------------------------------------------------------------
	// Stage Scene에서의 Texture Effect 초기화.
	// <IN>
	// 		_sceneTexAnimInfoArray : EffectLoadInfo 구조체.
	//=======================================================================
	protected void InitSceneTextureAnim(EffectLoadInfo[] sceneTexAnimInfoArray)
	{
		_sceneTextureAnim = new SceneTextureAnim(sceneTexAnimInfoArray);
		// Installed at once. From then on UpdateStage advances it every frame.
		_sceneTextureAnim.Install();
	}
	
	//=======================================================================
	// InitializeGameTime()
	//-----------------------------------------------------------------------
	// Game Time 초기화.
	// <IN>
	// 		timeStep : 타임 스텝.
	//=======================================================================
	protected void InitializeGameTime(int timeStep)
	{
		// Without a "Time" object the timer stays null, and every time function in this class then
		// does nothing or returns 0.
		GameObject timeObj = GameObject.Find("Time");
		if(timeObj != null)
		{ 	
			_timeScript = timeObj.GetComponent<cm_time>();
			
			// Time Step 치환.
			if(_timeScript != null && timeStep > 0)
			{
				// The original step is saved only when it is actually replaced. For example,
				// plus_time 1 and timeStep 3 store 1 and set 3, and RevertGameTime later restores
				// 1.
				_originalGameTimeStep = _timeScript.plus_time;
				_timeScript.plus_time = timeStep;
			}
		}
	}
	//=======================================================================
	// RevertGameTime()
	//-----------------------------------------------------------------------
	// Game Time Original Time Step으로 원복.
	//=======================================================================
	protected void RevertGameTime()
	{
		// A saved value of 0 means nothing was replaced, so there is nothing to restore.
		if(_timeScript != null && _originalGameTimeStep > 0)
		{
			_timeScript.plus_time = _originalGameTimeStep;
		}
	}
	
	//=======================================================================
	// GetGameTime()
	//-----------------------------------------------------------------------
	// 게임 시간 획득.
	// <OUT>
	// 		- int : 게임 시간.
	//=======================================================================
	public int GetGameTime()
	{
		if(_timeScript != null)
		{
			return _timeScript.get_time();
		}
		// Returns 0 when there is no timer.
		return 0;
	}
	
	//=======================================================================
	// StopGameTime()
	//-----------------------------------------------------------------------
	// 게임 시간 정지.
	//=======================================================================
	protected void StopGameTime()
	{
		if(_timeScript != null)
		{
			// Stops both the count and its display.
			_timeScript.stop_time();
			_timeScript.stop_view();
		}
	}
	//=======================================================================
	// GameTimeRecordStart()
	//-----------------------------------------------------------------------
	// 게임 시간 시작 및 Comand 기록 시작.
	//=======================================================================
	protected void GameTimeRecordStart()
	{
		if(_timeScript != null)
		{
			_timeScript.start_time();
		}
		// The character logs start even when there is no timer.
		CharManager.GetInstance().AllCharAssetStartLogSystem();
	}
	
	//=======================================================================
	// GameTimeRecordStop()
	//-----------------------------------------------------------------------
	// 게임 시간 정지 및 기록된 게임 시간 저장.
	//=======================================================================
	protected void GameTimeRecordStop()
	{
		if(_timeScript != null)
		{
			// Reads the current time without stopping the timer and copies it to the player's
			// record and to the log.
			int gameTime = GetGameTime();
			
			CharAsset playerAsset = CharManager.GetInstance().PlayerUserAsset;
			playerAsset.GetPlayerRecord().record = gameTime;
			
			// Commander Record Backup.
			playerAsset.CharControl.CharLogSystem.Log_Record = gameTime;
			playerAsset.CharControl.CharLogSystem.Play_MaxSpeed = playerAsset.GetTimeMoveSpeedMax();
		}
	}
	//=======================================================================
	// GameTimeRecordFoul()
	//-----------------------------------------------------------------------
	// 게임 시간 정지 및 기록된 게임 시간 무효화.
	//=======================================================================
	protected void GameTimeRecordFoul()
	{
		// StopGameTime checks for null as well, so this outer check only avoids the call.
		if(_timeScript != null)
		{
			StopGameTime();
		}
		
		CharAsset playerAsset = CharManager.GetInstance().PlayerUserAsset;
		// Foul stores record 0, which the Disqualify hook checks to show image font 8.
		playerAsset.GetPlayerRecord().record = 0;
		// Rank is the player count minus one; with 8 players the rank is 7.
		playerAsset.GetPlayerRecord().rank = BaseGame.playerMaxCout - 1;
	}
	//=======================================================================
	// GameTimeRecordTimeOut()
	//-----------------------------------------------------------------------
	// 게임 시간 정지 및 기록된 게임 시간 무효화.
	//=======================================================================
	protected void GameTimeRecordTimeOut()
	{
		if(_timeScript != null)
		{
			StopGameTime();
		}
		
		CharAsset playerAsset = CharManager.GetInstance().PlayerUserAsset;
		// Timeout stores 1 rather than 0, so the Disqualify hook does not show the foul font for a
		// timeout.
		playerAsset.GetPlayerRecord().record = 1;
		playerAsset.GetPlayerRecord().rank = BaseGame.playerMaxCout - 1;
	}
	
	
	//--------------
	// StageCommand
	//--------------
	//=======================================================================
	// Is PushStageCommand()
	//-----------------------------------------------------------------------
	// 기 등록된 Scene Command인지 체크.
	// <IN>
	// 		mainType : 메인타입.
	// 		subType  : 서브타입.
	// <OUT>:
	// 		bool - 기 등록된 Scene Command.
	//=======================================================================
	public bool IsPushStageCommand(ESceneCommand mainType, int subType)
	{
		// Checks only pending commands and matches on main and sub type alone, ignoring parameter
		// and delay.
		foreach(GameCommand command in _stageCommandList)
		{
			if(command.MainType == (int)mainType && command.SubType == subType)
			{
				return true;
			}
		}
		return false;
	}
	//=======================================================================
	// PushOneStageCommand()
	//-----------------------------------------------------------------------
	// Stage Scene에서의 Command 저장.
	// <IN>
	// 		mainType : 메인타입.
	// 		subType  : 서브타입.
	//		parameter : 대상 파라미터.
	//		delayTime : 대기시간 타입.
	//=======================================================================
	public void PushOneStageCommand(ESceneCommand mainType, int subType = 0, float parameter = 0.0f, float delayTime = 0.0f)
	{
		// 기 등록된 Scene Command인지 체크.
		foreach(GameCommand command in _stageCommandList)
		{
			// A duplicate main/sub pair is dropped even when its parameter or delay differs, and
			// the first one queued is kept. For SceneStateChange the subType is the target main
			// state, so only one change per target main state can be pending.
			if(command.MainType == (int)mainType && command.SubType == subType)
			{
				return;
			}
		}
		
		GameCommand TempSceneCommand = new GameCommand((int)mainType, subType, parameter, delayTime);
		_stageCommandList.Add(TempSceneCommand);
	}
	/// <summary>
	/// Casts uint to int and forwards, so it follows the same duplicate rule.
	/// </summary>
	public void PushOneStageCommand(ESceneCommand mainType, uint subType, float parameter, float delayTime) { PushOneStageCommand(mainType, (int)subType, parameter, delayTime); }
	
	//=======================================================================
	// PopOneStageCommand()
	//-----------------------------------------------------------------------
	// Stage Scene에서의 Command 삭제.
	// <IN>
	// 		mainType : 메인타입.
	// 		subType  : 서브타입.
	//		parameter : 대상 파라미터.
	//=======================================================================
	public void PopOneStageCommand(ESceneCommand mainType, int subType, float parameter)
	{
		int num = _stageCommandList.Count;
		bool findIt = false;
		
		for(int a=0; a<num; a++)
		{
			GameCommand TempSceneCommand = _stageCommandList[a];
			
			if( (TempSceneCommand.MainType == (int)mainType && TempSceneCommand.SubType == subType))
			{
				// A parameter of 0 matches any parameter. Any other value must equal the command's
				// parameter exactly.
				if(parameter == 0.0f)
				{
					findIt = true;
				}
				else if(TempSceneCommand.Parameter == parameter)
				{
					findIt = true;
				}
			}
			
			if(findIt)
			{
				// Removes only the first match; other commands with the same pair stay queued.
				_stageCommandList.RemoveAt(a);
				return;
			}
		}
	}
	
	//=======================================================================
	// StageCommandUpdate()
	//-----------------------------------------------------------------------
	// Stage에서의 Command Update 함수.
	// <IN>
	// 		deltaTime : late Update Frame Time.
	//=======================================================================
	protected void StageCommandUpdate(float deltaTime)
	{
		for(int a=0; a<_stageCommandList.Count; a++)
		{
			bool fireIt = false;
			
			GameCommand TempSceneCommand = _stageCommandList[a];
			
			// A command with no positive delay fires on the first update after it is queued.
			// Otherwise, deltaTime adds up until it reaches DelayTime.
			if(TempSceneCommand.DelayTime > 0.0f)
			{
				TempSceneCommand.AccrueTime += deltaTime;
				if(TempSceneCommand.AccrueTime >= TempSceneCommand.DelayTime)
				{
					fireIt = true;
				}
			}
			else
			{
				fireIt = true;
			}
			
			// Fire Command.
			if(fireIt)
			{
				_fireStageCommandList.Add(TempSceneCommand);
				// Removing at a and then decrementing a keeps the loop on the element that moved
				// into slot a.
				_stageCommandList.RemoveAt(a);
				a--;
			}
		}
		
		// Fire Command 처리.
		foreach(GameCommand fireCommand in _fireStageCommandList)
		{
			// Commands are dispatched in the order they became due.
			switch((ESceneCommand)(fireCommand.MainType))
			{
				// Join Common UI
				case ESceneCommand.ShowUIImgFont:
				case ESceneCommand.ShowUIPlayerList: 
				case ESceneCommand.ShowUIPlayer: 
				case ESceneCommand.ShowUIGame: 
				case ESceneCommand.ShowUIWMRecordIntro:
				case ESceneCommand.ShowUISetRecord:
				case ESceneCommand.ShowUISetRanking:
				case ESceneCommand.ShowUIPersonRecord:
				case ESceneCommand.ShowUIRewardsPopup:
				case ESceneCommand.ShowUIResult: 
				case ESceneCommand.ShowUIPlayerAbility: 
				case ESceneCommand.ShowUIQuestResult:
						JoinGameUIMgmt.GetInstance().ShowCommonUI((int)fireCommand.MainType, fireCommand.SubType, fireCommand.Parameter);
						break;
						
				// UI Guide.
				case ESceneCommand.ShowUIGuide:
						// A parameter of 0 hides the guide and any other value shows it.
						_uiGuide.ShowGuideUI(fireCommand.SubType, (fireCommand.Parameter == 0 ? false : true));
						break;
						
				// Join Control UI
				case ESceneCommand.ShowUIControl: 
						ShowControlUI(fireCommand.SubType);
						break;
				
				// Scene Change : GameRacingEntry => GameSportEntry
				case ESceneCommand.SceneChangeSportMenu:
						// Restores the time step and releases the UI manager before loading
						// "menu_main". Any other commands fired this frame still run after this.
						RevertGameTime();
						JoinGameUIMgmt.ReleaseInstance();
						Util.Set_LoadLevel("menu_main");
						break;
				
				// Restart Play.
				case ESceneCommand.RestartPlay:
						RestartPlay();
						break;
					
				// Scene State Change
				case ESceneCommand.SceneStateChange:
						// subType becomes the main state and the parameter is truncated to the
						// sub-state, so 4.0 gives 4 and 2.9 gives 2.
						SceneStateChange((ESceneState)(fireCommand.SubType), (int)(fireCommand.Parameter));
						break;
				default:
						// Types not handled here go to the subclass. If it returns false, an error
						// is logged and the command is still discarded.
						if(StageCommandUpdateExtend(fireCommand) == false)
						{
							Debug.LogError("======= Error - STAGE COMMAND UPDATE - MainType : " + fireCommand.MainType);
						}
						break;
			}
		}
		// Emptied so the next update starts with no fired commands.
		_fireStageCommandList.Clear();
	}
	//=======================================================================
	// StageCommandUpdateExtend()
	//-----------------------------------------------------------------------
	// Stage Command Update Extend 함수.
	// <IN>
	// 		command : Fire Commnad.	
	// <OUT>
	// 		bool	: Command 소화성공/실패.
	//=======================================================================
	protected virtual bool StageCommandUpdateExtend(GameCommand command)
	{
		// Return true when the subclass handled the command.
		return false;
	}
	
	//-------------
	// State Change
	//-------------
	//=======================================================================
	// SceneStateChange()
	//-----------------------------------------------------------------------
	// 현재 Scene(gameIndex)의 상태 변경.
	// <IN>
	// 		mainState : 메인타입.
	// 		subState  : 서브타입.
	//=======================================================================
	protected void SceneStateChange(ESceneState mainState, int subState)
	{
		// The hook runs before the new state is stored, so inside it _sceneState still holds the
		// previous state.
		switch(mainState)
		{
			case ESceneState.PauseState:	SetActivePauseState(subState);			break;
			case ESceneState.IntroState:	SetActiveIntroState(subState);			break;
			case ESceneState.ReadyState:	SetActiveReadyState(subState);			break;
			case ESceneState.SetReadyState:	SetActiveSetReadyState(subState);		break;
			case ESceneState.FoulState:		SetActiveFoulState(subState);			break;
			case ESceneState.TimeOutState:	SetActiveTimeOutState(subState);		break;
			case ESceneState.DisqualifyState: SetActiveDisqualifyState(subState);	break;
			case ESceneState.PlayState:		SetActivePlayState(subState);			break;
			case ESceneState.SetEndState:		SetActiveSetEndState(subState);		break;
			case ESceneState.EndGameState:	SetActiveEndState(subState);			break;
			case ESceneState.AwardState:	SetActiveAwardState(subState);			break;
			// An unlisted main state returns without changing the state or turning polling on.
			default: return;
		}

		// Turns polling back on so SceneStateUpdate can check the new state.
		_isUpdateSceneStateEnable = true;
		_sceneState = mainState;
		_sceneSubState = subState;
	}
	
	//=======================================================================
	// SetActivePauseState()
	//-----------------------------------------------------------------------
	// 일시정지 상태 (사용안함).
	//=======================================================================
	protected void SetActivePauseState(int subState)
	{		
	}
	//=======================================================================
	// SetActiveIntroState()
	//-----------------------------------------------------------------------
	// 인트로 상태.
	//=======================================================================
	protected virtual void SetActiveIntroState(int subState)
	{
		switch(subState)
		{
			// Sub-state 1 resets the frame counter and the timer and sets up both reward flags. It
			// also hides the honor platform, which requires LinkStageObject to have found it.
			case 1 :
				_isEnableUpdateStageFrameCount = false;
				_updateStageFrameCount = 0;
				if(_timeScript != null) { _timeScript.set_time(0); }
				Util.Init_GameReward(BaseGame.isGameReward);
				Util.Init_GameReward(BaseGame.isSetReward);
				_honorPlatformObj.gameObject.SetActiveRecursively(false);
				break;
			case 2 : break;
		}
	}
	//=======================================================================
	// SetActiveReadyState()
	//-----------------------------------------------------------------------
	// 준비 상태.
	//=======================================================================
	protected virtual void SetActiveReadyState(int subState)
	{
		switch(subState)
		{
			case 3 :
					// Ready sub-states 3 and 4 use subTypes CommonTypeCount and CommonTypeCount +
					// 1 so that both intro UI commands can be queued without being dropped as
					// duplicates.
					PushOneStageCommand(ESceneCommand.ShowUIWMRecordIntro, (int)ENWGameType.CommonTypeCount, 0.0f, 0.0f);
					PushOneStageCommand(ESceneCommand.ShowUIImgFont, 1, 0.0f, 0.0f);	// 준비.
					break;
			case 4 :
					PushOneStageCommand(ESceneCommand.ShowUIWMRecordIntro, (int)(ENWGameType.CommonTypeCount) + 1, 0.0f, 0.0f);
					PushOneStageCommand(ESceneCommand.ShowUIImgFont, 2, 0.0f, 0.0f);	// Go.
					PushOneStageCommand(ESceneCommand.ShowUIGame, 14, 0.0f, 0.0f);
					// The mission display is shown only when a mission exists.
					if(BaseQuest.instance().Check_ExistenceMission()){ BaseQuest.instance().ShowMission(true); }	
					break;
		}
	}
	//=======================================================================
	// SetActiveSetReadyState()
	//-----------------------------------------------------------------------
	// Qualified(종목)준비 상태.
	//=======================================================================
	protected virtual void SetActiveSetReadyState(int subState)
	{
		// Runs for every sub-state; the argument is ignored.
		Util.Init_GameReward(BaseGame.isSetReward);
	}
	//=======================================================================
	// SetActiveFoulState()
	//-----------------------------------------------------------------------
	// Foul 상태.
	//=======================================================================
	protected virtual void SetActiveFoulState(int subState)
	{
		// Stores the foul record first. It then queues the foul font after 1 second and a change
		// to main state 7 after 3 seconds; both delays count from when the commands were queued.
		GameTimeRecordFoul();
		_uiGuide.SetVisibleCurrentGuide(false);
		PushOneStageCommand(ESceneCommand.ShowUIGame, 15, 0.0f, 0.0f);
		PushOneStageCommand(ESceneCommand.ShowUIControl, 1, 0.0f, 0.0f);
		PushOneStageCommand(ESceneCommand.ShowUIImgFont, 5, 0.0f, 1.0f);				// Foul.
		PushOneStageCommand(ESceneCommand.SceneStateChange, 7, 0.0f, 3.0f);	// Change Sub Play State : PlayForEnd
		if(BaseQuest.instance().Check_ExistenceMission()){ BaseQuest.instance().ShowMission(false); }
	}
	//=======================================================================
	// SetActiveTimeOutState()
	//-----------------------------------------------------------------------
	// TimeOut 상태.
	//=======================================================================
	protected virtual void SetActiveTimeOutState(int subState)
	{
		// Same sequence as Foul, but the timeout font shows at once and the change to state 7
		// comes after 2 seconds.
		GameTimeRecordTimeOut();
		_uiGuide.SetVisibleCurrentGuide(false);
		PushOneStageCommand(ESceneCommand.ShowUIGame, 15, 0.0f, 0.0f);
		PushOneStageCommand(ESceneCommand.ShowUIControl, 1, 0.0f, 0.0f);
		PushOneStageCommand(ESceneCommand.ShowUIImgFont, 7, 0.0f, 0.0f);					// TimeOut.
		PushOneStageCommand(ESceneCommand.SceneStateChange, 7, 0.0f, 2.0f);		// Change Sub Play State : PlayForEnd
		if(BaseQuest.instance().Check_ExistenceMission()){ BaseQuest.instance().ShowMission(false); }
	}
	//=======================================================================
	// SetActiveDisqualifyState()
	//-----------------------------------------------------------------------
	// 실격 상태.
	//=======================================================================
	protected virtual void SetActiveDisqualifyState(int subState)
	{
		// Stops frame counting, then ranks records and turns on the player's personal record.
		_isEnableUpdateStageFrameCount = false;
		_updateStageFrameCount = 0;
		Util.Check_RankRecord();
		CharManager.GetInstance().PlayerUserActivePersonRecord();

		// Qualifiy XCounter Time Out..
		if(CharManager.GetInstance().PlayerUserAsset.GetPlayerRecord().record == 0)	
		{ 
			// Reached only when the record is 0, which GameTimeRecordFoul stores.
			PushOneStageCommand(ESceneCommand.ShowUIImgFont, 8, 0.0f, 0.0f);	
		}
	}	
	//=======================================================================
	// SetActivePlayState()
	//-----------------------------------------------------------------------
	// Play 상태.
	//=======================================================================
	protected virtual void SetActivePlayState(int subState)
	{
		switch(subState)
		{
			// Only sub-state 5 starts frame counting from zero.
			case 5 : 
					_isEnableUpdateStageFrameCount = true;
					_updateStageFrameCount = 0;
				break;
				
		}
	}	
	//=======================================================================
	// SetActiveSetEndState()
	//-----------------------------------------------------------------------
	// Qualified(종목)의 종료 상태.
	//=======================================================================
	protected virtual void SetActiveSetEndState(int subState)
	{
		switch(subState)
		{
			// Only sub-state 8 stops frame counting.
			case 8 :
					_isEnableUpdateStageFrameCount = false;
					_updateStageFrameCount = 0;
				break;
				
		}
	}

	//=======================================================================
	// SetActiveEndState()
	//-----------------------------------------------------------------------
	// Game 종료 상태.
	//=======================================================================
	protected virtual void SetActiveEndState(int subState)
	{
		switch(subState)
		{
			// Sub-state 9 stores the final time and hides the game UI and mission. Sub-state 10
			// shows the personal record and stops frame counting.
			case 9 :
					GameTimeRecordStop();
					PushOneStageCommand(ESceneCommand.ShowUIGame, 15, 0.0f, 0.0f);
					if(BaseQuest.instance().Check_ExistenceMission()){ BaseQuest.instance().ShowMission(false); }	
					break;
			case 10 : 
					PushOneStageCommand(ESceneCommand.ShowUIPersonRecord, 0, 0.0f, 0.0f);
					_isEnableUpdateStageFrameCount = false;
					_updateStageFrameCount = 0;
				break;
		}
	}
	
	//=======================================================================
	// SetActiveAwardState()
	//-----------------------------------------------------------------------
	// 시상대 put 상태.
	//=======================================================================
	protected virtual void SetActiveAwardState(int subState)
	{
		// 시상대 put.
		iTweenCameraMgmt.GetInstance().CameraFadeOut();
		// The platform must have been found by LinkStageObject, since it is used without a null
		// check.
		_honorPlatformObj.gameObject.SetActiveRecursively(true);
		JoinGameUIMgmt.GetInstance().UiSoundMgmt.Play_Music(CM_SOUND.BG_OLYMPIC_EVENT, false);
		
		// Calls start_RewardingmoveAni on the object named "UI_Player_rewarding_Prefab" through
		// ObjectTools.
		ObjectTools.Use_GameObj_Method("UI_Player_rewarding_Prefab", "start_RewardingmoveAni");
	}


	//--------------
	// Button Click
	//--------------
	//=======================================================================
	// IntroPListUINextBtn()
	//-----------------------------------------------------------------------
	// Intro PanelList UI Next Btn Click.
	//=======================================================================
	public virtual void IntroPListUINextBtn()
	{
		// Repeated clicks before the command fires are dropped because the same main/sub pair is
		// already pending. The command carries sub-state 2 and fires on the next update.
		PushOneStageCommand(ESceneCommand.SceneStateChange, 2, 2.0f, 0.0f);		// Change Sub Intro State : IntroUIReady.
	}
	//=======================================================================
	// IntroPlayerUINextBtn()
	//-----------------------------------------------------------------------
	// Intro Player UI Next Btn Click.
	//=======================================================================
	public virtual void IntroPlayerUINextBtn()
	{
		// Queues a change to main state 3 with sub-state 3; extra clicks before it fires are
		// ignored as duplicates.
		PushOneStageCommand(ESceneCommand.SceneStateChange, 3, 3.0f, 0.0f);		// Change Sub Intro State : IntroUIReady.
	}
	//=======================================================================
	// PersonRecordUINextBtn()
	//-----------------------------------------------------------------------
	// PersonRecord UI Next Btn Click.
	//=======================================================================
	public virtual void PersonRecordUINextBtn()
	{
		// A pending set reward shows the rewards popup first. Otherwise the quest result is shown
		// if a mission exists, or the plain result if not.
		if (Util.Check_GameReward(BaseGame.isSetReward) == true)
		{
			PushOneStageCommand(ESceneCommand.ShowUIRewardsPopup, 24, 0.0f, 0.0f);
		}
		else
		{	// Quest 체크.
			if(BaseQuest.instance().Check_ExistenceMission())
			{ PushOneStageCommand(ESceneCommand.ShowUIQuestResult, 0, 1.0f, 0.0f); }
			else
			{ PushOneStageCommand(ESceneCommand.ShowUIResult, 0, 0.0f, 0.0f); }
		}
	}
	//=======================================================================
	// RewardsUINextBtn()
	//-----------------------------------------------------------------------
	// Rewards UI Next Btn Click.
	//=======================================================================
	public virtual void RewardsUINextBtn()
	{
		// Same reward check as PersonRecordUINextBtn, but without the quest branch.
		if (Util.Check_GameReward(BaseGame.isSetReward) == true)
		{
			PushOneStageCommand(ESceneCommand.ShowUIRewardsPopup, 24, 0.0f, 0.0f);
		}
		else
		{
			PushOneStageCommand(ESceneCommand.ShowUIResult, 0, 0.0f, 0.0f);
		}
	}
}
