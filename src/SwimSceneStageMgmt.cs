/*
 * Runs the swim scene's stage flow on top of SceneStageManager as a lazily created singleton.
 * Initialize links three named scene objects, loads water effects (plus the audience in versus
 * mode), sets up game time and the camera start, then restarts play. The SetActive overrides react
 * as each scene state and sub state begins, choosing camera paths, character animations and UI
 * commands queued through PushOneStageCommand. UpdateStage keeps a rail camera level with the
 * leading character after the play states, and SceneStateUpdateExtend queues the end of the game
 * once all characters finish. TempSwimAnimData holds the swim animation groups as a separate
 * singleton that Release drops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スイム§j　
/// </summary>
public class SwimSceneStageMgmt : SceneStageManager {

	protected SwimUIControl _swimUIControl;
	protected GameObject _decorationRailCam = null;

	protected SwimSceneStageMgmt()
	{
	}
	
	/// <summary>
	/// Keeps the instance in the base class field and casts it back, so that field must not already
	/// hold another stage manager type.
	/// </summary>
	static public SwimSceneStageMgmt GetInstance()
	{
		if (_stageMgmtInstance == null)
		{
			_stageMgmtInstance = new SwimSceneStageMgmt();
		}
		
		return (SwimSceneStageMgmt)_stageMgmtInstance;
	}
	
	/// <summary>
	/// Order matters because the linked objects are used by index: 0 gives the restart position, 1
	/// is moved to the player's x at the intro, and 2 becomes the decoration rail camera.
	/// </summary>
	protected string[] _linkStageObjNames = new string[]
	{
		"pool_stand",																// 表彰台
		"MyLane",																	// 自分のレーン，演出開始時の移動に必要
		"obj_pool_railcam",															// 演出のレールカメラ(移動をしないのでオフ)
	};
	
//*************************************************************************
//	Property
//*************************************************************************

	public SwimUIControl UISwimControl
	{
		get { return _swimUIControl; }
	}
	
//*************************************************************************
//	Public
//*************************************************************************

	public bool Initialize(MainSwim.ESwimGameType swimGameType, ESceneGameMode sceneGameMode)
	{
		// Stops and returns false at the first failing step: base setup, joining the swim game
		// info, or linking the stage objects. RestartPlay then does not run.
		if (base.Initialize() == false)
		{
			return false;
		}
		
		_timeOutCheck = 10000;
		
//*************************************************************************
//	UIControl
//*************************************************************************
		_uiGuide = CommonMisc.GetComponent<UISwimGuide>("UISwimGuide");
		_swimUIControl = CommonMisc.GetComponent<SwimUIControl>("SwimUIControl");

//*************************************************************************
//	CharManager
//*************************************************************************
		SwimCharMgmt.GetInstance().Initialize();
		
		if (JoinGameInfoMgmt.GetInstance().Connect(EN_GAMETYPE.EN_SWIM) == false)
		{
			return false;
		}

//*************************************************************************
//	Stadium
//*************************************************************************

		if (LinkStageObject(ref _linkStageObjNames, 3) == false)
		{
			//LinkObjError
			return false;
		}
		
		// Versus mode adds the audience effect on chr_epex to the three water effects that both
		// branches share.
		if (BaseGame.gameMode == SceneGameMode.VERSUS)
		{
			EffectLoadInfo[] loadInfo = new EffectLoadInfo[]
			{
				//	客席
				new EffectLoadInfo(null, GameObject.Find("chr_epex"), Vector3.zero, true, -1, "Effect/stadium/ex_people01"),
				// 水エフェクト1－１
				new EffectLoadInfo(null, GameObject.Find("pool_water01"), Vector3.zero, true, -1, "Effect/water_swim/Water_swim_info_1"),
				// 水エフェクト1－２
				new EffectLoadInfo(null, GameObject.Find("pool_water02"), Vector3.zero, true, -1, "Effect/water_swim/Water_swim_info_2"),
				// 水エフェクト2
				new EffectLoadInfo(null, GameObject.Find("in_water_pool"), Vector3.zero, true, -1, "Effect/water_swim/Water_swim_info_3"),
			};
			
			InitSceneTextureAnim(loadInfo);
		}
		else
		{
			EffectLoadInfo[] loadInfo = new EffectLoadInfo[]
			{
				// 水エフェクト1－１
				new EffectLoadInfo(null, GameObject.Find("pool_water01"), Vector3.zero, true, -1, "Effect/water_swim/Water_swim_info_1"),
				// 水エフェクト1－２
				new EffectLoadInfo(null, GameObject.Find("pool_water02"), Vector3.zero, true, -1, "Effect/water_swim/Water_swim_info_2"),
				// 水エフェクト2
				new EffectLoadInfo(null, GameObject.Find("in_water_pool"), Vector3.zero, true, -1, "Effect/water_swim/Water_swim_info_3"),
			};
			
			InitSceneTextureAnim(loadInfo);
		}
		

//*************************************************************************
//	Stage内部管理
//*************************************************************************
		//ゲームタイムの初期化
		InitializeGameTime(9);
		
		{
			//カメラパスの先頭の位置に補正をかける
			Vector3 pos = Vector3.zero;
			// Shifts the camera path start by 2 units per lane from -4: lane 0 gives -4, lane 2
			// gives 0, and lane 4 gives 4.
			pos.x = CharManager.GetInstance().PlayerUserAsset.PlayerLine * 2.0f - 4.0f;
			SwimCameraMgmt.GetInstance().CameraPathPositionRevision(pos);
		}
		
		// 演出カメラ物の取得(スイムだけ)
		_decorationRailCam = GetLinkStageObject(2);
	
		// Runs last, after _uiGuide and the rail camera are set, because RestartPlay resets
		// _uiGuide.
		RestartPlay();
		
		return true;
	}

	public override void Release()
	{
		// Dropping the animation singleton makes the next GetInstance rebuild its group list.
		base.Release();
		
		TempSwimAnimData.ReleaseInstance();
	}
	
	/// <summary>
	/// フレーム Update 処理
	/// </summary>
	public override void UpdateStage(float deltaTime)
	{
		base.UpdateStage(deltaTime);

		// Skips every state that compares at or below PlayState in enum order, and stops once
		// CharAssetIsGameFinish reports true.
		if (_sceneState <= ESceneState.PlayState || CharManager.GetInstance().CharAssetIsGameFinish() == true)
		{
			return;
		}
		// Only z is copied from the leading character; the rail camera keeps its own x and y.
		CharAsset tempCharAsset = CharManager.GetInstance().GetFrontCharAsset(EDirectionType.Forward);
		// 演出カメラのレールをプレイヤーの奥行き位置まで移動
		Vector3 railPos = _decorationRailCam.transform.position;
		railPos.z = tempCharAsset.transform.position.z;
		_decorationRailCam.transform.position = railPos;
	}
	
	public override void ShowControlUI(int touchControlState)
	{
		// The state value is forwarded unchanged to SwimUIControl.
		_swimUIControl.ShowControlUI(touchControlState);
	}
	

//*************************************************************************
//	Protected
//*************************************************************************
	
	protected override void RestartPlay()
	{
		base.RestartPlay();
		
		_uiGuide.Reset();
		
		// Queues the control UI command with argument 1 each time play restarts, after the guide
		// is reset.
		PushOneStageCommand(ESceneCommand.ShowUIControl, 1, 0.0f, 0.0f);
	}



//*************************************************************************
//	StageSequenceBegin	Stateエントリの拡張
//*************************************************************************
	
	protected override bool SceneStateUpdateExtend(float deltaTime)
	{
		// Handles only EndGameState and returns true for it. Any other state returns false and is
		// left to the caller.
		switch (_sceneState)
		{
			//*****************************************************************
			//	ゲーム終了
			//*****************************************************************
			case ESceneState.EndGameState:
			{
				if (_sceneSubState == (int)ESceneSubState.GameEndAnim)
				{
					// Checked on each update until every character has finished; only then are
					// timing and logs stopped.
					if (CharManager.GetInstance().AllCharAssetIsGameFinish() == true)
					{
						_isUpdateSceneStateEnable = false;
						
						//ゲーム計時終了
						StopGameTime();
						
						//ログ終了
						CharManager.GetInstance().AllCharAssetStopLogSystem();
						
						cm_logSystem logEvent = CharManager.GetInstance().PlayerUserAsset.CharControl.CharLogSystem;
						// The log is saved only when the player has one.
						if (logEvent != null){logEvent.SaveData();}
						
						// The end state's finish (sub state 10) is queued: the person record, then
						// the result, as the other events go on.
						PushOneStageCommand(ESceneCommand.SceneStateChange, (int)ESceneState.EndGameState, 10.0f, 0.0f);
					}
				}
				
				break;
			}
			default:
			{
				return (false);
			}
		}
		
		return (true);
	}


//*************************************************************************
//	StageSequenceBegin
//*************************************************************************
	
	protected override void SetActiveIntroState(int subState)
	{
		base.SetActiveIntroState(subState);
		
		switch (subState)
		{
			case (int)ESceneSubState.Intro:
			{
				// ステートの開始時にやること
				Vector3 pos = _stageLinkObjs[0].transform.position; // プレイヤーの初期位置検索用データのオブジェクト取得
				// Restart positions come from linked object 0's position before all characters
				// start idling.
				SwimCharMgmt.GetInstance().SetRestartPos(ref pos);
					
				SwimCharMgmt.GetInstance().AllCharAssetPlayAnimation(EAnimGroupType.Idle);

				// 演出開始時のプレイヤー中心位置
				Transform tempTransform = _stageLinkObjs[1].transform;
				Vector3 repPos = tempTransform.position;
				// Moves linked object 1 to the player's pawn x, keeping its y and z, before the
				// overview camera path starts.
				repPos.x = SwimCharMgmt.GetInstance().PlayerUserAsset.CharPawn.GetPosition().x;
				tempTransform.position = repPos;

				// 全体俯瞰
				SwimCameraMgmt.GetInstance().PlayPath(0);

				// 選手名リストUI表示
				PushOneStageCommand(ESceneCommand.ShowUIPlayerList, 0, 0.0f, 2.0f);

				// デコレーションレールカメラ　始点表示のためにzの値を変更
				repPos = _decorationRailCam.transform.position;
				// A z of -1 places the rail camera at its starting point for the intro;
				// UpdateStage only moves it later in the race.
				repPos.z = -1f;
				_decorationRailCam.transform.position = repPos;
				
				break;
			}
			case (int)ESceneSubState.Video:
			{
				// カメラを若干ズームアップ
				SwimCameraMgmt.GetInstance().PlayPath(3);
				// プレイヤー1選手名のみ表示
				PushOneStageCommand(ESceneCommand.ShowUIPlayer, 0, 0.0f, 0.0f);
				break;
			}
			
		}
	}
	
	protected override void SetActiveReadyState(int subState)
	{
		base.SetActiveReadyState(subState);
		
		switch (subState)
		{
			// Camera path 4 starts together with the ready command pushed to all characters.
			case (int)ESceneSubState.CountBegin:
			{

				// レディ
				SwimCameraMgmt.GetInstance().PlayPath(4);
				CharManager.GetInstance().AllCharAssetPushCommand(0.4f, 2.0f, EAnimGroupType.Ready);	
			}
			break;
			case (int)ESceneSubState.CountGo:
			{
				// GO!
				CharManager.GetInstance().AllCharAssetPushCommand(false, 0.4f, 2.0f, EAnimGroupType.Ready, 1);
				PushOneStageCommand(ESceneCommand.ShowUIGuide, 0, 1.0f, 0.0f);
				
				//タッチ操作UIのリテイクはスパート開始後でよい
				PushOneStageCommand(ESceneCommand.ShowUIControl, 2, 0.0f, 0.0f);
				break;
			}
			
		}


	}
	
	protected override void SetActiveFoulState(int subState)
	{
		base.SetActiveFoulState(subState);
		
		// Random.Range with int arguments excludes the maximum, so 6 + 1 picks path 5 or 6 with
		// equal chance.
		int cameraPathIndex = UnityEngine.Random.Range((int)5, (int)6 + 1);
		// 演出カメラ(プレイヤーだけ向く)
		CharAsset playerCharAsset = CharManager.GetInstance().PlayerUserAsset;
		// The chosen path looks at the player's body transform only.
		SwimCameraMgmt.GetInstance().CameraPathLookLinkPlay(cameraPathIndex, playerCharAsset.GetPlayerBody().transform);

	}
	
	protected override void SetActivePlayState(int subState)
	{
		base.SetActivePlayState(subState);
		
		switch (subState)
		{
			case (int)ESceneSubState.GoldSprintStartLead:
			{
				// 指示
				
				//ゲーム計時開始
				GameTimeRecordStart();

				// ゴールドスプリント指示文字　演出ステートに移ったらすぐに表示
				PushOneStageCommand(ESceneCommand.ShowUIImgFont, 6, 0.0f, 0.0f);
				
				//引込線
				PushOneStageCommand(ESceneCommand.ShowUIGuide, 1, 1.0f, 0.0f);
				Util.Reset_HelpAnimation("UIManager/UISwimGuide/SwimGo/img", 0.7f);
				break;
			}
			
			// Guide 3 is queued in freestyle mode and guide 4 otherwise, both with the same timing
			// arguments.
			case (int)ESceneSubState.GoldSprintStartMove:
			{
				// 移動
				
				// 移動指示
				// 操作方法指示
				if(JoinGameInfoMgmt.GetInstance().GameSportMode == EGameSportMode.SwimFreestyle)
				{
					// ダッシュ
					PushOneStageCommand(ESceneCommand.ShowUIGuide, 3, 1.0f, 0.8f);
				}
				else
				{
					// バタフライ
					PushOneStageCommand(ESceneCommand.ShowUIGuide, 4, 1.0f, 0.8f);
				}
				
				break;
			}
		}
		
	}
	
	protected override void SetActiveEndState(int subState)
	{
		base.SetActiveEndState(subState);
		
		switch (subState)
		{
			// Result camera path 8 starts when the end animation sub state begins.
			case (int)ESceneSubState.GameEndAnim:
			{
				//リザルトカメラへ
				SwimCameraMgmt.GetInstance().PlayPath(8);
				break;
			}
		}
	}
	
	protected override void SetActiveDisqualifyState(int subState)
	{
		base.SetActiveDisqualifyState(subState);
		
		// Defaults to no extra time; a player record of 0 raises it to 2.0 before the result
		// command.
		float push = 0.0f;
		
		// スイムは他のゲームと違って失格判定のくだりが終わった時点でゲーム終了なので
		// プレイヤーが失格した場合のみ、少し余韻を残してから結果画面へ行くように変更
		if(CharManager.GetInstance().PlayerUserAsset.GetPlayerRecord().record == 0)
		{	
			// プレイヤーが失格したので余韻
			push = 2.0f;
		}
		
		// 結果表示
		// ミッション情報が送られてきていたら表示を変更する
		if(true == BaseQuest.instance().Check_ExistenceMission())
		{
			// push goes in the last argument of both result commands, so the quest result and the
			// normal result are delayed alike.
			PushOneStageCommand(ESceneCommand.ShowUIQuestResult, 0, 0.0f, push);
		}
		else
		{
			PushOneStageCommand(ESceneCommand.ShowUIResult, 0, 0.0f, push);
		}
	}
	
	protected override void SetActiveAwardState(int subState)
	{
		base.SetActiveAwardState(subState);
		// スイムは障害物進行なし
		SwimCameraMgmt.GetInstance().PlayPath(12);
		
		
		// 1位のプレイヤー
		Vector3 actorZero = Vector3.zero;
		
		// 表彰台の位置から割り出して表彰台に上らせる3人の初期位置取得
		Vector3 platformPos = _honorPlatformObj.transform.position;
		// Builds three podium spots from the platform: the centre at height 1.0, 1.5 to the right
		// at 0.79, and 1.5 to the left at 0.6. With the platform at x 10 they sit at x 10, 11.5
		// and 8.5, all at the platform's z.
		Vector3[] honorPose = new Vector3[]
		{
			 new Vector3(platformPos.x, 1.0f, platformPos.z),
			 new Vector3(platformPos.x + 1.5f, 0.79f, platformPos.z),
			 new Vector3(platformPos.x - 1.5f, 0.6f, platformPos.z)
		};
		
		// Both arrays are passed by ref; actorZero starts as Vector3.zero.
		SwimCharMgmt.GetInstance().AssetActiveAward(ref honorPose, ref actorZero);
	}
}

/// <summary>
/// スイム用の一時アニメーション検索temp定義クラス
/// </summary>
public class TempSwimAnimData : TempAnimData
{
	/// <summary>
	/// Builds the group list in a fixed order. Each group gives its type, how its clips are picked
	/// (Random, Order or Turn) and, for some, two extra float values, then adds its clips with
	/// their wrap modes.
	/// </summary>
	protected TempSwimAnimData()
	{
		AnimGroupList = new List<TempAnimGroupData>();
		
		TempAnimGroupData tempAnimGroup;
		
		//待機
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.Idle, EAnimClipPlayMode.Random, 0.0f, 0.3f);
		tempAnimGroup.AddAnimClipData("animation/motion/idle", WrapMode.ClampForever);					
		tempAnimGroup.AddAnimClipData("animation/motion/chr_stay_01", WrapMode.ClampForever);			
		tempAnimGroup.AddAnimClipData("animation/motion/chr_menu_01", WrapMode.ClampForever);			
		tempAnimGroup.AddAnimClipData("animation/motion/chr_menu_02", WrapMode.ClampForever);			
		tempAnimGroup.AddAnimClipData("animation/motion/chr_menu_top", WrapMode.ClampForever);			
		tempAnimGroup.AddAnimClipData("animation/motion/chr_menu_shoes", WrapMode.ClampForever);						
		AnimGroupList.Add(tempAnimGroup);
		
		//レディ
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.Ready, EAnimClipPlayMode.Order);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_rd_01", WrapMode.Once);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_rd_02", WrapMode.Once);
		AnimGroupList.Add(tempAnimGroup);
		
		//スタート
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.SwimStart, EAnimClipPlayMode.Order);
		// The extra arguments attach OnTriggerAnimEvent at 0.4 to this clip, as the turn clip
		// does; the goal clip passes true with no event name.
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_rd_03", WrapMode.Once, true, "OnTriggerAnimEvent", 0.4f);
		AnimGroupList.Add(tempAnimGroup);

		//水中
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.UnderSwim, EAnimClipPlayMode.Order);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi", WrapMode.Loop);
		AnimGroupList.Add(tempAnimGroup);
		
		//フリー
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.FreeSwim, EAnimClipPlayMode.Turn);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_fre", WrapMode.Once);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_fre_head", WrapMode.Once);
		AnimGroupList.Add(tempAnimGroup);
		
		//バタフライ
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.ButterSwim, EAnimClipPlayMode.Order);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_but", WrapMode.Loop);
		AnimGroupList.Add(tempAnimGroup);
		//アキレ
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.SwimLazy, EAnimClipPlayMode.Order);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_error_01", WrapMode.Loop);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_error_02", WrapMode.Loop);
		AnimGroupList.Add(tempAnimGroup);
		
		//ターン
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.SwimTurn, EAnimClipPlayMode.Order);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_turn", WrapMode.Once, true, "OnTriggerAnimEvent", 0.4f);
		AnimGroupList.Add(tempAnimGroup);
		
		//ゴール
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.SwimGoal, EAnimClipPlayMode.Order);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_end", WrapMode.Once, true);
		AnimGroupList.Add(tempAnimGroup);
		
		//勝利
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.SwimWin, EAnimClipPlayMode.Random, 0.2f, 0.7f);
		// This clip passes false before its event name, unlike the start and turn clips.
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_win", WrapMode.Once, false, "OnTriggerAnimEvent", 1.4f);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_win_02", WrapMode.Once);
		AnimGroupList.Add(tempAnimGroup);
		
		//失格+負け
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.SwimLose, EAnimClipPlayMode.Random, 0.2f, 0.4f);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_lose", WrapMode.Once);
		tempAnimGroup.AddAnimClipData("animation/swim/chr_swi_lose_02", WrapMode.Once);
		AnimGroupList.Add(tempAnimGroup);
		
		//ゲーム終了(リザルト)時の表彰時
		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.AwardFirst, EAnimClipPlayMode.Random, 0.2f, 0.4f);
		tempAnimGroup.AddAnimClipData("animation/motion/chr_menu_head", WrapMode.ClampForever);
		tempAnimGroup.AddAnimClipData("animation/motion/chr_basic_win", WrapMode.ClampForever);
		tempAnimGroup.AddAnimClipData("animation/motion/chr_ath_cer_01", WrapMode.ClampForever);	//座らせる
		tempAnimGroup.AddAnimClipData("animation/motion/chr_ath_cer_02", WrapMode.ClampForever);	//肩を組ませる
		AnimGroupList.Add(tempAnimGroup);

		tempAnimGroup = new TempAnimGroupData(EAnimGroupType.AwardOther, EAnimClipPlayMode.Random, 0.2f, 0.4f);
		tempAnimGroup.AddAnimClipData("animation/motion/chr_menu_bottom", WrapMode.ClampForever);
		tempAnimGroup.AddAnimClipData("animation/motion/chr_stay_02", WrapMode.ClampForever);
		tempAnimGroup.AddAnimClipData("animation/motion/chr_ath_cer_03", WrapMode.ClampForever);	//3人ともバンザイさせる
		// This group also takes one clip from the Polejump folder.
		tempAnimGroup.AddAnimClipData("animation/Polejump/chr_pol_win", WrapMode.ClampForever);
		AnimGroupList.Add(tempAnimGroup);
		
	}

#region tempAnimDataInstance

	// 自身のインスタンス
	protected static TempSwimAnimData _tempAnimDataInstance = null;

	// 自身のインスタンスを取得
	public static TempSwimAnimData GetInstance()
	{
		// Built on first use and reused until ReleaseInstance clears it.
		if (_tempAnimDataInstance == null)
		{
			_tempAnimDataInstance = new TempSwimAnimData();
			
		}
		
		return _tempAnimDataInstance;
	}
	
	/// <summary>
	/// 解放
	/// </summary>
	public static void ReleaseInstance()
	{
		// The next GetInstance call after this builds a new instance.
		_tempAnimDataInstance = null;
	}
#endregion
}
