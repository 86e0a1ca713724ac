/*
 * Runs a pole-jump scene as a lazily created stage manager built on SceneStageManager. Initialize
 * prepares the base class, looks up UI components, initializes the character manager, connects
 * game info, links named stage objects and positions them, then calls RestartPlay. Each
 * UpdateStage call runs the base update and keeps two decoration cameras aimed at the player. The
 * state-entry overrides and button handlers mostly queue ESceneCommand entries with
 * PushOneStageCommand, so the flow moves on through queued state changes. _currentSet counts the
 * sets, and once it reaches MaxSetPlay the result and reward path replaces another set.
 */
using UnityEngine;

public class PjumpSceneStageMgmt : SceneStageManager
{
	#region - Variable -
	/// <summary>
	/// Compared against _currentSet to choose between another set (state change 4) and ending the
	/// game, and published as BaseGame.setNumberMax.
	/// </summary>
	protected const int MaxSetPlay = 3;
	
	/// <summary>
	/// The accumulator is reset to zero rather than reduced, so extra time past 0.02 s is dropped:
	/// with a deltaTime of 0.03 the cameras re-aim on every call.
	/// </summary>
	protected const float UpdateDecorationCameraCycle = 0.02f;
	
	/// <summary>
	/// Set to 0 by RestartPlay and incremented on each SetReady entry, so it is 1-based during a
	/// set while BaseGame.setNumber holds the 0-based value.
	/// </summary>
	protected int _currentSet;
	
	protected float _accrueTimeDecorationCamera;
	
	// Referenced components
	protected PjumpUIControl _pjumpUIControl;
	#endregion - Variable -
	
	#region - Protected Method -
	/// <summary>
	/// The indices used in this class match positions in this list (0 start position, 1 and 2
	/// decoration cameras, 4 'ef_pole_point', 5 to 7 the analyze and input lines), so reordering or
	/// inserting names shifts those objects.
	/// </summary>
	protected string[] _linkStageObjNames = { "StartPos", "pol_camera002", "pol2_camera002", "pol_bar", "ef_pole_point",
												"pole_jump_analyze", "pole_jump_line_01", "pole_jump_line_02",
												"JumpCameraPos", "MattressBox", "pol_mattress" };

	/// <summary>
	/// Protected, so instances come only through GetInstance.
	/// </summary>
	protected PjumpSceneStageMgmt() { }
	#endregion - Protected Method -

	#region - Public Method -
	// 최초 한번만 호출되는 함수 - Scene이 최초 실행되었을 때 PjumpMain에서 호출
	public static PjumpSceneStageMgmt GetInstance()
	{
		// The instance is kept in the base-class field _stageMgmtInstance; if another
		// SceneStageManager subclass already occupies it, the cast below throws instead of
		// creating a pole-jump manager.
		if (_stageMgmtInstance == null)
		{
			_stageMgmtInstance  = new PjumpSceneStageMgmt();
		}

		return (PjumpSceneStageMgmt)_stageMgmtInstance;
	}
	
	// Referenced components setting
	public PjumpUIControl PjumpUIControl { get { return _pjumpUIControl; } }
	
	/// <summary>
	/// Returns false at the first failing step (base initialize, game-info connect, object
	/// linking); later steps are skipped and play is not restarted. The sceneGameMode argument is
	/// not read here.
	/// </summary>
	public bool Initialize(ESceneGameMode sceneGameMode)
	{
		if (base.Initialize() == false) return false;
		
		// For testing - status
		_timeOutCheck = 4000;

		// Referenced components setting
		_uiGuide			= CommonMisc.GetComponent<UIPolejumpGuide>("UIPolejumpGuide");
		_pjumpUIControl		= CommonMisc.GetComponent<PjumpUIControl>("PjumpUIControl");
		
		// Initialize char mgmt
		PjumpCharMgmt.GetInstance().Initialize();
		
		// 게임정보 가져오기 - 가장 먼저 해야 함(SceneGameState설정에 영향)
		if (JoinGameInfoMgmt.GetInstance().Connect(EN_GAMETYPE.EN_POLEJUMP) == false) return false;
		
		// Link준비
		if (LinkStageObject(ref _linkStageObjNames, _linkStageObjNames.Length) == false)
			return false;
	
		// Must follow LinkStageObject, which fills _stageLinkObjs, and PjumpCharMgmt
		// initialization, because it reaches into the player's char control.
		InitLinkStageObjectMove();
				
		// Start play
		RestartPlay();

		return true;
	}
	
