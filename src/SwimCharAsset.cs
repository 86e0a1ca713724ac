/*
 * Drives one swimmer through a race: the dive, the underwater glide, the stroke loop, the wall
 * turn and the finish. Start and tap input from the control layer arrive as speed-force calls,
 * which shape speed state held in the base class. UpdateCharSpeed then reads _currentMoveSpeedRate
 * each frame and picks an animation group and a matching looping mesh effect through
 * SwitchCharAnimation and SwitchCharMeshEffect. Named trigger boxes lock speed, flip direction and
 * end the race. Animation-end events chain SwimStart into UnderSwim, SwimTurn back into UnderSwim,
 * and SwimGoal into a win or lose pose, while _underSwimTime and _curAnimMeshEffectType carry
 * state between these paths.
 */
using UnityEngine;
using System;
using System.Collections;

//****************************
//	獗筀狐귩긏긚긵긇긆애롸귟긲긃긨궻뵪몴궛궴궸
//****************************
public class SwimCharAsset : CharAsset
{
		//******************** protected
		//먫멬긐긚
		protected float _underSwimTime;
		/// <summary>
		/// The looping mesh effect that is visible now, with None when there is nothing to hide.
		/// SwitchCharMeshEffect and CurAnimMeshEffectHide keep it matched to what _charPawn shows,
		/// so that at most one tracked effect is on at a time.
		/// </summary>
		protected ESMEffectType _curAnimMeshEffectType = ESMEffectType.None;
	
	//********************************
	public override void Install(BitArray controlAddComponents, TempAnimData animData)
	{
		base.Install(controlAddComponents, animData);
		
		// Only the user's own swimmer gets stroke sound events and the camera-path callback. Other
		// swimmers make no stroke sounds and do not react to the camera.
		if(_isUserPlayer)
		{
			InstallAnimEventSound();
			// SwimCameraMgmt calls OnCameraPathComplete whenever a camera path ends. That handler
			// acts only on path 7.
			SwimCameraMgmt.GetInstance().AddCamPathCompleteDelegate(
				new iTweenCameraMgmt.OnCompleteDelegate(OnCameraPathComplete));
		}
	}
	
	//********************
	//	긳긚긤긳?긤듺럑뿚낮
	//********************
	protected override void Release()
	{
		
	}
	
