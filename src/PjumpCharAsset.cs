/*
 * Drives a pole-vault character. It sets the run tuning, turns player pushes into a clamped target
 * speed force, picks run clips from the current move-speed rate and mirrors each character clip
 * onto a separate pole animation set. Named trigger boxes along the track advance the vault:
 * SpeedLockedBox freezes speed input, JumpAnalyzeBox and JumpBox handle take-off, JumpRecordBox
 * scores and MattressBox lands. Take-off (CharPolejumpPush, then BeginCharPolejumpPush) must come
 * before release (CharPolejumpRelease). A successful release builds an iTween path whose
 * completion starts the fall that UpdateAsset animates, while clip events and the end-of-clip
 * handler choose follow-up clips by the stored judgments.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 棒高跳キャラクターアセット.
/// </summary>
public class PjumpCharAsset : CharAsset
{
  // ジャンプリリースアニメーションイベント時間.
  public const  float AnimJumpReleaseFastMissTime  = 0.8333333f;
  /// <summary>
  /// These times, with the fast-miss time above, are seconds into clip 0 of the PolejumpPushSucceed
  /// group, where InstallAnimEventJumpPushSucceed places the release events; MakeJumpSucceedLine
  /// also compares the playing time against the peak time.
  /// </summary>
  public const  float AnimJumpReleaseBeginEventTime = 1.1666666f;
  public const  float AnimJumpReleasePeakTime      = 1.3333334f;
  public const  float AnimJumpReleaseEndEventTime  = 1.5f;

  // キャラクターポールアニメーションセット.
  protected CharAnimationSet  _poleAnimationSet;

  // アニメーション切り替え予約フラグ.
  protected bool  _isAnimCrossFadeReserve = false;

  // アニメーショングループ切り替え予約.
  protected EAnimGroupType  _reserveAnimType = EAnimGroupType.None;

  // アニメーションクリップ切り替え予約.
  protected int  _reserveAnimIndex = 0;

  /// <summary>
  /// プレイヤータッチのプッシュ(踏切)判定レベル.
  /// </summary>
  protected EJumpTouchUITiming  _judgmentPushJumpTiming = EJumpTouchUITiming.None;

  /// <summary>
  /// プレイヤータッチのリリース(ジャンプ)判定レベル.
  /// </summary>
  protected EJumpTouchUITiming  _judgmentReleaseJumpTiming = EJumpTouchUITiming.None;

  /// <summary>
  /// 意識ゲージからジャンプパスへ変換したデータ.
  /// </summary>
  protected Vector3[]  _jumpSucceedPath;

  /// <summary>
  /// ジャンプを行うエリアに表示される目安バー.
  /// </summary>
  protected GameObject  _jumpBar;

  /// <summary>
  /// プレイヤーに加算される成功スコア.
  /// </summary>
  protected float  _jumpScore = 0.0f;

  #region DEBUG TEST
  /// <summary>
  /// カメラパスによるカメラ制御の処理に入ったか(デバッグ用).
  /// </summary>
  protected bool  _isRunCamPathAction = false;
  #endregion // DEBUG TEST

  /// <summary>
  /// 移動更新フラグ.
  /// </summary>
  protected bool  _isUpdateLeap = false;

  /// <summary>
  /// 落下更新フラグ.
  /// </summary>
  protected bool  _isUpdateFall = false;

  /// <summary>
  /// 更新経過時間.
  /// </summary>
  protected float _updateAccrueTime = 0.0f;


  /// <summary>
  /// デバッグ用 ジャンプ成功キャラパスラインの表示設定.
  /// </summary>
  protected bool  _isVisibleJumpSucceedLine = false;

  /// <summary>
  /// デバッグモード ジャンプ成否結果.
  /// </summary>
  protected EDebugJumpResultType _debugModeJumpResultType = EDebugJumpResultType.None;

  /// <summary>
  /// デバッグモード ジャンプ成否結果速度.
  /// </summary>
  protected float _jumpResultVisibleSpeed;


  /// <summary>
  /// プレイヤータッチのプッシュ(踏切)判定レベル.
  /// </summary>
  public EJumpTouchUITiming  JudgmentPushJumpTiming
  {
    get { return _judgmentPushJumpTiming; }
  }

  /// <summary>
  /// プレイヤータッチのリリース(ジャンプ)判定レベル.
  /// </summary>
  public EJumpTouchUITiming  JudgmentReleaseJumpTiming
  {
    get { return _judgmentReleaseJumpTiming; }
  }

  /// <summary>
  /// プレイヤーに加算される成功スコア.
  /// </summary>
  public float  JumpScore
  {
    get { return _jumpScore; }
  }

  /// <summary>
  /// デバッグ用 ジャンプ成功キャラパスラインの表示設定.
  /// </summary>
  public void  SetDebugVisibleJumpSucceedLine(bool  visible)
  {
    _isVisibleJumpSucceedLine = false;
  }

  /// <summary>
  /// デバッグモード ジャンプ成否結果をセット.
  /// </summary>
  public void  SetDebugModeJumpResult(EDebugJumpResultType  jumpResultType)
  {
    _debugModeJumpResultType = EDebugJumpResultType.None;
  }

  /// <summary>
  /// デバッグモード ジャンプ成否結果速度をセット.
  /// </summary>
  public void  SetDebugJumpResultVisibleSpeed(float  value)
  {
    _jumpResultVisibleSpeed = 1.0f;
  }


	/// <summary>
	/// インストール.
	/// </summary>
	public override void  Install(BitArray controlAddComponents, TempAnimData animData)
	{
    // The base install runs first. The pole set is then built from the pole object's Animation
    // component, so that PlayAnimation and PlayAnimCrossFade can mirror character clips onto it.
    base.Install(controlAddComponents, animData);

    // アニメーションデータインストール.
    _poleAnimationSet = new CharAnimationSet();
    _poleAnimationSet.InstallAnimationData(this, ((PjumpCharPawn)_charPawn).PoleObj.animation, TempPoleAnimData.GetInstance());

    // Event installation only changes clips for the user player, but InstallAnimEventSound also
    // preloads the run sounds for every character.
    InstallAnimEventJumpPushSucceed();
    InstallAnimEventSound();
  }

  // リリース.
  protected override void Release()
  {
    // UpdateAsset dereferences the pole set, so Install must run again before this asset is
    // updated after a release.
    _poleAnimationSet = null;

    _jumpBar = null;
  }
  
	/// <summary>
	/// パラメータ初期化.
	/// </summary>
	public override void  ResetParameter()
	{
		// The base reset runs first, then the pole-vault values below replace the shared speed and
		// animation tuning; the rate values are the thresholds PushCharSpeedForceUp compares
		// _currentMoveSpeedRate against.
		base.ResetParameter();

    _directionVector     = Vector3.right;
    _moveSpeedAwesomeRate= 0.85f;
    _moveSpeedGoodRate   = 0.70f;
    _moveSpeedNormalRate = 0.30f;
    _moveSpeedInitLazyRate = 0.20f;
    _moveSpeedLazyRate   = 0.10f;
    _animSpeedAwesome = 1.0f;
    _animSpeedGood    = 1.0f;
    _animSpeedNormal  = 1.0f;
    _animSpeedInitLazy= 1.0f;
    _animSpeedLazy    = 1.0f;
    // CharSpeedForceUp and CharSpeedForceDown clamp the target force to the range 0 to this
    // maximum.
    _speedForceMax    = 100.0f;
    _targetSpeedForceSmoothing = 30.0f;
    _reduceSpeedForceSmoothing = 30.0f;

    // A new attempt starts with no reservation, no take-off or release judgment, no leap or fall,
    // a zero timer and a zero score; the None checks in CharPolejumpPush, CharPolejumpRelease and
    // the triggers depend on this.
    _isAnimCrossFadeReserve = false;
    _reserveAnimType        = EAnimGroupType.None;
    _reserveAnimIndex       = 0;

    _judgmentPushJumpTiming = EJumpTouchUITiming.None;
    _judgmentReleaseJumpTiming = EJumpTouchUITiming.None;
    _isRunCamPathAction = false;  // DEBUG TEST
    _isUpdateLeap = false;
    _isUpdateFall = false;
    _updateAccrueTime = 0.0f;
    _jumpScore = 0.0f;

    if (_charPawn != null)
  		{
      if (_isUserPlayer)
      {
        // プレイヤー最高速度.
        _timeMoveSpeedMax = GetPlayerAbility(BASE_STATE.AGI, BASE_VALUE.NUM) * 0.004f;
        _timeMoveSpeedMax += 7.0f;
      }
      else
      {
        // A non-user character takes its top speed from the recorded log when one exists;
        // otherwise the value already in _timeMoveSpeedMax is kept.
        if (_charControl.CharLogSystem != null)
        {
          _timeMoveSpeedMax = _charControl.CharLogSystem.Play_MaxSpeed;
        }
      }

      // ポールのリンクと初期位置の設定.
      PjumpCharPawn  pjumpCharPawn = (PjumpCharPawn)_charPawn;
      // Links are reset before the pole is attached to the character, and the shadow is re-enabled
      // because take-off hides it.
      pjumpCharPawn.LinkInitializeZero();
      pjumpCharPawn.PoleCharLink();
      pjumpCharPawn.SetRotateAngle(0.0f, 90.0f, 0.0f);
      pjumpCharPawn.ShadowObj.renderer.enabled = true;

      // The bar (stage object 3) starts at height 4.0, which is also the lowest height
      // UpdateJumpBar will follow the character to.
      _jumpBar = SceneStageManager.GetInstance().GetLinkStageObject(3);
      Vector3  posJumpBar = _jumpBar.transform.position;
      posJumpBar.y = 4.0f;
      _jumpBar.transform.position = posJumpBar;
    }

    // The user's touch UI is hidden at every reset, so no take-off or release prompt is left over
    // from an earlier attempt.
    if (_isUserPlayer  &&
        _charControl != null)
    {
      ((PjumpCharControl)_charControl).HideJumpTouchUI();
    }
  }

	/// <summary>
	/// アセット更新.
	/// </summary>
  public override void  UpdateAsset(float deltaTime)
  {
		// The character and pole sets advance by the same deltaTime each frame, then the bar is
		// updated.
		base.UpdateAsset(deltaTime);
    _poleAnimationSet.UpdateAnimation(deltaTime);
    UpdateJumpBar(deltaTime);

    // A reserved crossfade fires once the current clip is at least 97% played; PlayAnimCrossFade
    // clears the reservation, so it fires only once.
    if (_isAnimCrossFadeReserve)
    {
      // アニメーション切り替え予約の確認.
      if (_animationSet.GetCurrentAnimPlayRate() >= 0.97f)
      {
        PlayAnimCrossFade(_reserveAnimType, _reserveAnimIndex, _currentAnimationSpeed);
      }
    }

    // The leap lasts 0.3 s of accumulated time and moves the pole (after a successful take-off) or
    // else the body forward at 2.70 units per second, about 0.81 units in all; _updateAccrueTime
    // is shared with the fall phase and is zeroed when the leap ends.
    if (_isUpdateLeap)
    {
      // 踏切時の移動処理.
      _updateAccrueTime += deltaTime;
      if (_updateAccrueTime >= 0.3f)
      {
        _isUpdateLeap = false;
        _updateAccrueTime = 0.0f;
      }
      else
      {
        Transform  targetTransform;

        if (_judgmentPushJumpTiming == EJumpTouchUITiming.TouchUISucceed)
        {
          targetTransform = ((PjumpCharPawn)_charPawn).PoleObj.transform;
        }
        else
        {
          targetTransform = _charPawn.CharBody.transform;
        }

        Vector3  pos = targetTransform.position;
        pos.x += deltaTime * 2.70f;
        targetTransform.position = pos;
      }
    }

    // The fall starts from the last path point: after t seconds, rate = t / 0.3, the body moves
    // 1.0 × rate to the right and sits at startY × (1 − rate), so at t = 0.3 it is 1.0 unit right
    // at y = 0; it continues until MattressBox clears the flag.
    if (_isUpdateFall)
    {
      // ジャンプ終了後の落下処理.
      _updateAccrueTime += deltaTime;

      Vector3  tmpFallPos = _jumpSucceedPath[_jumpSucceedPath.Length - 1];
      float  _fallMoveRate = _updateAccrueTime / 0.3f;
      float  xFlowSpeed = 1.00f * _fallMoveRate;
      float  yFallSpeed = tmpFallPos.y * _fallMoveRate;

      tmpFallPos.x += xFlowSpeed;
      tmpFallPos.y -= yFallSpeed;
      _charPawn.SetPosition(tmpFallPos);
    }
  }

  /// <summary>
  /// 開始時の押し込み強さを伝達.
  /// </summary>
  public override void  PlayStartSpeedForce(float force)
  {
    // Entering PlayState lets OnTriggerEnter react. The starting force is added to the accrued
    // force and applied at once.
    _charAssetState = ECharAssetState.PlayState;

    // スピードフォースの加算.
    _accrueSpeedForce += force;

    // 加算されたスピードフォースを即座に反映.
    AccrueSpeedForceImmed();
  }

  /// <summary>
  /// キャラクタースピードフォースアップ.
  /// </summary>
  public override void  CharSpeedForceUp(float force)
  {
    // Only the target force is raised, capped at _speedForceMax (100 after ResetParameter).
    _targetSpeedForce += force;

    // ターゲットのスピードフォースが、スピードフォースの最大値を越えた場合.
    if (_targetSpeedForce > _speedForceMax)
    {
      // スピードフォースをスピードフォース最大値に修正.
      _targetSpeedForce = _speedForceMax;
    }
  }

  /// <summary>
  /// キャラクタースピードフォースダウン.
  /// </summary>
  public override void  CharSpeedForceDown(float force)
  {
    // Lowers the target force, with 0 as the floor.
    _targetSpeedForce -= force;

    // ターゲット(予定)のスピードフォースが、しきい値の底値を下回った場合.
    if (_targetSpeedForce < 0.0f)
    {
      // しきい値の底値にスピードフォースを改める.
      _targetSpeedForce = 0.0f;
    }
  }
  
  /// <summary>
  /// プレイヤー操作によるキャラクタースピードフォースアップ.
  /// </summary>
  public void  PushCharSpeedForceUp(float force)
  {
    // Once SpeedLockedBox has been entered, push input no longer changes speed.
    if (_isSpeedLocked)
    {
      return;
    }

    // Slower runners get a larger boost: +3 below the normal rate, +2 below the good rate, 0.4 +
    // AGI × 0.001 below the awesome rate, and nothing extra at or above it. With AGI 500 and rate
    // 0.80 the bonus is 0.4 + 0.5 = 0.9.
    float  strRate = GetPlayerAbility(BASE_STATE.AGI, BASE_VALUE.NUM) * 0.001f;
    float  adjustForce = force;
    if (_currentMoveSpeedRate < _moveSpeedNormalRate)
    {
      adjustForce += 3.0f;
    }
    else if(_currentMoveSpeedRate < _moveSpeedGoodRate)
    {
      adjustForce += 2.0f;
    }
    else if(_currentMoveSpeedRate < _moveSpeedAwesomeRate)
    {
      adjustForce += 0.4f + 1.0f * strRate;
    }
    CharSpeedForceUp(adjustForce);
  }

  /// <summary>
  /// プレイヤー操作によるキャラクタースピードフォースダウン.
  /// </summary>
  public void  PushCharSpeedForceDown(float force)
  {
    if (_isSpeedLocked)
    {
      return;
    }

    // Balance shrinks the reduction through the multiplier 1.1 − BAL × 0.001, so BAL 300 turns a
    // force of 10 into 8.
    float  strRate = GetPlayerAbility(BASE_STATE.BAL, BASE_VALUE.NUM) * 0.001f;
    strRate = 1.1f - strRate;
    float  adjustForce = force * strRate;
    CharSpeedForceDown(adjustForce);
  }

  /// <summary>
  /// ポールジャンプの踏切処理.
  /// </summary>
  public void  CharPolejumpPush(EJumpTouchUITiming timing)
  {
    // Take-off is accepted only after speed is locked and before a take-off has been applied; a
    // user gets a single judgment and later calls are ignored.
    if (!_isSpeedLocked || _applyMoveSpeedLocked)
    {
      return;
    }

    if (_isUserPlayer  &&  _judgmentPushJumpTiming != EJumpTouchUITiming.None)
    {
      return;
    }

    EJumpTouchUITiming adjTiming = timing;
    // A user's missed take-off hides the touch prompt and queues the take-off guide.
    if (_isUserPlayer)
    {
      if (adjTiming == EJumpTouchUITiming.TouchUISucceed)
      {
        // ジャンプ：踏切成功.
      }
      else
      {
        ((PjumpCharControl)_charControl).HideJumpTouchUI();
        SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIGuide, (int)EGuideState.JumpPush, 0.0f, 0);
        SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIControl, 3, 0.0f, 0);
      }
    }

    // Only an early miss starts the take-off at once; other judgments are carried out when the
    // JumpBox trigger calls BeginCharPolejumpPush.
    _judgmentPushJumpTiming = adjTiming;

    if (_judgmentPushJumpTiming == EJumpTouchUITiming.TouchUIFastMiss1)
    {
      CommonMisc.GetComponent<cm_umpire>("chr_umpire").set_animation(UMPIRE_TYPE.RED_UP);
      BeginCharPolejumpPush();
    }
  }

  /// <summary>
  /// ポールジャンプのリリース処理.
  /// </summary>
  public void  CharPolejumpRelease(EJumpTouchUITiming timing)
  {
    // Release needs both locks, so it can only follow an applied take-off; for a user the first
    // release judgment wins.
    if (!_isSpeedLocked || !_applyMoveSpeedLocked)
    {
      return;
    }
    
    if (_isUserPlayer)
    {
      if (_judgmentReleaseJumpTiming != EJumpTouchUITiming.None)
      {
        return;
      }

      ((PjumpCharControl)_charControl).HideJumpTouchUI();
      SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIControl, 3, 0.0f, 0);

      // Each miss kind plays its own camera path anchored on the character pivot; success slows
      // game time to 0.3, which OnJumpComplete restores.
      switch (timing)
      {
        case EJumpTouchUITiming.TouchUIFastMiss1:
          PjumpCameraMgmt.GetInstance().CameraPathLookLinkPlay(11, this.CharPawn.CharBipPivot.transform);
          break;
        case EJumpTouchUITiming.TouchUIFastMiss2:
          PjumpCameraMgmt.GetInstance().CameraPathLookLinkPlay(12, this.CharPawn.CharBipPivot.transform);
          break;
        case EJumpTouchUITiming.TouchUILateMiss:
          PjumpCameraMgmt.GetInstance().CameraPathLookLinkPlay(13, this.CharPawn.CharBipPivot.transform);
          break;
        case EJumpTouchUITiming.TouchUISucceed:
          UnityEngine.Time.timeScale = 0.3f;
          PjumpCameraMgmt.GetInstance().PlayPath(7);
          break;
      }
    }

    // Non-user judgments are stored without UI or camera work; only a success builds the flight
    // path and raises the umpire's white flag.
    _judgmentReleaseJumpTiming = timing;

    if (_judgmentReleaseJumpTiming == EJumpTouchUITiming.TouchUISucceed)
    {
      MakeJumpSucceedLine();
      CommonMisc.GetComponent<cm_umpire>("chr_umpire").set_animation(UMPIRE_TYPE.WHITE_UP);
    }
  }

  /// <summary>
  /// アニメーション再生.
  /// </summary>
  public override void  PlayAnimation(EAnimGroupType animType, int index, float speed)
  {
    // Any reservation is dropped so UpdateAsset will not override this explicit request.
    ClearAnimCrossFadeReserve();

    _animationSet.PlayAnimation(animType, index, speed);

    // The pole follows only when its set has a clip for this group at the index the character set
    // actually plays, which keeps both sets on matching clips.
    if (_poleAnimationSet.IsAnimGroupAnimClip(animType, _animationSet.PlayingClipIndex))
    {
      _poleAnimationSet.PlayAnimation(animType, _animationSet.PlayingClipIndex, speed);
    }
  }

  /// <summary>
  /// アニメーションをクロスフェードで再生.
  /// </summary>
  public override void  PlayAnimCrossFade(EAnimGroupType animType, int index, float speed)
  {
    ClearAnimCrossFadeReserve();

    _animationSet.PlayAnimCrossFade(animType, index, speed);

    // Same mirroring as PlayAnimation, but with a crossfade on both sets.
    if (_poleAnimationSet.IsAnimGroupAnimClip(animType, _animationSet.PlayingClipIndex))
    {
      _poleAnimationSet.PlayAnimCrossFade(animType, _animationSet.PlayingClipIndex, speed);
    }
  }

  /// <summary>
  /// アニメーションクロスフェード再生の予約.
  /// </summary>
  public void  PlayAnimCrossFadeReserve(EAnimGroupType animType, int index)
  {
    // Reserving the group and clip that are already pending changes nothing; a different request
    // replaces the pending one.
    if (_isAnimCrossFadeReserve && animType == _reserveAnimType && index == _reserveAnimIndex)
    {
      return;
    }

    _isAnimCrossFadeReserve = true;
    _reserveAnimType        = animType;
    _reserveAnimIndex       = index;
  }

  /// <summary>
  /// アニメーションクロスフェード再生の予約解除.
  /// </summary>
  public void  ClearAnimCrossFadeReserve()
  {
    _isAnimCrossFadeReserve = false;
    _reserveAnimType  = EAnimGroupType.None;
    _reserveAnimIndex = 0;
  }

  /// <summary>
  /// 競技結果に合わせたアニメーション再生を行う.
  /// 成功時：勝利アニメの再生.
  /// 失敗時：脱落アニメの再生.
  /// </summary>
  public override void  MissionPlayAnimation(bool success)
  {
    if (success)
    { AnimationSet.AutoPlayAnimation(EAnimGroupType.AwardFirst); }
    else
    { AnimationSet.AutoPlayAnimation(EAnimGroupType.PolejumpLose); }
  }

  /// <summary>
  /// アニメーションイベントの設置 - ポールジャンプの意識ゲージ解放.
  /// </summary>
  protected void  InstallAnimEventJumpPushSucceed()
  {
    // Events are added to clip 0 of PolejumpPushSucceed at the four release times, each with the
    // PolejumpRelease parameter that the handlers pass to IsValidAnimationEvent; one
    // AnimationEvent object is refilled before each AddEvent.
    if (_isUserPlayer)
    {
      AnimationState        anim = _animationSet.GetAnimationState(EAnimGroupType.PolejumpPushSucceed, 0);
      AnimationClip              clip = anim.clip;
      AnimationEvent  eventOrder = new AnimationEvent();

      eventOrder.time = AnimJumpReleaseFastMissTime;
      eventOrder.functionName = "OnAnimJumpReleaseFastMissEvent";
      eventOrder.intParameter = (int)EAnimEventIntParameter.PolejumpRelease;
      clip.AddEvent(eventOrder);

      eventOrder.time = AnimJumpReleaseBeginEventTime;
      eventOrder.functionName = "OnAnimJumpReleaseBeginEvent";
      eventOrder.intParameter = (int)EAnimEventIntParameter.PolejumpRelease;
      clip.AddEvent(eventOrder);

      eventOrder.time = AnimJumpReleasePeakTime;
      eventOrder.functionName = "OnAnimJumpReleasePeakEvent";
      eventOrder.intParameter = (int)EAnimEventIntParameter.PolejumpRelease;
      clip.AddEvent(eventOrder);

      eventOrder.time = AnimJumpReleaseEndEventTime;
      eventOrder.functionName = "OnAnimJumpReleaseEndEvent";
      eventOrder.intParameter = (int)EAnimEventIntParameter.PolejumpRelease;
      clip.AddEvent(eventOrder);
    }
  }

  /// <summary>
  /// アニメーションイベントの設置 - サウンド.
  /// </summary>
  protected void  InstallAnimEventSound()
  {
    // アニメーションイベント - プレイヤーのみ.
    if (_isUserPlayer)
    {
      // Row lp holds the two event times for PolejumpRun clip lp, and column lop pairs with sound
      // key lop. For example, clip 1 gets key 26 at 0.20 s and key 27 at about 0.467 s.
      float[,]  timeArray = new float[,]{
        { 0.16666667f, 0.50f },
        { 0.20f, 0.46666667f },
        { 0.16666667f, 0.36666667f }
      };
      int[]  soundKeys = new int[]{ 26, 27 };
      for (int lp = 0; lp < 3; ++lp)
      {
        AnimationState anim = _animationSet.GetAnimationState(EAnimGroupType.PolejumpRun, lp);

        for (int lop = 0; lop < 2; ++lop)
        {
          AnimationClip clip = anim.clip;
          AnimationEvent  eventOrder = new AnimationEvent();

          eventOrder.time = timeArray[lp, lop];
          eventOrder.functionName = "OnAnimEventSound";
          eventOrder.intParameter = soundKeys[lop];
          clip.AddEvent(eventOrder);
        }
      }
    }

    // (全キャラクター)
    // 走サウンドを事前に読み込みしておく.
    JoinGameUIMgmt.GetInstance().UiSoundMgmt.GetAudioClip(26);
    JoinGameUIMgmt.GetInstance().UiSoundMgmt.GetAudioClip(27);
  }

  /// <summary>
  /// ジャンプを行うエリアに表示される目安バー.
  /// </summary>
  protected void  UpdateJumpBar(float deltaTime)
  {
    // The bar moves only during the vault (both locks set) and only until a score is recorded; it
    // follows the character's height while that height is at or above 4.0, the bar's reset height.
    if (!_isSpeedLocked || !_applyMoveSpeedLocked)
    {
      return;
    }

    if (_jumpScore != 0.0f)
    {
      return;
    }
    
    if (_charPawn.GetPosition().y >= 4.0f)
    {
      Vector3  posJumpBar = _jumpBar.transform.position;
      posJumpBar.y = _charPawn.GetPosition().y;
      _jumpBar.transform.position = posJumpBar;
    }
  }

  /// <summary>
  /// キャラクタースピード値更新.
  /// </summary>
  protected override int  UpdateCharSpeed(float deltaTime)
  {
    // A zero from the base update skips clip selection and is passed on.
    int  updateState = base.UpdateCharSpeed(deltaTime);
    if (updateState == 0)
    {
      return 0;
    }

    // 移動速度に合わせたアニメーションの選択.
    if (_currentMoveSpeedRate >= 0.5f)
    {
      // Rates of 0.5 and up use run clip 2, 0.3 to 0.5 clip 1, 0.1 to 0.3 clip 0, and below 0.1
      // the run-idle clip; for example, 0.42 selects clip 1.
      SwitchCharAnimation(EAnimGroupType.PolejumpRun, 2, 1.0f);
    }
    else if (_currentMoveSpeedRate >= 0.3f)
    {
      SwitchCharAnimation(EAnimGroupType.PolejumpRun, 1, 1.0f);
    }
    else if (_currentMoveSpeedRate >= 0.1f)
    {
      SwitchCharAnimation(EAnimGroupType.PolejumpRun, 0, 1.0f);
    }
    else
    {
      SwitchCharAnimation(EAnimGroupType.PolejumpRunIdle, 0, 1.0f);
    }

    return 1;
  }
  
  /// <summary>
  /// キャラクターアニメーションの切り替え.
  /// </summary>
  protected void  SwitchCharAnimation(EAnimGroupType animType, int index, float speed)
  {
    // Asking for the clip that is already playing cancels any reserved switch, so the current clip
    // keeps running.
    if (_animationSet.CurrentAnimGroupType == animType  &&  _animationSet.PlayingClipIndex == index)
    {// 同じアニメーションなら切り替えを予約取消.
      ClearAnimCrossFadeReserve();
      return;
    }

    if (_animationSet.CurrentAnimGroupType == EAnimGroupType.PolejumpRun  &&  animType == EAnimGroupType.PolejumpRun)
    {// 移動アニメーションから別の移動アニメなら
      // This camera path runs once per reset, the first time the user moves from another run clip
      // to run clip 2.
      if (_isUserPlayer  &&  !_isRunCamPathAction  &&  index == 2)
      {
        // 最上位移動アニメに切り替わった時に一度だけ発生するイベント (カメラワーク).
        _isRunCamPathAction = true;

        // カメラワーク
        PjumpCameraMgmt.GetInstance().PlayPath(5);
      }

      // Run-to-run changes switch directly; every other change crossfades.
      PlayAnimation(animType, index, speed);
    }
    else
    {
      PlayAnimCrossFade(animType, index, speed);
    }
  }

  /// <summary>
  /// ジャンプするための押し込み命令を行う.
  /// </summary>
  protected void  BeginCharPolejumpPush()
  {
    // Once applied, the take-off cannot start again.
    if (_applyMoveSpeedLocked)
    {
      return;
    }

    // Success opens the release touch prompt, hides the shadow and links the pole to the character
    // before crossfading to the take-off clip whose events drive the release.
    switch (_judgmentPushJumpTiming)
    {
      case EJumpTouchUITiming.TouchUISucceed:   // ジャンプ：踏切成功.
        ((PjumpCharControl)_charControl).BeginJumpTouchReleaseUI();
        _charPawn.ShadowObj.renderer.enabled = false;

        ((PjumpCharPawn)_charPawn).CharPoleLink();
        PlayAnimCrossFade(EAnimGroupType.PolejumpPushSucceed, 0, 0.0f);
        break;

      case EJumpTouchUITiming.TouchUIFastMiss1: // ジャンプ：踏み切り失敗-早い.
        _charPawn.ShadowObj.renderer.enabled = false;

        PlayAnimCrossFade(EAnimGroupType.PolejumpPushFastMiss, 0, 0.0f);

        if (_isUserPlayer)
        {
          PjumpCameraMgmt.GetInstance().CameraPathLookLinkPlay(9, this.CharPawn.CharBipPivot.transform);
        }
        break;

      case EJumpTouchUITiming.TouchUILateMiss:  // ジャンプ：踏み切り失敗-遅い.
        PlayAnimCrossFade(EAnimGroupType.PolejumpPushLateMiss, 0, 0.0f);

        if (_isUserPlayer)
        {
          PjumpCameraMgmt.GetInstance().CameraPathLookLinkPlay(10, this.CharPawn.CharBipPivot.transform);
        }
        break;

      default:
        // Any other judgment, including None, logs and returns before the lock is set, so a later
        // call can still start the take-off.
        Debug.LogError("======= BeginCharPolejumpPush() ERROR - pushTiming : " + _judgmentPushJumpTiming);
        return;
    }

    JoinGameUIMgmt.GetInstance().EffectSoundPlay(CM_SOUND.SFX_ATH_JUMP);
    // Locking the applied take-off enables CharPolejumpRelease and UpdateJumpBar and starts the
    // 0.3 s leap in UpdateAsset.
    _applyMoveSpeedLocked = true;

    _isUpdateLeap = true;

  }

  /// <summary>
  /// プレイヤーのポールジャンプ(キャラパス)の作成.
  /// </summary>
  protected void  MakeJumpSucceedLine()
  {
    PjumpCharPawn      pjumpCharPawn = (PjumpCharPawn)_charPawn;
    // The pole link is cut before the body is moved along the path.
    pjumpCharPawn.CharPoleLinkCut();

    AnimationState  animState = _animationSet.GetPlayingAnimState();

    const float  _remainderAnimTime = 1.9666667f; // 解放アニメーション時間.
    // Flight time is what remains of the 1.9666667 s release clip: releasing at 1.2 s leaves about
    // 0.767 s.
    float  playTime = _remainderAnimTime - animState.time;  // 解放からジャンプ終了までの残りアニメーション時間.

    Transform  playerBodyTrans = GetPlayerBody().transform;
    Vector3  playerBodyPos = playerBodyTrans.position;

    // ジャンプ時のキャラパスの作成.
    float  _playerReleaseAction = ((PjumpCharControl)_charControl).ControlReleaseProgress;
    // Releasing at or after the peak event with release progress under 0.5 gives a four-point path
    // without the rise; otherwise a speed-dependent point is inserted after the start.
    if (animState.time >= PjumpCharAsset.AnimJumpReleasePeakTime  &&  _playerReleaseAction < 0.5f)
    {
      // 遅い解放で意識ゲージ不足.
      _jumpSucceedPath = new Vector3[4];
      _jumpSucceedPath[0] = playerBodyPos;
      _jumpSucceedPath[1] = new Vector3(_jumpSucceedPath[0].x +0.6f, _jumpSucceedPath[0].y -0.03f, playerBodyPos.z);
      _jumpSucceedPath[2] = new Vector3(_jumpSucceedPath[1].x +1.05f, _jumpSucceedPath[1].y -0.54f, playerBodyPos.z);
      _jumpSucceedPath[3] = new Vector3(_jumpSucceedPath[2].x +0.6f, _jumpSucceedPath[2].y -0.6f, playerBodyPos.z);
    }
    else
    {
      // 移動速度に応じて上昇を加えたパス.
      float  speedRate = (_currentMoveSpeedRate - 0.5f) / 0.5f;
      // speedRate maps move rate 0.5 to 1.0 onto 0 to 1. Rate 0.8 gives 0.6, so the first segment
      // rises and advances by 0.06, and a rate under 0.5 makes that segment dip.
      float  xPathUp = 0.10f * speedRate;
      float  yPathUp = 0.10f * speedRate;

      _jumpSucceedPath = new Vector3[5];
      _jumpSucceedPath[0] = playerBodyPos;
      _jumpSucceedPath[1] = new Vector3(_jumpSucceedPath[0].x +xPathUp, _jumpSucceedPath[0].y +yPathUp, playerBodyPos.z);
      _jumpSucceedPath[2] = new Vector3(_jumpSucceedPath[1].x +0.6f, _jumpSucceedPath[1].y -0.03f, playerBodyPos.z);
      _jumpSucceedPath[3] = new Vector3(_jumpSucceedPath[2].x +1.05f, _jumpSucceedPath[2].y -0.54f, playerBodyPos.z);
      _jumpSucceedPath[4] = new Vector3(_jumpSucceedPath[3].x +0.6f, _jumpSucceedPath[3].y -0.6f, playerBodyPos.z);
      
    }

    // 作成したパスに沿ってキャラクターを移動.
    iTween.Stop(GetPlayerBody().gameObject);
    // Any tween already running on the body is stopped first; the body then follows the path
    // linearly over playTime, and OnJumpComplete is named as the completion callback.
    iTween.MoveTo(GetPlayerBody().gameObject, iTween.Hash(
      "path", _jumpSucceedPath,
      "time", playTime,
      "easetype", iTween.EaseType.linear,
      "oncomplete", "OnJumpComplete"
    ));
  }

  /// <summary>
  /// ジャンプ終了時のシステムのセット（姿勢変更）.
  /// </summary>
  public void  OnJumpComplete()
  {
    // Starts the fall from the path's last point in UpdateAsset with a fresh timer, and restores
    // the time scale that a successful release lowered to 0.3.
    _isUpdateFall = true;
    _updateAccrueTime = 0.0f;

    UnityEngine.Time.timeScale = 1.0f;
  }

  /// <summary>
  /// コライダートリガ処理.
  /// </summary>
  public override void  OnTriggerEnter(Collider order)
  {
    // Triggers count only after PlayStartSpeedForce has set PlayState; boxes are told apart by
    // GameObject name.
    if (_charAssetState != ECharAssetState.PlayState)
    {
      return;
    }

    switch (order.gameObject.name)
    {
    case "BeginJumpPushLineBox":
      if (_isUserPlayer)
      {
        PjumpSceneStageMgmt.GetInstance().EffectJumpPushLine(true);
      }
      break;
      
    case "SpeedLockedBox":
      // From here speed input is frozen and take-off becomes possible.
      _isSpeedLocked = true;

      if (_isUserPlayer)
      {
        SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIImgFont, 9, 0.0f, 0);
        SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIControl, 3, 0.0f, 0);
        
        ((PjumpCharControl)_charControl).UIControlProgress.ShowVisible(true);
      }

      break;

    case "JumpAnalyzeBox":
      if (_isUserPlayer)
      {
        // The user's take-off prompt starts here.
        CommonMisc.GetComponent<cm_umpire>("chr_umpire").set_animation(UMPIRE_TYPE.SET);
        SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIControl, 2, 0.0f, 0);
        ((PjumpCharControl)_charControl).BeginJumpTouchPushUI();
      }
      break;

    case "JumpClickBox":
      if (_isUserPlayer)
      {
        // The guide is queued again only while the user has no take-off judgment yet or has a
        // successful one.
        if (_judgmentPushJumpTiming == EJumpTouchUITiming.None
        ||  _judgmentPushJumpTiming == EJumpTouchUITiming.TouchUISucceed)
        {
          SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIGuide, (int)EGuideState.JumpPush, 1.0f, 0);
        }
      }
      break;
      
    case "JumpBox":
      // A user who has not taken off by this box is given a late miss. The pending take-off is
      // then applied for every character, and an early miss that was already applied returns at
      // once.
      if (_isUserPlayer  &&  _judgmentPushJumpTiming == EJumpTouchUITiming.None)
      {
        CommonMisc.GetComponent<cm_umpire>("chr_umpire").set_animation(UMPIRE_TYPE.RED_UP);
        CharPolejumpPush(EJumpTouchUITiming.TouchUILateMiss);
      }
      
      BeginCharPolejumpPush();
      break;

    case "JumpRecordBox":
      // Scoring happens for the user during the vault while the score is still 0; a failed release
      // stores 0, which leaves this guard open.
      if (_isUserPlayer  &&  _jumpScore == 0.0f  &&  _isSpeedLocked && _applyMoveSpeedLocked)
      {
        // ジャンプスコアの取得時間.
        if (_judgmentReleaseJumpTiming == EJumpTouchUITiming.TouchUISucceed)
        {
          Vector3  posJumpBar = _jumpBar.transform.position;
          posJumpBar.y = _charPawn.GetPosition().y;
          _jumpBar.transform.position = posJumpBar;

          const float  _jumpBarHeight = 4.08f;
          float  _jumpAddHeight = ((PjumpCharControl)_charControl).ControlAddJumpScore;
          float  _playerReleaseAction = ((PjumpCharControl)_charControl).ControlReleaseProgress;
          float  _playerAbilityFlx = 0.6f * (GetPlayerAbility(BASE_STATE.FLX, BASE_VALUE.NUM) * 0.001f);
          float  _playerAbilityAgi = 0.4f * (GetPlayerAbility(BASE_STATE.AGI, BASE_VALUE.NUM) * 0.001f);

          // Score = (4.08 + added height + release progress + 0.6 × FLX × 0.001 + 0.4 × AGI ×
          // 0.001) × 100. For example, 0.2 added, progress 0.8, FLX 500 and AGI 500 give (4.08 +
          // 0.2 + 0.8 + 0.3 + 0.2) × 100 = 558, and the non-zero score then freezes the bar.
          _jumpScore = _jumpBarHeight + _jumpAddHeight + _playerReleaseAction + _playerAbilityFlx + _playerAbilityAgi;
          _jumpScore *= 100.0f;
        }
        else
        {
          _jumpScore = 0.0f;
        }
      }
      break;
      
    case "MattressBox":
      // A landing from a successful vault stops the fall and the path tween, snaps the body to the
      // height of stage object 9 and plays landing clip 1, whose end leads to the award clip.
      if (_animationSet.CurrentAnimGroupType == EAnimGroupType.PolejumpPushSucceed  &&  _animationSet.PlayingClipIndex == 0)
      {
        _isUpdateFall = false;
        _updateAccrueTime = 0.0f;
        iTween.Stop(GetPlayerBody().gameObject);

        GameObject  landingGuideObj = SceneStageManager.GetInstance().GetLinkStageObject(9);
        Vector3     posBody = GetPlayerBody().transform.position;
        posBody.y = landingGuideObj.transform.position.y;

        GetPlayerBody().transform.position = posBody;

        PlayAnimCrossFade(EAnimGroupType.PolejumpPushSucceed, 1, 0.0f);

        // マット着地アニメーション.
        GameObject  splashObj = SceneStageManager.GetInstance().GetLinkStageObject(10);
        splashObj.GetComponent<Animation>().Play();

        JoinGameUIMgmt.GetInstance().EffectSoundPlay(CM_SOUND.SFX_POLE_LAND1);
        
        if (_isUserPlayer)
        {
          Util.Play_Vibrate();

          // カメラワーク.
          PjumpCameraMgmt.GetInstance().PlayPath(8);
        }
      }
      else if (_animationSet.CurrentAnimGroupType == EAnimGroupType.PolejumpReleaseFastMiss2  &&  _animationSet.PlayingClipIndex == 0)
      {
        // マットミス着地アニメーション.
        GameObject  splashObj = SceneStageManager.GetInstance().GetLinkStageObject(10);
        // A landing after the second early-miss animation only plays the splash.
        splashObj.GetComponent<Animation>().Play();
      }
      break;

    default:
      break;
    }
  }

  // アニメーションイベント - ポールジャンプの意識ゲージ解放.
  public void  OnAnimJumpReleaseFastMissEvent(AnimationEvent eventOrder)
  {
    // At 0.8333 s into the take-off clip, an early-miss release of the first kind switches to its
    // animation; the guide is queued whenever the event passes validation.
    if (!IsValidAnimationEvent(eventOrder))
    {
      return;
    }

    if (_judgmentReleaseJumpTiming == EJumpTouchUITiming.TouchUIFastMiss1)
    {// 早すぎる解放Miss => 早すぎる解放Missアニメ.
      PlayAnimation(EAnimGroupType.PolejumpReleaseFastMiss1, 0, 0.0f);
    }

    SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIGuide, (int)EGuideState.JumpFastMiss, 1.0f, 0);
  }

  // アニメーションイベント - ポールジャンプの解放開始.
  public void  OnAnimJumpReleaseBeginEvent(AnimationEvent eventOrder)
  {
    if (!IsValidAnimationEvent(eventOrder))
    {
      return;
    }

    // At 1.1667 s, an early release of the second kind switches to its own miss animation.
    if (_judgmentReleaseJumpTiming == EJumpTouchUITiming.TouchUIFastMiss2)
    {// 早い解放Miss => 早い解放Missアニメ.
      PlayAnimation(EAnimGroupType.PolejumpReleaseFastMiss2, 0, 0.0f);
    }
  }

  // アニメーションイベント - ポールジャンプの解放ピーク.
  public void  OnAnimJumpReleasePeakEvent(AnimationEvent eventOrder)
  {
    // Only validates; MakeJumpSucceedLine reads the peak time directly instead.
    if (!IsValidAnimationEvent(eventOrder))
    {
      return;
    }
  }

  // アニメーションイベント - ポールジャンプの解放終了.
  public void  OnAnimJumpReleaseEndEvent(AnimationEvent eventOrder)
  {
    if (!IsValidAnimationEvent(eventOrder))
    {
      return;
    }

    // At 1.5 s a success keeps playing and a late release plays its miss clip. Any other judgment,
    // including None, is passed to CharPolejumpRelease as a late miss, which keeps an existing
    // user judgment, and the late-miss clip plays.
    switch (_judgmentReleaseJumpTiming)
    {
    case EJumpTouchUITiming.TouchUISucceed:
      break;

    case EJumpTouchUITiming.TouchUILateMiss:  // 遅い解放Miss => 遅い解放Missアニメ.
      PlayAnimation(EAnimGroupType.PolejumpReleaseLateMiss, 0, 0.0f);
      break;

    default:  // 解放されなかった => 遅い解放Missとして扱う.
      CharPolejumpRelease(EJumpTouchUITiming.TouchUILateMiss);
      PlayAnimation(EAnimGroupType.PolejumpReleaseLateMiss, 0, 0.0f);
      break;
    }
  }

  /// <summary>
  /// アニメーションイベント - アニメータ終端.
  /// </summary>
  protected override void  OnEventAnimEndExtend(AnimationEvent  eventOrder)
  {
    // Only groups in normal play mode are chained here.
    if (_animationSet.CurrentAnimGroupPlayMode != EAnimClipPlayMode.PlayMode_Normal)
    {
      return;
    }

    switch (_animationSet.CurrentAnimGroupType)
    {
    case EAnimGroupType.Idle: // 待機アニメ終了後.
      // Idle repeats: Random.Range(0, 2) returns 0 or 1, so half the time clip 0 replays and
      // otherwise a random clip of the group is chosen; Idle and Ready return before the end-state
      // code below.
      int  _animClipIdx = 0;
      if (UnityEngine.Random.Range(0,2) == 1)
      { _animClipIdx = UnityEngine.Random.Range(0, _animationSet.CurrentAnimGroup.GroupClipCount); }

      PlayAnimCrossFade(EAnimGroupType.Idle, _animClipIdx, 0.0f);
      return;

    case EAnimGroupType.Ready:  // 構えアニメ終了後 => 走準備アニメ(待機でのポール持ち).
      PlayAnimCrossFade(EAnimGroupType.PolejumpRunIdle, 0, 0.0f);
      return;

    case EAnimGroupType.PolejumpPushSucceed:
      // Only the end of landing clip 1 leads on, to an award clip picked at random from AwardFirst
      // if that group exists.
      if (_animationSet.PlayingClipIndex == 1)
      {
        // ポールジャンプ着地アニメ 終了後 => 勝利アニメ
        _charPawn.ShadowObj.renderer.enabled = true;

        // Animation groupの取得.
        CharAnimGroup  animGroup;
        if (_animationSet.FindAnimGroup(EAnimGroupType.AwardFirst, out animGroup))
        {
          // 取得した_animGroupから適当なインデックスを生成.
          int _awardAnimationIndex = UnityEngine.Random.Range(0, animGroup.GroupClipCount);

          // AwardFirstアニメーションを再生.
          PlayAnimCrossFade(EAnimGroupType.AwardFirst, _awardAnimationIndex, 0.0f);
        }
      }
      break;

    case EAnimGroupType.PolejumpPushFastMiss:   // ポールジャンプ踏切ミス(早い)アニメ 終了後 => 踏みきりミス後の待機アニメ.
    case EAnimGroupType.PolejumpPushLateMiss:   // ポールジャンプ踏切ミス(遅い)アニメ 終了後 => 踏みきりミス後の待機アニメ.
      // Both take-off misses restore the shadow hidden at take-off.
      _charPawn.ShadowObj.renderer.enabled = true;
      PlayAnimCrossFade(EAnimGroupType.PolejumpPushMissIdle, 0, 0.0f);
      break;
      
    case EAnimGroupType.PolejumpReleaseFastMiss1: // ポールジャンプリリースミス(FastMiss)アニメ
      ((PjumpCharPawn)_charPawn).CharPoleLinkCut();
      PlayAnimCrossFade(EAnimGroupType.PolejumpReleaseFastMiss1, 1, 0.0f);
      break;

    case EAnimGroupType.PolejumpReleaseFastMiss2: // ポールジャンプリリースミス(Miss)アニメ
      ((PjumpCharPawn)_charPawn).CharPoleLinkCut();
      PlayAnimCrossFade(EAnimGroupType.PolejumpReleaseFastMiss2, 1, 0.0f);
      break;

    case EAnimGroupType.PolejumpReleaseLateMiss: // ポールジャンプリリースミス(LateMiss)アニメ
      ((PjumpCharPawn)_charPawn).CharPoleLinkCut();
      PlayAnimCrossFade(EAnimGroupType.PolejumpReleaseLateMiss, 1, 0.0f);
      break;
    }

    // Every group other than Idle and Ready, including ones the switch does not name, ends the
    // attempt here; for the user, the scene state change is queued with 7.0 as its float argument.
    _charAssetState = ECharAssetState.EndState;

    _moveDirection = 0.0f;

    // ゲーム進行状態を次のステートへ進める.
    if (_isUserPlayer)
    {
      PjumpSceneStageMgmt.GetInstance().PushOneStageCommand(ESceneCommand.SceneStateChange, (int)EPjumpSceneState.AwardMessage, 7.0f, 0);
    }
  }

}