	/// <summary>
	/// After the base release, clears both animation-data singletons, so the next GetInstance on
	/// either rebuilds its table.
	/// </summary>
	public override void Release()
	{
		base.Release();
		
		TempPjumpAnimData.ReleaseInstance();
		TempPoleAnimData.ReleaseInstance();
	}

	/// <summary>
	/// Example: with deltaTime 0.01, the first call leaves the accumulator at 0.01, and the second
	/// reaches 0.02, re-aims both cameras and resets it to 0.
	/// </summary>
	public override void UpdateStage(float deltaTime)
	{
		base.UpdateStage(deltaTime);
		
		_accrueTimeDecorationCamera += deltaTime;
		if (_accrueTimeDecorationCamera >= UpdateDecorationCameraCycle)
		{
			_accrueTimeDecorationCamera = 0f;
			
			// The player comes from CharManager, not from PjumpCharMgmt.
			Transform playerTransform = CharManager.GetInstance().PlayerUserAsset.transform;
			
			// Look decoration camera - sitting down
			GameObject downCamObj = GetLinkStageObject(1);
			downCamObj.transform.LookAt(playerTransform);
			
			// Look decoration camera - standing up
			GameObject upCamObj = GetLinkStageObject(2);
			upCamObj.transform.LookAt(playerTransform);
		}
	}
	
	/// <summary>
	/// Works on link object 4 and its three child particle systems. On play each system is cleared
	/// before Play so it restarts empty; on stop each is stopped, then cleared, so no particles
	/// remain.
	/// </summary>
	public void EffectJumpPushLine(bool isPlay)
	{
		GameObject effectObj = _stageLinkObjs[4];
		
		if (isPlay == true)
		{
			effectObj.GetComponent<Animation>().Play();
			
			ParticleSystem partiSys;
			partiSys = CommonMisc.GetComponent<ParticleSystem>(effectObj, "pol_point_dummy000");
			partiSys.Clear(true);
			partiSys.Play();
			
			partiSys = CommonMisc.GetComponent<ParticleSystem>(effectObj, "pol_point_dummy001");
			partiSys.Clear(true);
			partiSys.Play();
			
			partiSys = CommonMisc.GetComponent<ParticleSystem>(effectObj, "pol_point_dummy002");
			partiSys.Clear(true);
			partiSys.Play();
		}
		else
		{
			effectObj.GetComponent<Animation>().Stop();
			
			ParticleSystem partiSys;
			partiSys = CommonMisc.GetComponent<ParticleSystem>(effectObj, "pol_point_dummy000");
			partiSys.Stop();
			partiSys.Clear(true);
			
			partiSys = CommonMisc.GetComponent<ParticleSystem>(effectObj, "pol_point_dummy001");
			partiSys.Stop();
			partiSys.Clear(true);
			
			partiSys = CommonMisc.GetComponent<ParticleSystem>(effectObj, "pol_point_dummy002");
			partiSys.Stop();
			partiSys.Clear(true);
		}
	}

	/// <summary>
	/// Needs Initialize to have run first; before that _pjumpUIControl is null.
	/// </summary>
	public override void ShowControlUI(int touchControlState)
	{
		_pjumpUIControl.ShowControlUI(touchControlState);
	}
	
	/// <summary>
	/// Puts the game back at set 0 of MaxSetPlay and resets the guide; SetReady later moves the set
	/// count to 1.
	/// </summary>
	protected override void RestartPlay()
	{
		base.RestartPlay();
		
		// Initialize
		_currentSet = 0;
		BaseGame.setNumber 		= _currentSet;
		BaseGame.setNumberMax	= MaxSetPlay;
		
		_uiGuide.Reset();
		PushOneStageCommand(ESceneCommand.ShowUIControl, 1, 0f, 0f);
	}
	
	/// <summary>
	/// Copies only the x coordinate of named scene markers onto link objects 5, 6 and 7, keeping
	/// their y and z.
	/// </summary>
	protected void InitLinkStageObjectMove()
	{
		Vector3 v3 = Vector3.zero;
		Transform trans = null;
		
		// Move - jump analyze line 
		trans = _stageLinkObjs[5].transform;
		v3 = trans.position;
		v3.x = GameObject.Find("JumpAnalyzePos").transform.position.x;
		trans.position = v3;
		
		// Move - jump pushed input line 
		trans = _stageLinkObjs[6].transform;
		v3 = trans.position;
		v3.x = GameObject.Find("JumpPushLinePos").transform.position.x;
		trans.position = v3;
		
		// Move - effect
		Transform effectTrans = _stageLinkObjs[4].transform;
		// v3 still holds the push line's new position, so the effect is placed exactly on the
		// moved object 6.
		effectTrans.position = v3;
		
		// Move - jump released input line 
		trans = _stageLinkObjs[7].transform;
		v3 = trans.position;
		v3.x = GameObject.Find("JumpReleaseLinePos").transform.position.x;
		trans.position = v3;
		
		// Hide effects
		((PjumpCharControl)PjumpCharMgmt.GetInstance().PlayerUserAsset.CharControl).HideJumpTouchUI();
	}
	#endregion - Public Method -