	//********************
	//	긤긿긙긣긞긤긐
	//********************
	public override void ResetParameter()
	{
		//벍궻썦룚
		base.ResetParameter();
		
		//꿀돸
		_directionVector = Vector3.forward;
		
		//긚긐긌둖듞췋궻듖긢?
		_moveSpeedAwesomeRate = 0.9f;
		// These are rate tiers on _currentMoveSpeedRate, in ascending order: Lazy 0.05 < InitLazy
		// 0.2 < Normal 0.4 < Good 0.7 < Awesome 0.9. UpdateCharSpeed and PushCharSpeedForceUp
		// compare against them from low to high, so they must stay ascending.
		_moveSpeedGoodRate = 0.7f;
		_moveSpeedNormalRate = 0.4f;
		_moveSpeedInitLazyRate = 0.2f;
		_moveSpeedLazyRate = 0.05f;
		
		//듺럑밃욱듖긢?
		_animSpeedAwesome = 1.16f;
		// Animation speed for each tier, from 1.16 at Awesome down to 0.8 at Lazy, paired by name
		// with the rate tiers above.
		_animSpeedGood = 1.08f;
		_animSpeedNormal = 1.0f;
		_animSpeedInitLazy = 0.9f;
		_animSpeedLazy = 0.8f;

		//믦궫댒궵뼪궡
		_speedForceMax = 100.0f;
		// _speedForceMax (100) is also the divisor that turns a start force into glide seconds in
		// the start methods below.
		_targetSpeedForceSmoothing = 50.0f;
		_reduceSpeedForceSmoothing = 50.0f;

		// The glide timer starts at zero and is set again by a start or a turn.
		_underSwimTime = 0;

		// Hides any effect left over from an earlier race and sets _curAnimMeshEffectType back to
		// None.
		CurAnimMeshEffectHide();

		//됷꼶궼빾젩
		if(_charPawn != null)
		{
			//懷듒빍귩긂?긪?긫귽긞긤긿듖귻
			//긪?긫귽긞긤긿궕빾젩
			if(_isUserPlayer)
			{
				//뵑뵞뎤듖궼귽긞긤긜?긫?긨듖귢뤫궶궴궔궛귡
				_timeMoveSpeedMax = GetPlayerAbility(BASE_STATE.AGI, BASE_VALUE.NUM) * 0.002f;
				//룚뒯뿚낮듖궼먛궦궫궖댂귏궦
				//릶궥듖궼귟궦궛귟궶귔
				//긣긣긬?긛궳귩궥궖붞궦궕듖궼듒궕궥귞배궥궋
				//궙궴
				_timeMoveSpeedMax += 5.3f - 0.9f;
			}
			else if(_charControl.CharLogSystem != null)
			{
				// Non-user swimmers that have a log replay its Play_MaxSpeed. The user branch
				// above instead computes AGI*0.002 + 4.4; for example, AGI 500 gives 1.0 + 4.4 =
				// 5.4.
				_timeMoveSpeedMax = _charControl.CharLogSystem.Play_MaxSpeed;
			}

			//됷꼶궼별궕궸귟궠궛귞궛궦궛궶궞궞궫
			//긇?긤뽳
			_charPawn.SetRotateAngle(0, 0, 0);
			//궻둑뼦귞귤궸궥귡
			_charPawn.SetMeshEffectLocalPosition(1, new Vector3(0.0f, -0.8f,0.0f));
		}
	}
	//******************************** 돿밒빾릻룫
	//믦궫닞궔궻듬듻
	public override void FoulStartSpeedForce(float force)
	{
		// After the base handling, the swimmer moves 0.9 forward on z and the dive animation
		// starts.
		base.FoulStartSpeedForce(force);

		//긇?긤뽳
		_charPawn.AddPosition(0,0,0.9f);

		// When SwimStart ends, OnEventAnimEndExtend crossfades to UnderSwim and takes back the +5
		// that is added to _timeMoveSpeedMax here.
		_animationSet.PlayAnimation(
			EAnimGroupType.SwimStart,
			0);
		// On a foul start the glide time is force/100 with no bonus. The control passes 100, which
		// gives 1.0 s.
		_underSwimTime = force / _speedForceMax;

		//먛궦궫듖궼뱫궦궫
		_timeMoveSpeedMax += 5.0f;
		
		// Vibration only happens for the local user.
		if(_isUserPlayer)
		{
			Util.Play_Vibrate();
		}
	} //FoulStartSpeedForce

	//********************************
	//믦궫닞궔궻듬듻
	// 뵫귊빾릻룫
	public override void PlayStartSpeedForce(float force)
	{
		base.PlayStartSpeedForce(force);

		//긇?긤뽳
		_charPawn.AddPosition(0,0,0.9f);

		_animationSet.PlayAnimation(
			EAnimGroupType.SwimStart,
			0);// 둖긝귽긛긫?긪?긫귽긞긤긿궕믦궫릶궥
		// A clean start adds one second of glide. For example, force 115 gives 1.15 + 1.0 = 2.15
		// s.
		_underSwimTime = force / _speedForceMax + 1.0f;
		
		//먛궦궫듖궼뱫궦궫
		_timeMoveSpeedMax += 5.0f;
		
		if(_isUserPlayer)
		{
			Util.Play_Vibrate();
		}
	} //PlayStartSpeedForce

	//********************************
	//돦볚맔궴듳궖귟궻듿돸둖볺맔
	// 뵫귊빾릻룫
	public override void AccrueSpeedForceUp(float force)
	{
		// A turn boost sets the glide to a fixed 1.4 s before the force goes to the base class, so
		// the UnderSwim that follows the turn lasts at most 1.4 s.
		_underSwimTime = 1.4f;
		//봹궻빾릻룫귩뱓궫
		base.AccrueSpeedForceUp(force);
	} //AccrueSpeedForceUp

