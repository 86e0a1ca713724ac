/*
 * Drives the user player's two-window tap timing during a pole-vault run and grades each tap.
 * UpdateControl acts only in PlayState. In the game sub-state, a locked speed sends each frame to
 * UpdateJumpTouchUI and then to the push or release judgment, while an unlocked speed turns
 * counted clicks into speed-force pushes. BeginJumpTouchPushUI and BeginJumpTouchReleaseUI switch
 * _jumpTouchUItype and zero the shared step timer _jumpAnalyzeStepTime, and HideJumpTouchUI resets
 * it and hides the stage objects. Grades go to the PjumpCharAsset, and the add-score and release
 * progress are exposed as read-only properties.
 */
using System.Collections;
using UnityEngine;


//
// 棒高跳びキャラクター情報.
//
public class PjumpCharControl : CharControl
{

	//============================================================//
	// フィールド.
	//============================================================//
	// ジャンプ用UIの状態.
	protected EJumpTouchUIwaitType _jumpTouchUItype;
	// ジャンプ押す用UI解析.
	protected float _jumpPushCharLaveTime;
	/// <summary>
	/// X distance in world units from the gauge object to the push box. It is measured on the first
	/// UpdateJumpTouchUI frame, and zero means not yet measured.
	/// </summary>
	protected float _jumpPushAnalyzeLength;
	/// <summary>
	/// Gauge scale growth per second in the push window, so the gauge reaches the push box exactly
	/// when the expected travel time has passed.
	/// </summary>
	protected float _jumpPushAnalyzeTimeLength;
	// ジャンプ離す用UI解析.
	protected float _jumpReleaseAnalyzeLength;
	/// <summary>
	/// Gauge scale growth per second in the release window, sized so the release length is covered
	/// by the peak time.
	/// </summary>
	protected float _jumpReleaseAnalyzeTimeLength;
	/// <summary>
	/// Release windows in seconds of _jumpAnalyzeStepTime since BeginJumpTouchReleaseUI: up to
	/// 0.833 is FastMiss1, up to 1.167 is FastMiss2, 1.5 or later is LateMiss, and anything between
	/// is a success graded against the 1.333 peak.
	/// </summary>
	protected float _jumpReleaseFastMissTime = 0.8333333f;  // 早押しMiss 判定時間.
	protected float _jumpReleaseBeginTime    = 1.1666666f;  // 離し始め 判定時間.
	protected float _jumpReleasePeakTime     = 1.3333334f;  // 離しピーク 判定時間.
	protected float _jumpReleaseEndTime      = 1.50000f;    // 離し終了 判定時間.
	// ジャンプ解析用.
	protected float _jumpAnalyzeStepTime;
	// 棒高跳び用UI Class.
	protected PjumpUIControlProgress _uiControlProgress;
	// 加算スコアー.
	protected float _controlAddJumpScore;
	// 離す判定進み用.
	protected float _controlReleaseProgress;



	//============================================================//
	// プロパティー.
	//============================================================//
	public EJumpTouchUIwaitType JumpTouchUItype
	{
		get { return _jumpTouchUItype; }
	}

	public PjumpUIControlProgress UIControlProgress
	{
		get { return _uiControlProgress; }
	}

	public float ControlAddJumpScore
	{
		get { return _controlAddJumpScore; }
	}

	public float ControlReleaseProgress
	{
		get { return _controlReleaseProgress; }
	}



	//============================================================//
	// メソッド.
	//============================================================//
	// 初期化処理.
	public override void Initialize(CharAsset owner, CharPawn charPawn, BitArray addComponentBits)
	{
		base.Initialize(owner, charPawn, addComponentBits);

		// The judgment and Begin/Hide methods use _uiControlProgress without a null check, so
		// Initialize must run before them.
		_uiControlProgress = CommonMisc.GetComponent<PjumpUIControlProgress>("PjumpControlUIProgress");
	}

	// 更新処理.
	public override void UpdateControl(float deltaTime)
	{
		base.UpdateControl(deltaTime);

		PjumpSceneStageMgmt perfSys = PjumpSceneStageMgmt.GetInstance();

		// メイン状態処理.
		ESceneState sceneMainState = (ESceneState)perfSys.SceneMainState;
		// Only PlayState has handling here, so every other main state runs just the base update.
		switch(sceneMainState)
		{
		// プレイ状態.
		case ESceneState.PlayState:
			UpdatePlayState(deltaTime, (ESceneSubState)perfSys.SceneSubState);
			break;
		}
	}