	#region - State Related -
	// Intro
	protected override void SetActiveIntroState(int subState)
	{
		base.SetActiveIntroState(subState);
		
		// Any other subState only runs the base behaviour.
		switch (subState)
		{
		// Introduction between characters.
		case 1:
			// The player is placed at the linked StartPos object and idles while camera path 0
			// plays; the player list is queued with 2 as the last argument.
			Vector3 startPos = _stageLinkObjs[0].transform.position;
			PjumpCharMgmt.GetInstance().SetRestartPos(ref startPos);
			
			PjumpCharMgmt.GetInstance().PlayerUserAsset.PlayAnimation(EAnimGroupType.Idle, 0, 0f);

			PjumpCameraMgmt.GetInstance().PlayPath(0);

			PushOneStageCommand(ESceneCommand.ShowUIPlayerList, 0, 0f, 2f);
			break;
		
		// Player recognition time.
		case 2:
			PjumpCameraMgmt.GetInstance().PlayPath(3);

			PushOneStageCommand(ESceneCommand.ShowUIPlayer, 0, 0f, 0.2f);
			break;
		}
	}
	
	// SetReady
	protected override void SetActiveSetReadyState(int subState)
	{
		base.SetActiveSetReadyState(subState);
				
		_uiGuide.Reset();
		PushOneStageCommand(ESceneCommand.ShowUIControl, 1, 0f, 0f);
		
		// Umpire stand animation
		CommonMisc.GetComponent<cm_umpire>("chr_umpire").set_animation(UMPIRE_TYPE.STAND);
		
		// Init values
		++_currentSet;
		// Example: entering the second set makes _currentSet 2 and setNumber 1.
		BaseGame.setNumber = _currentSet - 1;
		
		// First set
		if (_currentSet == 1)
		{
			// Only the first set clears the accumulated set scores, so later sets add to them.
			PjumpCharMgmt.GetInstance().ClearSetScore();
			
			PushOneStageCommand(ESceneCommand.ShowUIWMRecordIntro, 16, 0f, 0f);
		}
		
		// Preview - 3 - 2 - 1 - start
		PushOneStageCommand(ESceneCommand.ShowUIImgFont, 4, _currentSet, 0.5f);
		
		// Init position only
		Vector3 startPos = _stageLinkObjs[0].transform.position;
		PjumpCharMgmt.GetInstance().SetRestartPos(ref startPos);
		
		PjumpCharMgmt.GetInstance().PlayerUserAsset.PlayAnimation(EAnimGroupType.Ready, 0, 0f);
		
		PjumpCameraMgmt.GetInstance().PlayPath(4);
		
		ObjectTools.panelBringInForward ( "UI_Polejump_ControlBG" );
	}
	