	//********************************
	//등둖돸궳벍궻듿돸둖볺맔
	//컕댺빾릻룫
	public void PushCharSpeedForceUp(float force)
	{
		//궢궫궋벍궸궼롸귟궶궋
		if(_animationSet.CurrentAnimGroupType == EAnimGroupType.SwimStart ||
			_isSpeedLocked)
		{
			// Taps are ignored during the dive and while _isSpeedLocked is set, which runs from
			// SpeedLockedBox until SwimTurn ends.
			return;
		}

		// AGI is scaled by 0.001, so AGI 500 gives 0.5.
		float addRate = GetPlayerAbility(BASE_STATE.AGI, BASE_VALUE.NUM)*0.001f;

		//為먫멬
		float addForce = force;
		// Gains shrink as speed rises. Below Normal the full force applies, below Good 0.9 of it,
		// below Awesome 0.8 + 0.1*addRate, and above that 0.7 + 0.1*addRate. For example, force 16
		// at rate 0.8 with AGI 500 gives 16*0.85 = 13.6.
		if(_currentMoveSpeedRate < _moveSpeedNormalRate)
		{
			addForce *= 1.0f;
		}
		else if(_currentMoveSpeedRate < _moveSpeedGoodRate)
		{
			addForce *= 0.9f;
		}
		else if(_currentMoveSpeedRate < _moveSpeedAwesomeRate)
		{
			addForce *= (0.8f + (0.1f * addRate));
		}
		else
		{
			addForce *= (0.7f + (0.1f * addRate));
		}

		//벍궻댺댰빾릻룫
		CharSpeedForceUp(addForce);

	} //PushCharSpeedForceUp

	//********************************
	//등둖돸궳벍궻듿돸둖볺맔
	//뛄댺빾릻룫
	public void PushCharSpeedForceDown(float force)
	{
		//궢궫궋벍궸궼롸귟궶궋
		if(_animationSet.CurrentAnimGroupType == EAnimGroupType.SwimStart ||
			_isSpeedLocked)
		{
			// Same guard as in PushCharSpeedForceUp: no loss during the dive or while speed is
			// locked.
			return;
		}

		//뙉로
		float addRate = GetPlayerAbility(BASE_STATE.AGI, BASE_VALUE.NUM)*0.001f;
		// Higher AGI softens a miss. AGI 500 gives a factor of 1.1 - 0.5 = 0.6, so the control's
		// 8.8 becomes 5.28.
		addRate = 1.1f - addRate;

		//맔궢랮뙉뙉궞궙빾릻룫
		float addForce = force * addRate;

		// The base class applies the scaled loss.
		CharSpeedForceDown(addForce);

	} //PushCharSpeedForceDown

	//********************************
	//맪궼
	// 둼뾭럠덃궻뒰듿빾릻빾릻룫
	public override void MissionPlayAnimation(bool success)
	{
		// Picks the win or the lose pose directly, without using the ranking test from the
		// SwimGoal end.
		if(success)
		{
			_animationSet.AutoPlayAnimation(
				EAnimGroupType.SwimWin);
		}
		else
		{
			_animationSet.AutoPlayAnimation(
				EAnimGroupType.SwimLose);
		}
	} //MissionPlayAnimation
	
	//====================================================================================================
	//	묈뭷긚긣?댣듬?
	//====================================================================================================
	
	//********************************
	//묈뭷긚긣?댣듬?귷긳?긨
	protected void InstallAnimEventSound()
	{
		//듖갶귩맶룸균궦궋궠궵듞궶궋
		
		//벍듬듻
		if(_isUserPlayer)
		{
			// Event times are in seconds within each FreeSwim clip, giving two stroke sounds per
			// cycle at 0.5 and 17/15 s.
			float[] arraySpeed = new float[]
								{
									0.5f, 
									17.0f/15.0f, //1.133333f
								};
			
			//긚긘긏긣?긙듬듻
			for(int i = 0; i < 2; i++)
			{
				// This applies to clips 0 and 1 of FreeSwim, each of which gets both events.
				AnimationState state = _animationSet.GetAnimationState(EAnimGroupType.FreeSwim, i);
				
				//긚?긤Ц릶궥
				for(int j = 0; j < 2; j++)
				{
					AnimationClip aniClip = state.clip;
					
					AnimationEvent animEventOrder = new AnimationEvent();
					animEventOrder.time = arraySpeed[j];
					// At each time Unity calls the method of this name on the animated object and
					// passes intParameter as the sound id.
					animEventOrder.functionName = "OnAnimEventSound";
					animEventOrder.intParameter = (int)CM_SOUND.SFX_SWIM_SWIM;
					
					aniClip.AddEvent(animEventOrder); 
				}
			}
			
			//긐?긘긏긣?긙듬듻
			AnimationState animStateFly = _animationSet.GetAnimationState(EAnimGroupType.ButterSwim, 0);
			// The butterfly clip may be absent, and then no butterfly sound event is added.
			if(animStateFly != null)
			{
				AnimationClip aniClip = animStateFly.clip;
				
				AnimationEvent animEventOrder = new AnimationEvent();
				animEventOrder.time = 0.2f;
				animEventOrder.functionName = "OnAnimEventSound";
				animEventOrder.intParameter = (int)CM_SOUND.SFX_SWIM_BUTTER;
				
				aniClip.AddEvent(animEventOrder); 
			}

			// The returned clips are not kept. These calls ask the sound manager for the four swim
			// sounds once, at install time.
			JoinGameUIMgmt mgmt = JoinGameUIMgmt.GetInstance() ;
			mgmt.UiSoundMgmt.GetAudioClip ( (int)CM_SOUND.SFX_SWIM_SWIM );
			mgmt.UiSoundMgmt.GetAudioClip ( (int)CM_SOUND.SFX_SWIM_BUTTER );
			mgmt.UiSoundMgmt.GetAudioClip ( (int)CM_SOUND.SFX_SWIM_DIVING );
			mgmt.UiSoundMgmt.GetAudioClip ( (int)CM_SOUND.SFX_SWIM_TURN );
		}
	}
	