	//------------------------------.

	// 棒高跳びUIを表示しない.
	public void HideJumpTouchUI()
	{
		// A repeat call is a no-op. Zeroing _jumpPushCharLaveTime makes the next push window
		// recompute travel time from the speed at that moment.
		if(_jumpTouchUItype != EJumpTouchUIwaitType.Hide)
		{
			_jumpTouchUItype = EJumpTouchUIwaitType.Hide;
			_jumpPushCharLaveTime = 0.0f;
			_jumpAnalyzeStepTime = 0.0f;

			SceneStageManager sceneStageSys = SceneStageManager.GetInstance();
			GameObject jumpAnalyzeObj = sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpPushUIAn);
			// Collapses the gauge's x scale to 0.01 and hides it, so the next window starts from
			// an empty gauge.
			jumpAnalyzeObj.transform.localScale = new Vector3(0.01f, 1.0f, 1.0f);
			jumpAnalyzeObj.renderer.enabled = false;
			
			sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpPushUIBox).renderer.enabled = false;
			sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpReleaseUIBox).renderer.enabled = false;

			PjumpSceneStageMgmt.GetInstance().EffectJumpPushLine(false);

			_uiControlProgress.ShowVisible(false);
		}
	}

	// 棒高跳び押す用UIを開始する.
	public void BeginJumpTouchPushUI()
	{
		// Zeroes the step timer and add-score so a new push window is graded from scratch.
		if(_jumpTouchUItype != EJumpTouchUIwaitType.JumpPush)
		{
			_jumpTouchUItype = EJumpTouchUIwaitType.JumpPush;
			_jumpAnalyzeStepTime = 0.0f;
			_controlAddJumpScore = 0.0f;

			SceneStageManager sceneStageSys = SceneStageManager.GetInstance();
			sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpPushUIAn).renderer.enabled = true;
			sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpPushUIBox).renderer.enabled = true;

			_uiControlProgress.BeginJumpPushProgress();
		}
	}

	// 棒高跳び離す用UIを開始する.
	public void BeginJumpTouchReleaseUI()
	{
		if(_jumpTouchUItype != EJumpTouchUIwaitType.JumpRelease)
		{
			// Only the push box is hidden here. The gauge stays visible and keeps growing past the
			// push box through the release window.
			_jumpTouchUItype = EJumpTouchUIwaitType.JumpRelease;
			_jumpAnalyzeStepTime = 0.0f;
			_controlReleaseProgress = 0.0f;

			SceneStageManager sceneStageSys = SceneStageManager.GetInstance();
			sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpPushUIBox).renderer.enabled = false;

			_uiControlProgress.BeginJumpReleaseProgress();
		}
	}

	// 棒高跳び押す用UIを判定する.
	protected void JudgmentPolejumpPush()
	{
		PjumpCharAsset charAsset = (PjumpCharAsset)_owner;
		// Once the asset holds a push result other than Init, any later tap is ignored.
		if(charAsset.JudgmentPushJumpTiming != EJumpTouchUITiming.Init)
		{
			return;
		}

		Util.Play_Vibrate();
		
		_uiControlProgress.SetJumpPushMarking();

		EJumpTouchUITiming judgmentTiming = EJumpTouchUITiming.TouchUISucceed;
		// A move speed rate below 0.5 is always a retry (FastMiss1), whatever the timing.
		if(_owner.GetCurrentMoveSpeedRate() >= 0.5f)
		{
			// Elapsed time divided by expected travel time, so 1.0 means a tap exactly at the
			// expected arrival.
			float laveTimeRate = _jumpAnalyzeStepTime / _jumpPushCharLaveTime;
			// Widens only the Perfect band by 0.05 × STR × 0.001. For example, STR 500 gives
			// 0.025, so Perfect spans 0.925–1.075.
			float analyzeTimeRate = 0.05f * (_owner.GetPlayerAbility(BASE_STATE.STR, BASE_VALUE.NUM) * 0.001f);

			// 加算値算出.
			float speedProgress = (_owner.GetCurrentMoveSpeedRate() - 0.5f) / 0.50f;
			if(speedProgress <= 0.5f)
			{
				_controlAddJumpScore = 0.3f * speedProgress;
			}
			else if(speedProgress <= 0.8f)
			{
				_controlAddJumpScore = 0.4f * speedProgress;
			}
			else
			{
				_controlAddJumpScore = 0.5f * speedProgress;
			}

			// Bands are tested from narrowest to widest. For example, a rate of 1.15 misses
			// Perfect and Great and lands in Good, adding 0.02.
			if(laveTimeRate >= (0.95f - analyzeTimeRate) && laveTimeRate <= (1.05f + analyzeTimeRate))
			{
				// Perfect.
				judgmentTiming = EJumpTouchUITiming.TouchUISucceed;
				_controlAddJumpScore += 0.1f;

				charAsset.CharPolejumpPush(EJumpTouchUITiming.TouchUISucceed);

				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIImgFont, (uint)PjumpUIStageObject.JumpPushPerfect, 0.0f, 0.0f);
			}
			else if(laveTimeRate >= 0.90f && laveTimeRate <= 1.10f)
			{
				// Great.
				judgmentTiming = EJumpTouchUITiming.TouchUISucceed;
				_controlAddJumpScore += 0.05f;
					
				charAsset.CharPolejumpPush(EJumpTouchUITiming.TouchUISucceed);

				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIImgFont, (uint)PjumpUIStageObject.JumpPushGreat, 0.0f, 0.0f);
			}
			else if(laveTimeRate >= 0.80f && laveTimeRate <= 1.20f)
			{
				// Good.
				judgmentTiming = EJumpTouchUITiming.TouchUISucceed;
				_controlAddJumpScore += 0.02f;

				charAsset.CharPolejumpPush(EJumpTouchUITiming.TouchUISucceed);

				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIImgFont, (uint)PjumpUIStageObject.JumpPushGood, 0.0f, 0.0f);
			}
			else
			{
				// やり直し.
				judgmentTiming = EJumpTouchUITiming.TouchUIFastMiss1;
			}
		}
		else
		{
			// やり直し.
			judgmentTiming = EJumpTouchUITiming.TouchUIFastMiss1;
		}

		// Any miss zeroes the add-score, reports FastMiss1, and hides the UI, which also clears
		// the step timer and travel time.
		if(judgmentTiming != EJumpTouchUITiming.TouchUISucceed)
		{
			_controlAddJumpScore = 0.0f;

			charAsset.CharPolejumpPush(EJumpTouchUITiming.TouchUIFastMiss1);

			HideJumpTouchUI();
		}
	}

	// 棒高跳び離す用UIを判定する.
	protected void JudgmentPolejumpRelease()
	{
		PjumpCharAsset charAsset = (PjumpCharAsset)_owner;
		// Same once-only guard as the push judgment, here on the release result.
		if(charAsset.JudgmentReleaseJumpTiming != EJumpTouchUITiming.Init)
		{
			return;
		}

		Util.Play_Vibrate();

		// 判定.

		// やり直し.
		if(_jumpAnalyzeStepTime <= _jumpReleaseFastMissTime)
		{
			charAsset.CharPolejumpRelease(EJumpTouchUITiming.TouchUIFastMiss1);
		}
		// やり直し.
		else if(_jumpAnalyzeStepTime <= _jumpReleaseBeginTime)
		{
			charAsset.CharPolejumpRelease(EJumpTouchUITiming.TouchUIFastMiss2);
		}
		// やり直し.
		else if(_jumpAnalyzeStepTime >= _jumpReleaseEndTime)
		{
			charAsset.CharPolejumpRelease(EJumpTouchUITiming.TouchUILateMiss);
		}
		// 成功(エフェクト/UI).
		else
		{
			// Progress forms a triangle: 0 at the begin time, 1 at the peak, back to 0 at the end.
			// A tap at 1.25 s gives about 0.5 (Good), and one at 1.35 s gives about 0.9 (Perfect).
			if(_jumpAnalyzeStepTime <= _jumpReleasePeakTime)
			{
				float peakTime = _jumpReleasePeakTime - _jumpReleaseBeginTime;
				float stepTime = _jumpAnalyzeStepTime - _jumpReleaseBeginTime;
				_controlReleaseProgress = stepTime / peakTime;
			}
			else
			{
				float peakTime = _jumpReleaseEndTime - _jumpReleasePeakTime;
				float stepTime = _jumpAnalyzeStepTime - _jumpReleasePeakTime;
				_controlReleaseProgress = 1.0f - (stepTime / peakTime);
			}

			// Release grades reuse the push Perfect/Great/Good image IDs.
			if(_controlReleaseProgress >= 0.80f)
			{
				// Perfect.
				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIImgFont, (uint)PjumpUIStageObject.JumpPushPerfect, 0.0f, 0.0f);
			}
			else if(_controlReleaseProgress >= 0.60f)
			{
				// Great.
				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIImgFont, (uint)PjumpUIStageObject.JumpPushGreat, 0.0f, 0.0f);
			}
			else
			{
				// Good.
				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIImgFont, (uint)PjumpUIStageObject.JumpPushGood, 0.0f, 0.0f);
			}

			charAsset.CharPolejumpRelease(EJumpTouchUITiming.TouchUISucceed);
		}

		// Every graded tap, success or miss, ends the release window and resets the timer.
		HideJumpTouchUI();
	}

	// プレイ状態ごとの処理.
	protected void UpdatePlayState(float deltaTime, ESceneSubState sceneSubState)
	{
		switch(sceneSubState)
		{
		// 開始.
		case ESceneSubState.PlaySubStart:
			// The start sub-state zeroes the start speed force and clears the speed-control
			// result.
			_owner.PlayStartSpeedForce(0.0f);
			ClearUISpeedControlResult();
			break;

		// ゲーム.
		case ESceneSubState.PlaySubGame:
			if(_owner.IsSpeedLocked)
			{
				// The gauge advances before judging, so the step time graded includes this frame's
				// deltaTime.
				UpdateJumpTouchUI(deltaTime);

				// プレイヤーが速度固定中.
				if(_jumpTouchUItype == EJumpTouchUIwaitType.JumpPush)
				{
					// 棒高跳び、押す用UIの判定を行う.
					if(!_owner.IsApplyMoveSpeedLocked &&
					   PjumpSceneStageMgmt.GetInstance().PjumpUIControl.IsControlPushState())
					{
						// Push taps are judged only while IsApplyMoveSpeedLocked is false and the
						// push UI control reports its push state.
						JudgmentPolejumpPush();
					}
				}
				else if(_jumpTouchUItype == EJumpTouchUIwaitType.JumpRelease)
				{
					// 棒高跳び、離す用UIの判定を行う.
					if(IsSpeedUpPairClicks(true))
					{
						// After a release judgment the speed-control result is cleared as well.
						JudgmentPolejumpRelease();

						// UI速度操作結果送る.
						ClearUISpeedControlResult();
					}
				}
			}
			else
			{
				// キャラの通常クリック処理.
				if(IsSpeedUpClicks(true))
				{
					// 数を取得.
					int accelerateCharCount, decelerateCharCount;
					// Each counted accelerate click calls PushCharSpeedForceUp(3.30), and each
					// decelerate click calls PushCharSpeedForceDown(1.80). Two accelerates and one
					// decelerate give two up calls and one down call.
					UpdateSpeedUpClicks(out accelerateCharCount, out decelerateCharCount);

					for(int i = 0; i < accelerateCharCount; ++i)
					{
						// 加速倍率.
						((PjumpCharAsset)_owner).PushCharSpeedForceUp(3.30f);
					}

					for(int i = 0; i < decelerateCharCount; ++i)
					{
						// 減速倍率.
						((PjumpCharAsset)_owner).PushCharSpeedForceDown(1.80f);
					}
				}
			}
			break;
		}
	}

	// Jump用UI解析.
	protected void UpdateJumpTouchUI(float deltaTime)
	{
		// Gauge work runs only during the push or release window.
		if((_jumpTouchUItype != EJumpTouchUIwaitType.JumpPush) && (_jumpTouchUItype != EJumpTouchUIwaitType.JumpRelease))
		{
			return;
		}

		// 棒高跳び、ジャンプ解析UIのステージ用ObjectからUp/Downの長さを取得.
		if(_jumpPushAnalyzeLength == 0.0f)
		{
			// Up/Down ゲージの長さ取得.
			SceneStageManager sceneStageSys = SceneStageManager.GetInstance();
			GameObject jumpPushUIBox = sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpPushUIBox);
			GameObject jumpPushAnGage = sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpPushUIAn);
			GameObject jumpReleaseUIBox = sceneStageSys.GetLinkStageObject((uint)SceneStageObject.JumpReleaseUIBox);
			// Both lengths are x differences between stage objects and are cached while
			// _jumpPushAnalyzeLength is nonzero.
			_jumpPushAnalyzeLength = jumpPushUIBox.transform.position.x - jumpPushAnGage.transform.position.x;
			_jumpReleaseAnalyzeLength = jumpReleaseUIBox.transform.position.x - jumpPushUIBox.transform.position.x;

			// With a release length of 4 units and a peak of 1.333 s, this gives 3 units per
			// second.
			_jumpReleaseAnalyzeTimeLength = _jumpReleaseAnalyzeLength / _jumpReleasePeakTime;		// 固定UI.
		}

		// キャラが踏み切り線にくるまでの時間と解析UIゲージの長さから判定UIの時間を解析.
		if(_jumpPushCharLaveTime == 0.0f)
		{
			// 一定停止の場合は負荷がかかる為最初に計算する.
			GameObject analyzeBox = GameObject.Find("JumpAnalyzeBox");
			GameObject jumpBox = GameObject.Find("JumpBox");
			// Travel time is the distance divided by the current displayed move speed. For
			// example, 10 units at 5 units/s gives 2 s, so the push gauge grows by push length / 2
			// each second.
			float laveLength = jumpBox.transform.position.x - analyzeBox.transform.position.x;
			_jumpPushCharLaveTime = laveLength / _owner.GetUiTextCurMoveSpeed();
			_jumpPushAnalyzeTimeLength = _jumpPushAnalyzeLength / _jumpPushCharLaveTime;
		}

		// 棒高跳び、ジャンプ解析UIの表現.
		if(_jumpTouchUItype == EJumpTouchUIwaitType.JumpPush)
		{
			_jumpAnalyzeStepTime += deltaTime;
			// The timer keeps running, but gauge updates stop 0.1 s after the expected arrival,
			// and the scale is clamped to the travel time.
			if(_jumpAnalyzeStepTime <= _jumpPushCharLaveTime + 0.1f)
			{
				float stepTime = Mathf.Min(_jumpAnalyzeStepTime, _jumpPushCharLaveTime);

				// ゲージ.
				GameObject jumpPushUIBox = SceneStageManager.GetInstance().GetLinkStageObject((uint)SceneStageObject.JumpPushUIAn);
				Transform jumpPushAnScaleX = jumpPushUIBox.transform;
				Vector3 analyzeScale = jumpPushAnScaleX.localScale;
				// X scale equals elapsed time × rate, so it reaches _jumpPushAnalyzeLength at the
				// travel time.
				analyzeScale.x = stepTime * _jumpPushAnalyzeTimeLength;
				jumpPushAnScaleX.localScale = analyzeScale;

				// アニメ再生.
				_uiControlProgress.UpdateProgressBar(stepTime/_jumpPushCharLaveTime);
			}
		}
		else if(_jumpTouchUItype == EJumpTouchUIwaitType.JumpRelease)
		{
			_jumpAnalyzeStepTime += deltaTime;
			if(_jumpAnalyzeStepTime <= _jumpReleaseEndTime)
			{
				// The release gauge starts from the full push length and extends by the release
				// length until the peak, then holds. The progress bar falls from 1 to 0 by the
				// peak, and updates stop at 1.5 s.
				float stepTime = Mathf.Min(_jumpAnalyzeStepTime, _jumpReleasePeakTime);
				float analyzePushLength = _jumpReleaseAnalyzeTimeLength * stepTime;

				// ゲージ.
				GameObject jumpPushUIBox = SceneStageManager.GetInstance().GetLinkStageObject((uint)SceneStageObject.JumpPushUIAn);
				Transform jumpPushAnScaleX = jumpPushUIBox.transform;
				Vector3 analyzeScale = jumpPushAnScaleX.localScale;
				analyzeScale.x = _jumpPushAnalyzeLength + analyzePushLength;
				jumpPushAnScaleX.localScale = analyzeScale;

				// アニメ再生.
				_uiControlProgress.UpdateProgressBar(1.0f - (stepTime/_jumpReleasePeakTime));
			}
		}
	}

}