	// Play
	protected override void SetActivePlayState(int subState)
	{
		// Only subState 5 queues work; subState 6 and all others only run the base behaviour.
		base.SetActivePlayState(subState);
		
		switch (subState)
		{
		// Start
		case 5:
			if (_currentSet == 1)
			{
				// Move Olympic flag
				ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "start_moveAniOlympicflag");
				
				PushOneStageCommand(ESceneCommand.ShowUIWMRecordIntro, 17, 0f, 0f);

				// Start - mission mgmt
				if (BaseQuest.instance().Check_ExistenceMission() == true)
				{
					BaseQuest.instance().ShowMission(true);
				}
			}
			
			PushOneStageCommand(ESceneCommand.ShowUIImgFont, 6, 0f, 0f); // Display - 'Start!'
			PushOneStageCommand(ESceneCommand.ShowUIGuide, 0, 1f, 0f);
			PushOneStageCommand(ESceneCommand.ShowUIGame, 14, 0f, 0f); // Display - play time
			PushOneStageCommand(ESceneCommand.ShowUIControl, 2, 0f, 0f); // UI control
	
			// Queues the change to state 8; this state change, not the input code, ends the play
			// phase here.
			PushOneStageCommand(ESceneCommand.SceneStateChange, 8, 6f, 0f);
			
			// Panel Dismiss BackgroundBarBack
			ObjectTools.panelDismissBack ( "UI_Polejump_ControlBG" );
			
			break;
			
		// End
		case 6:
			
			break;
		}
	}
	
	// SetEnd	
	protected override void SetActiveSetEndState(int subState)
	{
		// Command timing for subState 7, traced through delayTime: no foul gives set record at 0,
		// banner at 0.5 and state change at 2.5; a foul pushes these to 0.5, 1.0 and 3.0.
		base.SetActiveSetEndState(subState);

		// Check point
		if (subState == 7)
		{
			// Cast to int for the set score, which truncates toward zero (5.7 becomes 5), while
			// the foul check below compares the float value.
			float jumpPoint = ((PjumpCharAsset)PjumpCharMgmt.GetInstance().PlayerUserAsset).JumpScore; // m 
			
			// Move collected score from _jumpScore to _setScore
			PjumpCharMgmt.GetInstance().UpdateSetScore((int)jumpPoint);
			
			PushOneStageCommand(ESceneCommand.ShowUIGame, 15, 0f, 0f);
			
			float delayTime = 0f;
			
			// Foul check
			if (jumpPoint == 0)
			{
				CommonMisc.GetComponent<cm_umpire>("chr_umpire").set_animation(UMPIRE_TYPE.RED_UP); // Umpire red up animation
				
				PushOneStageCommand(ESceneCommand.ShowUIImgFont, 5, 0f, delayTime); // Display - 'Foul!'
				
				delayTime += 0.5f;
			}
			
			// Record - set
			PushOneStageCommand(ESceneCommand.ShowUISetRecord, 18, 0f, delayTime);
			
			delayTime += 0.5f;
			
			// Banner show (Skip if all set has been completed)
			if (_currentSet < MaxSetPlay)
			{
				// On the last set no banner is shown; mission display is handled instead.
				PushOneStageCommand(ESceneCommand.ShowUISetRanking, 20, 0f, delayTime); // Banner show
			}
			// 마지막 세트 경기시 setEnd에서 미션 처리
			else
			{
				if (BaseQuest.instance().Check_ExistenceMission() == true)
				{
					BaseQuest.instance().ShowMission(false);
				}	
			}
			
			delayTime += 2f;
			
			// Game set review,
			PushOneStageCommand(ESceneCommand.SceneStateChange, 9, 8f, delayTime);
		}
		else if (subState == 8)
		{
			// SubState - 'SetEndRetry'에서 GUI제어
			
			// Hide if all set has been completed
			if (_currentSet < MaxSetPlay)
			{
				// Hides the banner queued in subState 7, under the same condition that showed it.
				PushOneStageCommand(ESceneCommand.ShowUISetRanking, 21, 0f, 0f); // Hide
			}
			
			// Check reward
			if ( Util.Check_GameReward ( BaseGame.isSetReward ) == true )
			{
				// Move Olympic flag
				ObjectTools.Use_GameObj_Method( "UI_SetRecord_Prefab",  "stop_moveAni" );
				// With no reward, RewardsUINextBtn is called directly, so set advance follows the
				// same path as the button press.
				PushOneStageCommand(ESceneCommand.ShowUIRewardsPopup, 24, 0f, 0.5f);
			}
			else
			{
				// 게임에 보상이 없으면 바로 호출
				RewardsUINextBtn ();
			}
		}
	}

	// End
	protected override void SetActiveEndState(int subState)
	{
		// A recorded value of 0 is treated as disqualification and sends the scene to state 7;
		// otherwise the log, if present, is saved before moving to state 10.
		base.SetActiveEndState(subState);
		
		// End - start
		if (subState == 9)
		{
			// Disqualified
			if (CharManager.GetInstance().PlayerUserAsset.GetPlayerRecord().record == 0f)
			{
				PushOneStageCommand(ESceneCommand.SceneStateChange, 7, 0f, 0f);
			}
			else
			{
				// Log. Save collected data    
				cm_logSystem logSystem = CharManager.GetInstance().PlayerUserAsset.CharControl.CharLogSystem;
				if (logSystem != null)
				{
					logSystem.SaveData();   
				}
				
				PushOneStageCommand(ESceneCommand.SceneStateChange, 10, 10f, 0f);
			}
		}
	}

	protected override void SetActiveDisqualifyState(int subState)
	{
		base.SetActiveDisqualifyState(subState);
		
		// The delay is 5 s for a zero record and 0 otherwise, and applies to both result screens.
		float delayTime = 0f;
		
		// 실격이면 5초 더 대기 - 실격 사유 보여줄 시간 줌
		if (CharManager.GetInstance().PlayerUserAsset.GetPlayerRecord().record == 0f)
		{
			delayTime = 5f;
		}
		
		if (BaseQuest.instance().Check_ExistenceMission() == true)
		{
			PushOneStageCommand(ESceneCommand.ShowUIQuestResult, 0, 0f, delayTime); // Recording UI show
		}
		else
		{
			PushOneStageCommand(ESceneCommand.ShowUIResult, 0, 0f, delayTime); // Recording UI show
		}
	}

	protected override void SetActiveAwardState(int subState)
	{
		base.SetActiveAwardState(subState);
		
		// Podium layout: 1st at height 1 on the podium x/z, 2nd at 0.79 offset 1.5 toward -z, 3rd
		// at 0.6 offset 1.5 toward +z, all turned 90 degrees about y.
		PjumpCameraMgmt.GetInstance().PlayPath(18);
		
		Vector3 rotY = new Vector3(0f, 90f, 0f);
		Vector3 podiumPos = _honorPlatformObj.transform.position;
		
		// Player 1st place
		Vector3 pos1 = new Vector3(podiumPos.x, 1f, podiumPos.z);
		// Player 2nd place
		Vector3 pos2 = new Vector3(podiumPos.x, 0.79f, podiumPos.z - 1.5f);
		// Player 3rd place
		Vector3 pos3 = new Vector3(podiumPos.x, 0.6f, podiumPos.z + 1.5f);
		
		// Order matters: entries are 1st, 2nd, 3rd place positions.
		Vector3[] awardPos = new Vector3[3]{pos1,pos2,pos3};
		PjumpCharMgmt.GetInstance().AssetActiveAward(ref awardPos, ref rotY);	
	}
	#endregion - State Related -

	#region - Btn Events -
	// Introduction Player UI 이벤트 버튼
	public override void IntroPlayerUINextBtn()
	{
		// Queues the same state change 4 that RewardsUINextBtn uses to start another set.
		PushOneStageCommand(ESceneCommand.SceneStateChange, 4, 0f, 0f);
	}
	
	// Introduction Player Record UI 이벤트 버튼
	public override void PersonRecordUINextBtn()
	{
		if(BaseQuest.instance().Check_ExistenceMission() == true)
		{
			// The quest result passes 1.0 as the third argument where the plain result passes 0.
			PushOneStageCommand(ESceneCommand.ShowUIQuestResult, 0, 1.0f, 0f); // Recording UI show
		}
		else
		{	
			PushOneStageCommand(ESceneCommand.ShowUIResult, 0, 0f, 0f); 
		}
	}
	
	// Rewards UI 이벤트 버튼
	public override void RewardsUINextBtn()
	{
		// Decision order: a pending reward only queues popup 24; otherwise an active mission (all
		// three checks true) shows popup 22 and the mission animation, and the set does not
		// advance; otherwise another set starts or, after the last set, the final record and state
		// change 10 are queued.
		bool		isMission	= false;
		
		// Check reward
		if ( Util.Check_GameReward ( BaseGame.isSetReward ) == true )
		{
			PushOneStageCommand(ESceneCommand.ShowUIRewardsPopup, 24, 0f, 0f);
		}
		else
		{
			// Mission
			if ( BaseQuest.instance().Check_ExistenceMission() && BaseQuest.instance().dataType != 0 && TelrevioManager.IsQuest() == true )
			{
				isMission		= true;
				BaseQuest.instance().ShowMission(false);
				PushOneStageCommand(ESceneCommand.ShowUIRewardsPopup, 22, 0f, 0f);
				CharManager.GetInstance().PlayerUserAsset.MissionPlayAnimation(true);
			}
			
			if ( isMission == false )
			{
				// Start another set
				if (_currentSet < MaxSetPlay)
				{
					// Move Olympic flag
					ObjectTools.Use_GameObj_Method( "UI_SetRecord_Prefab",  "start_moveAni" );
					PushOneStageCommand(ESceneCommand.SceneStateChange, 4, 0f, 0f);
				}
				// Into the end game
				else
				{
					PushOneStageCommand(ESceneCommand.ShowUISetRecord, 19, 0f, 0f);
					
					// Claim
					PushOneStageCommand(ESceneCommand.SceneStateChange, 10, 9f, 0f);
				}
			}
		}
	}
	#endregion - Btn Events -
}