	//====================================================================================================
	//	긞긵긤긐귽긠긣귽긧귽긙뀉Ц릶궥
	//====================================================================================================

	//********************************
	//벍듾둖빮되궻긮긤긞?됶
	protected void UpdateTurnAnimation(float deltaTime)
	{
		AnimationState animState;
		
		//덐꽖뾭둖룚뜃듞궵
		if(_animationSet.CurrentAnimGroupType != EAnimGroupType.SwimTurn)	{	return;	}
		
		//궢궶궕귞듬룉
		animState = _animationSet.GetPlayingAnimState();
		// Motion during the turn: for the first half of the clip the swimmer moves +0.01 per call,
		// and after that -0.1 per call. With a 2 s clip the switch happens at 1 s.
		if(animState.time <= animState.length / 2.0f)
		{
			_charPawn.AddPosition(0,0,0.01f);
		}
		else
		{
			_charPawn.AddPosition(0,0,-0.1f);
		}

		return;

	}//UpdateTurnAnimation

	//********************************
	//SwimTurn듞멱궼긚긐긌됶
	// 뵫귊빾릻룫
	protected override int UpdateCharSpeed(float deltaTime)
	{
		//벍둖릶궥궫귕bool궸
		if(base.UpdateCharSpeed(deltaTime) == 0)
		{
			//긮긤긞?궕붞궘
			UpdateTurnAnimation(deltaTime);
			// When the base returns 0, this update stops here after still advancing the turn
			// motion.
			return 0;
		}

		//듬긺댒궻똽궼배궠궶궋
		if(_animationSet.CurrentAnimGroupType == EAnimGroupType.SwimStart ||
			_animationSet.CurrentAnimGroupType == EAnimGroupType.SwimTurn)
		{
			// The dive and the turn are never replaced by a speed-driven animation.
			return 0;
		}
		
		//긎긊궕릶궥궲궼귕궘궴궸
		//먫멬됶
		if(_animationSet.CurrentAnimGroupType == EAnimGroupType.UnderSwim)
		{
			// The glide counts down each frame. UnderSwim is held while time remains and the rate
			// is at least Normal, so a slow swimmer comes up early.
			_underSwimTime -= deltaTime;
			if(_underSwimTime > 0.0f && _currentMoveSpeedRate >= _moveSpeedNormalRate)
			{
				return 0;
			}
		}
		
		//긫?긚긬맯뜃궸듞궠듺럑뿚낮
		//듖갶뜃듞궼긚긐긌듶궼
		if(_currentMoveSpeedRate >= _moveSpeedInitLazyRate)
		{
			//벍갶젩궯
			EAnimGroupType animGroupType;
			// The stroke and its effect follow the sport mode. Any mode other than SwimFreestyle
			// uses butterfly.
			ESMEffectType meshEffectType;
			//긚긘긏긣?긙궻듺럑뿚낮뜃듞
			if((EGameSportMode)(JoinGameInfoMgmt.GetInstance().GameSportMode)
				== EGameSportMode.SwimFreestyle)
			{
				animGroupType = EAnimGroupType.FreeSwim;
				meshEffectType = ESMEffectType.Freestyle;	
			}
			else
			{
				animGroupType = EAnimGroupType.ButterSwim;
				meshEffectType = ESMEffectType.Butterfly;
			}
			
			//릶궥벍궼닋궦궥
			if(_animationSet.CurrentAnimGroupType != animGroupType)	
			{	
				// The stroke is started only when a different group is playing, so a running
				// stroke is not restarted. The lazy branches rely on the group and clip test
				// inside SwitchCharAnimation instead.
				SwitchCharAnimation(animGroupType,
									0,
									_currentAnimationSpeed,
									meshEffectType);	
			}
		}
		else if(_currentMoveSpeedRate >= _moveSpeedLazyRate)
		{
			//긣긣긬?긛긤긗긞긤
			SwitchCharAnimation(EAnimGroupType.SwimLazy,
								0,
								_currentAnimationSpeed,
								ESMEffectType.Lazy);
		}
		else
		{
			// Below the Lazy rate, clip 1 of SwimLazy is used in place of clip 0.
			SwitchCharAnimation(EAnimGroupType.SwimLazy,
								1,
								_currentAnimationSpeed,
								ESMEffectType.Lazy);
		}
		
		// Returning 1 means a speed-driven animation was chosen this frame.
		return 1;

	} //UpdateCharSpeed
	
	//********************************
	//벍둖뵗궻⑨귺듺럑뿚낮
	protected void SwitchCharAnimation(
		EAnimGroupType animType, 
		int index, 
		float speed, 
		ESMEffectType animMeshEffectType)
	{
		//듺럑뿚낮궷귡귕뜃듞궼뱊궋
		if(_animationSet.CurrentAnimGroupType == animType &&
			_animationSet.PlayingClipIndex == index)
		{
			// Nothing happens when the same group and clip are already playing, which keeps the
			// crossfade from restarting every frame.
			return;
		}
		
		// When the user comes out of the glide and is not in FoulState, the camera moves to the
		// swimmer. The last argument is true once _moveDirection is no longer 1, that is, on the
		// return leg.
		if(_animationSet.CurrentAnimGroupType == EAnimGroupType.UnderSwim &&
			_isUserPlayer &&
			_charAssetState != ECharAssetState.FoulState)
		{
			SwimCameraMgmt.GetInstance().SwitchCameraPosition(
				                           PlayerLine, GetPlayerBody().transform, (_moveDirection == 1.0f ? false:true));
		}
		
		//긙귟귽긫듺럑뿚낮
		_animationSet.PlayAnimCrossFade(
			animType,
			index,
			speed);
		
		//긨듫긵긾럊둬듺럑뿚낮
		//긨듫긵긾럊둬궻듺럑뿚낮궼붞궦궥
		//긨듫긵긾럊둬궴긤?긤귽긞긤긿듺럑뿚낮몴뎺궜띡
		if(animMeshEffectType != ESMEffectType.None)
		{
			// With None the current looping effect stays as it is.
			SwitchCharMeshEffect(animMeshEffectType);
		}
		
		return;
	} //SwitchCharAnimation
	
	//********************************
	//屢굈궼귕썘궹댢모긮긤긞?궸벯닡
	protected void SwitchCharMeshEffect(ESMEffectType meshEffectType)
	{
		//빐궻귩귞궻굜뼳궻귩궴궫굍궴궕귞몦귳궫귪
		if(_curAnimMeshEffectType != meshEffectType)
		{
			//궞궢궵궲궋긨듫긵긾긐긘?긌귩댷귽
			if(_curAnimMeshEffectType != ESMEffectType.None)
			{
				// The old effect is hidden before the new one is shown, so only one tracked effect
				// stays visible.
				_charPawn.ShowMeshEffect((int)_curAnimMeshEffectType, false);
			}

			//먣궢궘귩빾젩
			_curAnimMeshEffectType = meshEffectType;
			_charPawn.ShowMeshEffect((int)_curAnimMeshEffectType, true);
		}

		return;
	} //SwitchCharMeshEffect
	
	//********************************
	//긇?긤뽳긤긿귽긞긤긿궼
	protected void CurAnimMeshEffectHide()
	{
		//빐궻귩귞궻굜뼳궻귩궴궫굍궴궕귞몦귳궫귪
		if(_curAnimMeshEffectType != ESMEffectType.None)
		{
			// Hides the tracked effect and clears it, so a later switch does not try to hide it
			// again.
			_charPawn.ShowMeshEffect((int)_curAnimMeshEffectType, false);
			//먣궢궘귩빾젩
			_curAnimMeshEffectType = ESMEffectType.None;
		}
	} //CurAnimMeshEffectHide
	
	//====================================================================================================
	//	 궕귢궫궻맔뻰됶
	//====================================================================================================
	
	//********************************
	//50m궻듖갶됷꼶궕닗궕궯궻궕렻렪
	// 뵫귊빾릻룫
	public void OnCameraPathComplete(int pathIndex)
	{
		// Path 7 is the one started by SpeedLockedBox through CameraPathLookLinkPlay. When it
		// ends, the camera looks at the player.
		if(pathIndex == 7)
		{
			// 궳둖볺렻렪궼50m먾궻긇?긤뽳궸궢궫
			SwimCameraMgmt.GetInstance().SetCameraLookTarget(GetPlayerBody().transform);
		}
	}
	
	//====================================================================================================
	//	긜?긫?긳?귽됶
	//====================================================================================================

	//********************************
	public override void OnTriggerEnter(Collider order)
	{
		//궥궳궸됨궠궔궼멙맮녢궸
		if(_charAssetState == ECharAssetState.IdleState)
		{
			// Swimmers in IdleState ignore all trigger boxes.
			return;
		}
		
		//궍궾궵빾궼궶궶됿
		switch(order.gameObject.name)
		{
		// Triggers are told apart only by the colliding object's name, so these strings must match
		// the scene objects exactly.
		case "SpeedLockedBox":
			//벍궼갶궸릶궥귡
			if(_moveDirection == 1.0f)
			{
				// Speed is locked only on the outbound leg (_moveDirection 1). Both locks are
				// released when SwimTurn ends.
				_isSpeedLocked = true;

				//될궬궫벍궻듖갶궼갶궕둖볺젩궢
				if(_isUserPlayer)
				{
					//뢯궼
					if(SceneStageManager.GetInstance().SceneMainState ==
					   ESceneState.PlayState)
					{
						SceneStageManager.GetInstance().PushOneStageCommand(
							ESceneCommand.ShowUIImgFont,
							(int)ESceneImgFontType.Normal,
							0.0f,
							0.0f);
					}
					// This is pushed for the user whatever the main state; only the image-font
					// command above needs PlayState.
					SceneStageManager.GetInstance().PushOneStageCommand(
						ESceneCommand.ShowUIControl,
						3,
						0,
						0);
					
					// Starts camera path 7, whose end is handled in OnCameraPathComplete.
					SwimCameraMgmt.GetInstance().CameraPathLookLinkPlay(7, GetPlayerBody().transform);
				}
			}
			break;
		case "TurnClickBox":
			// The turn guide appears only for the user, on the outbound leg and during PlayState.
			if(_isUserPlayer &&
			   _moveDirection == 1.0f &&
			   SceneStageManager.GetInstance().SceneMainState ==
			   ESceneState.PlayState)
			{
				//긂?긪?긿듬룉UI궻갶됨궠
				//귽긽긿뛤멦둿렪UIBox듞룊귩깓?긐뙈
				SceneStageManager.GetInstance().PushOneStageCommand(
					ESceneCommand.ShowUIGuide,
					(int)(ESceneStateGuideType.StartPush),
					1.0f,			//둱둖뾲
					0.0f);			//둱뱊궔궻궎
				
				SceneStageManager.GetInstance().PushOneStageCommand(
					ESceneCommand.ShowUIControl,
					4,
					0,
					0);
			}
			break;
		case "TurnBox":
			//먣궢궘궲궼궗귦궴귡귟궠
			if(_moveDirection == 1.0f)
			{
				//몌궼긚긐긌
				_moveDirection = -1.0f;
				
				// The direction flip plus this flag make TurnBox act once. After this,
				// _moveDirection is -1 and the check above fails.
				_applyMoveSpeedLocked = true;
				//긨듫긵긾긐긘?긌댷귽
				CurAnimMeshEffectHide();
				//맓궔궻듺럑뿚궸듞궠듺럑됶
				_animationSet.PlayAnimCrossFade(
					EAnimGroupType.SwimTurn,
					0,
					1.0f);
			}
			break;
		case "GameFinishBox":
			//긚긐긌갶궻듶궼듞궥
			if(_moveDirection == -1.0f)
			{
				//둱뱊벯맀
				_charAssetState = ECharAssetState.EndState;
				
				//궗귦궘궶궠귪벍궼
				_isSpeedLocked = true;
				// Both locks are set and stay set, since no later code here clears them after the
				// goal.
				_applyMoveSpeedLocked = true;
				//긤긿귽긞긤긿
				CurAnimMeshEffectHide();
				
				// Reports the finish to the manager before the goal animation plays.
				CharManager.GetInstance().SetCharAssetGameFinish(this);
				
				//긇?긤뽳궼릶궥
				_charPawn.SetRotateAngle(0, 0, 0);
				//긞긵긤긐캈렰궻갶窖듞
				_animationSet.PlayAnimation(
					EAnimGroupType.SwimGoal,
					0,
					2.0f);
				//긨듫긵긾궸궼궔궔귡
				_charPawn.ShowMeshEffect((int)ESMEffectType.Goal, true);
				
				// Only the user triggers vibration, the UI change and the move to the ranking
				// substate.
				if(_isUserPlayer)
				{
					//밃욱
					Util.Play_Vibrate();

					//긢긢긙?UI궼밙궋귢
					SceneStageManager.GetInstance().PushOneStageCommand(
						ESceneCommand.ShowUIControl,
						3,
						0,
						0);
				
					// Queues the ranking substate with 9.0 as its time value.
					SceneStageManager.GetInstance().PushOneStageCommand(
						ESceneCommand.SceneStateChange,
						(int)(ESceneSubState.EndSubRanking),
						9.0f,
						0.0f);			
				}
			}
			break;
		default:
			return;
		}
		return;
	}
	
	//====================================================================================================
	//	긤긿긙긣긞긤긐梇귽귺됶
	//====================================================================================================
	
	//********************************
	//긤긿귽긞긤긞
	//듞상궻긣긣긬?긛僞궳듖궛궴궸귡갶궼귕궘궞
	// 뵫귊빾릻룫
	public void OnTriggerAnimEvent(AnimationEvent eventOrder)
	{
		//궥궳궸됨궠궔궼멙맮녢궸
		if(_charAssetState == ECharAssetState.IdleState)
		{
			// Swimmers in IdleState ignore animation events.
			return;
		}
		
		//댮궵궔궼됿궠궶궋듞뽖궼빾궕궶궋
		if(IsValidAnimationEvent(eventOrder) == false)
		{
			// Events that IsValidAnimationEvent rejects are dropped before any effect is shown.
			return;
		}
		
		//듺럑뿚낮맯뜃듞궼둢궋궼궳둹븧궠귟궶궋
		switch(_animationSet.CurrentAnimGroupType)
		{
		// At the event inside the dive, the diving sound plays for the user and the Start splash
		// shows for every swimmer.
		case EAnimGroupType.SwimStart:
			//밒궶
			if(_isUserPlayer)
			{
				JoinGameUIMgmt.GetInstance().EffectSoundPlay(
					CM_SOUND.SFX_SWIM_DIVING);
			}
			
			_charPawn.ShowMeshEffect((int)ESMEffectType.Start, true);
			break;
		case EAnimGroupType.SwimTurn:
			//Turn긞긵긤긐
			_charPawn.ShowMeshEffect((int)ESMEffectType.Turn, true);
			break;
		case EAnimGroupType.SwimWin:
			//긹긛?긚貯
			//긨듫긵긾긐긘?긌
			_charPawn.ShowMeshEffect((int)ESMEffectType.Winner, true);
			break;
		}
		
		return;
	}
	
	//********************************
	//릶궑긤긿귽긞긤긿
	protected override void OnEventAnimEndExtend(AnimationEvent eventOrder)
	{
		//궥궳궸됨궠궔궼멙맮녢궸
		if(_charAssetState == ECharAssetState.IdleState)
		{
			// Swimmers in IdleState ignore clip ends.
			return;
		}
		
		//둖듻똽궼궰궫귡궞궲궼귞궶궋듞뽖궼빾궕궶궋
		//듖갶듺럑뿚낮궼듬룉궵궲궼궋궊궸(긌긢긙궼듬룉궵궲궼궋궊)
		if(_animationSet.CurrentAnimGroupPlayMode != EAnimClipPlayMode.WrapOnce)
		{
			// Only groups played as WrapOnce count as ended. End events from looping groups are
			// ignored.
			return;
		}
		
		//룚궰듺럑뿚낮듶궼듬룉궥궠
		switch(_animationSet.CurrentAnimGroupType)
		{
		// The dive chains into the glide, and the +5 added to _timeMoveSpeedMax by the start
		// methods is removed here.
		case EAnimGroupType.SwimStart:
			//댾궬궫
			//긞긵긤긐캈렰듶긝긣?긯긏긣?긙깛궲궔궡긐긚긩붞궻
			//긣긣긬?긛긤긗긞긤궳둹븧궢궫
			_animationSet.PlayAnimCrossFade(
				EAnimGroupType.UnderSwim,
				0,
				_currentAnimationSpeed);
			
			//먛궦궥듖룈궼궔귒궸
			_timeMoveSpeedMax -= 5.0f;

			//긇?긤뽳긐긚긩갶긬?긘긣궻둱뼦궕긞긵긤긐귽긠긣궸궼궔궔귡궬궵궸둬닡귩듞궠
			if(_isUserPlayer && _charAssetState != ECharAssetState.FoulState)
			{
				// After a clean start the user's stored tap results are cleared and the camera
				// starts following the swimmer.
				CharControl.ClearUISpeedControlResult();
				//48m먾궸듞궠gg_start궼갶긬?긘긱?긏궶궕귞듬룉궵궲뷄궼궖궔궕궫
				SwimCameraMgmt.GetInstance().SetCameraFollowTarget(GetPlayerBody().transform);
			}		
			break;
		case EAnimGroupType.SwimTurn:
			// 뵫귊빾릻룫
			//Turn긞긵긤긐캈렰듶듬룉볺궸뫮뭷궢궲궋귡뫮멍귩뻆긏
			_isSpeedLocked = false;
			
			// Releases both locks that SpeedLockedBox and TurnBox set, so taps count again on the
			// return leg.
			_applyMoveSpeedLocked = false;
			
			// 룔궔궻긤긿귻긣긚긞긤긜裙궸듞궠紖궻Turn궸궣궭궴궕귞湶릶
			// 궸궲궸궗귦궴귡뵓뫨궳듒맒궻밒릠궼궶궋벍궸궢궫궋듖긢궸
			_charPawn.SetRotateAngle(0, 180, 0);
			
			// Plays UnderSwim at once after the swimmer is turned 180 degrees, so the 1.4 s glide
			// set by AccrueSpeedForceUp applies.
			_animationSet.PlayAnimation(
				EAnimGroupType.UnderSwim,
				0,
				_currentAnimationSpeed);
			
			if(_isUserPlayer)
			{
				if(SceneStageManager.GetInstance().SceneMainState ==
				   ESceneState.PlayState)
				{
					//긚긐긌윌륂UIImgFont껳UIControl궻광맯
					SceneStageManager.GetInstance().PushOneStageCommand(
						ESceneCommand.ShowUIControl,
						2,
						0,
						0);
				}
			}
			
			//긫?긚긬맯훸궸
			//긞긵긤긐뾶뜃궼귕궠긣긣긬?긛긤긗긞긤긚
			//긚긐긌둺럑뿚낮듺럑갶
			//긫?긚긬줳궼Update됶
			break;
		// A direction of 0 stops further movement. Ranks 1 to 3 get the win pose and all others
		// the lose pose.
		case EAnimGroupType.SwimGoal:
			//댾궬궫
			
			//긚긐긌둖볺린룫
			_moveDirection = 0;
			
			//궋궸캈렰듶궵궰궫궲궼궋궸갶궳
			if(_localPlayerRanking <= 3)
			{
				_animationSet.AutoPlayAnimation(
					EAnimGroupType.SwimWin);
			}
			else
			{
				_animationSet.AutoPlayAnimation(
					EAnimGroupType.SwimLose);
			}
			
			// Effect slot 1 gets a new offset before the Lazy effect is shown beside the finished
			// swimmer.
			_charPawn.SetMeshEffectLocalPosition(1, new Vector3(0.9f, -0.8f,-1.4f));
			SwitchCharMeshEffect(ESMEffectType.Lazy);
			break;
		}
	}
}
