/*
 * Turns the local user's taps into race events for a swimmer. UpdateControl runs each frame and
 * branches on SwimSceneStageMgmt's main state: IntroState creates the booster particle, ReadyState
 * handles the set press, booster charge and false starts, and PlayState handles the real start and
 * stroke taps. _boosterForce is 0 at rest, becomes 1 on the set press, then rises by one per frame
 * to 100 during Getset, and a clean start uses the larger of it and 70. Stroke taps go to
 * SwimCharAsset's Push methods, and turn timing goes through AccrueSpeedForceUp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//****************************
//벍췍귤뾰굈궻QTE코밿궻벍믦궕궔궻썘궹궴귟궎긳?긨
//****************************
public class SwimCharControl : CharControl
{
		//******************** protected
		private GameObject _readyParticle;

		//급?긣긳젪DASH궼듖褐닊
		private float _boosterForce;
	
	//********************************
	//QTE둱뵎됶
	public override void UpdateControl(float deltaTime)
	{
		// The base control update runs before the swim-specific state handling.
		base.UpdateControl(deltaTime);
		
		//====================
		//긚긐긌갶궬긫?긚긬늺룊
		//====================

		{
			//긎?긳?긏욱궸빾궸긣긣긬?긛긤긗긞긤궕궸궖궔궕궫
			//긣?긬?긙緽릶궥
			SwimSceneStageMgmt stageMgmt = SwimSceneStageMgmt.GetInstance();
			
			//긌긕긏듞룔궼띡버궲쇀핎궥귡궕
			//목룔궼곂뮳궼갶
			switch(stageMgmt.SceneMainState)
			{
			case ESceneState.IntroState:
				//긌긞긽?긳?긚緽갶
				InstantiateReadyParticle();
				break;
			case ESceneState.ReadyState:
				//띡버ReadyState
				UpdateReadyState(deltaTime, (ESceneSubState)(stageMgmt.SceneSubState));
				break;
			case ESceneState.PlayState:
				//믦궫ReadyState
				UpdatePlayState(deltaTime, (ESceneSubState)(stageMgmt.SceneSubState));
				break;
			}
			
			return;
		}
		//긚긐긌갶궬긫?긚긬늺룊
		
	}//UpdateControl
	
	//********************************
	//긣긪긜깛멷찌궕됶멧궵궫돷궔됶븅듬
	public void SetUiTurnClickResult(EClickTiming clickTiming)
	{
		// Turn timing maps to a base force of 24, 16 or 8. Any other timing value gives no boost.
		switch(clickTiming)
		{
		case EClickTiming.Awesome:
			//만맶
			TurnSpeedForceUp(24.0f);
			break;
		case EClickTiming.Good:
			//뙠London
			TurnSpeedForceUp(16.0f);
			break;
		case EClickTiming.Miss:
			//맔궢댾궦
			TurnSpeedForceUp(8.0f);
			break;
		}
	}//SetUiTurnClickResult
	
	//====================================================================================================
	//
	//====================================================================================================
	
	//********************************
	//듰밙릶궥
	protected void InstantiateReadyParticle()
	{
		//급?긣긳
		_boosterForce = 0;
		
		//긐?긘긏긣둖룈
		if(_readyParticle == null)
		{
			//UI궼듺럑깛궫갶궕
			GameObject particle = SwimSceneStageMgmt.GetInstance().UISwimControl.ReadyParticle;

			// The particle is placed 0.4 above and 1 ahead on z of the swimmer's body.
			Vector3 pos = _charPawn.CharBody.transform.position;
			//룖꺺뵚궔깵궼궶궋귡궯궵궥궛궸쨨궥
			pos.y += 0.4f;
			//궢궫궋궪궸쨨궥
			//SetActive궼듬룊벯맀벍궼릶궥궚궤
			pos.z ++;

			// This is created once and reused. Later calls only reset it.
			_readyParticle = (GameObject)UnityEngine.Object.Instantiate(particle, pos, Quaternion.identity);
		}

		// The particle is stopped at once, so it stays hidden until PlayReadyParticle.
		StopReadyParticle();
	}//InstantiateReadyParticle
	
	//********************************
	//듰밙볩듬
	protected void PlayReadyParticle()
	{
		//급?긣긳
		_boosterForce = 1;

		// Setting the booster to 1 is what lets UpdateReadyState start charging it.
		if(_readyParticle != null)
		{
			//댢귺긳돷궻긐?긘긏긣궻볩듬
			ParticleSystem ps;
			GameObject obj;
			
			// The particle prefab must have children named booster01 and booster02 with a
			// ParticleSystem on each.
			obj = CommonMisc.GetGameObject(_readyParticle, "booster01");
			ps = obj.GetComponent<ParticleSystem>();
			// Clearing before Play restarts the burst from empty.
			ps.Clear(true);
			ps.Play();
			
			obj = CommonMisc.GetGameObject(_readyParticle, "booster02");
			ps = obj.GetComponent<ParticleSystem>();
			ps.Clear(true);
			ps.Play();
		}
	}//PlayReadyParticle
	
	//********************************
	//긤긢긤긞긣
	protected void StopReadyParticle()
	{
		// Stopping the particle also zeroes the charge, so a false start or a start discards it.
		_boosterForce = 0;

		if(_readyParticle != null)
		{
			//댢귺긳돷궻긐?긘긏긣궻볩듬
			ParticleSystem ps;
			GameObject obj;

			obj = CommonMisc.GetGameObject(_readyParticle, "booster01");
			ps = obj.GetComponent<ParticleSystem>();
			ps.Stop();
			ps.Clear(true);
			
			obj = CommonMisc.GetGameObject(_readyParticle, "booster02");
			ps = obj.GetComponent<ParticleSystem>();
			ps.Stop();
			ps.Clear(true);
		}
	}//StopReadyParticle

	//********************************
	//긣긪긜깛믦궫댡랷
	//	force	:듖珏궳륉궻믦궫댡랷
	protected void TurnSpeedForceUp(float force)
	{
		// Flexibility scales a bonus from the current UI speed. For example, force 24 with FLX 500
		// at speed 2.0 gives 24 + 0.5*2.0 = 25.
		float addScale = _owner.GetPlayerAbility(BASE_STATE.FLX, BASE_VALUE.NUM)*0.001f;
		float addForce = force + _owner.GetUiTextCurMoveSpeed()*addScale;
		
		_owner.AccrueSpeedForceUp(addForce);
	}//TurnSpeedForceUp
	
	//********************************
	//띡버둱뵎
	protected void UpdateReadyState(
		float deltaTime,
		ESceneSubState sceneSubState)
	{
		switch(sceneSubState)
		{
		case ESceneSubState.ReadySubStart:
			break;
		case ESceneSubState.ReadySubGetset:
			//믦궫뵞긚뮷
			//급?긣긳궬긫?긚긬
			if(_boosterForce > 0)
			{
				// The charge grows by one per frame, not per second, and is capped at 100. It only
				// grows once PlayReadyParticle has set it above 0.
				_boosterForce++;
				_boosterForce = Mathf.Min(100, _boosterForce);
			}
			
			//뤸듂갶됨랆
			//긤긿   궼랋댦궠듞
			//듺럑긤긿귻긣댷귽
			if(_owner.AnimationSet.CurrentAnimGroupType == EAnimGroupType.Ready &&
				_owner.AnimationSet.PlayingClipIndex == 0 && 
				SwimSceneStageMgmt.GetInstance().UISwimControl.IsControlReadyPushState() == true)
			{
				//놆궰갶듞궸
				///긤긿귻긣뙠뷂궸듞
				_owner.PushOneCommand(
					ECharAssetCommand.PlayAnimCrossFade,
					(int)EReadyAnimation.FootLessBounce,
					1.0f,
					0);
				
				//듰밙볩듬
				PlayReadyParticle();		
				
				// The set press happens once, because the check needs clip 0 of Ready and the
				// crossfade moves away from it.
				Util.Play_Vibrate ();
			}
	

			
			//긚긐긌둃듞듖궛궔궶궖궔
			if(IsSpeedUpClicks(false))
			{
				// A tap during Getset counts as a false start.
				SwimSceneStageMgmt stageMgmt = SwimSceneStageMgmt.GetInstance();
				// A tap in Getset is a false start. Any change to PlayState already queued is
				// pulled back, so the race does not advance as normal.
				if(stageMgmt.IsPushStageCommand(
					ESceneCommand.SceneStateChange,
					(int)(ESceneState.PlayState)) == true)
				{
					//먛벍궻듕궳릶궥궢궋빮듻2긚긘긌궼
					//벍귡욱궼룈룕빾릻??
					stageMgmt.PopOneStageCommand(
						ESceneCommand.SceneStateChange,
						(int)(ESceneState.PlayState),
						0);
				}
				
				// After a false start the race moves to FoulState (5 as the main state) and the
				// swimmer is hit with a full 100 foul force.
				stageMgmt.PushOneStageCommand(
					ESceneCommand.SceneStateChange,
					(int)(ESceneSubState.PlaySubStart),
					0,			//둱둖뾲
					0);			//둱뱊궔궻궎
				
				// After the state change is queued, the UI control is switched, the foul force of
				// 100 is applied (1.0 s of glide), and the particle and tap results are cleared.
				stageMgmt.PushOneStageCommand(
					ESceneCommand.ShowUIControl,
					3,
					0,
					0);
				
				//멙먫궸랋댦궠
				_owner.FoulStartSpeedForce(100.0f);
				
				//됀궔갶듞궴궞듰밙갶듬
				StopReadyParticle();
				
				//됯궰궸UI궸귽긞긤긜?긫貯댉궼궥귡
				ClearUISpeedControlResult();
			}
			
			break;
		case ESceneSubState.ReadySubEnd:
			break;
		}
	}//UpdateReadyState
	
	//********************************
	//믦궫둱뵎
	protected void UpdatePlayState(
		float deltaTime,
		ESceneSubState sceneSubState)
	{
		//UI궳릶궥궶긣긪긜깛멷찌귩뽒궢
		//
		switch(sceneSubState)
		{
		// The start tap queues the move to PlayState with 6.0 as its time value.
		case ESceneSubState.PlaySubStart:
			//맘뮣궼놆سQTE궕뛱빾롍귊귞궶궋
			
			//댢굍궛븽둔
			if(IsSpeedUpClicks(false))
			{
				//듖갶렻렪궸듞궠
				SwimSceneStageMgmt.GetInstance().PushOneStageCommand(
					ESceneCommand.SceneStateChange,
					(int)(ESceneState.PlayState),
					6.0f,			//궪궸긧긞긲긤긐룛궵궋궋궞궳듖궕궫됷
					0);			//동듖궳릶궥

				// Start force is 30*MND/1000 plus the larger of 70 and the booster. With MND 500:
				// a booster of 40 gives 15 + 70 = 85, and a booster of 100 gives 115. The start
				// then turns 115 into 2.15 s of glide.
				float startForce = 30.0f * (_owner.GetPlayerAbility(BASE_STATE.MND, BASE_VALUE.NUM) * 0.001f);
				startForce += Mathf.Max(70.0f, _boosterForce);
				_owner.PlayStartSpeedForce(startForce);
				
				StopReadyParticle();
				
				ClearUISpeedControlResult();
			}

			break;
		case ESceneSubState.PlaySubGame:
			{
				// Freestyle takes single taps and counts misses. Butterfly takes paired taps and
				// applies no miss penalty.
				if((EGameSportMode)(JoinGameInfoMgmt.GetInstance().GameSportMode)
					== EGameSportMode.SwimFreestyle)
				{
					//긚긘긏긣?긙궻뜃듞
					//긣긪긜깛멷찌궕귽긞긤긜?긫됢궞귞궋귪
					//맓궔궻귽긞긤긜?긫Ц릶궥궠뛤뵝둫룻떐궴등둖볺
					if(IsSpeedUpClicks(true))
					{
						List<float> uiTimings = new List<float>();
						int miss;
						
						//UI껳긫?긚긬궳QTE궻듖갶
						UpdateSpeedUpClicks(ref uiTimings, out miss);
						
						//듖갶UI궴밙궸됈궞댷궠됷궙
						//긣긪긜깛궷듬32퉎룊qte됶32U양됷꼶됯멄뱊dash뷌
						foreach(float score in uiTimings)
						{
							//1궸궼듰맮궸랷궼귞멎맣33.개/
							if(score > 0.0f)
							{
								// Each positive timing score is worth 16 force before the tier
								// scaling in PushCharSpeedForceUp. Scores of zero or below add
								// nothing.
								float force = score * 16.0f;
								
								//긚긐긌둖볺둱뵎
								((SwimCharAsset)_owner).PushCharSpeedForceUp(force);
							}

						}
						
						// Each miss applies a fixed 8.8 loss, which is then scaled by AGI.
						for(int i = 0; i < miss; ++i)
						{
							//뛄댺빾릻룫
							((SwimCharAsset)_owner).PushCharSpeedForceDown(8.8f);
						}
						
						uiTimings = null;
						
					}//긣긪긜깛멷찌등둖

				}//긚긘긏긣?긙뜃듞

				else
				{
					//긐?긘긏긣궻뜃듞
					// 2긚긘긌등둖궸긣긪긜깛멷찌귩됢궞귞궋귪
					// 맓궔궻귽긞긤긜?긫궸빾릻룫루똣둫룻떐딵
					if(IsSpeedUpPairClicks(false))
					{
						List<float> uiTimings = new List<float>();
						//UI궸궼둖볺렮궰궫QTE궳듖갶궕빾릻룫궞궞궯궶갶듫뱊볺

						//듖갶UI궴밙궸됈궞댷갶듫뱊볺
						//긣긪긜깛궷듬32퉎룊qte됶32U양됷꼶됯멄뱊dash뷌
						UpdateSpeedUpPairClicks(ref uiTimings);
						foreach(float score in uiTimings)
						{
							//1궸궼듰맮궸랷궼귞멎맣33.개/
							if(score > 0.0f)
							{
								// Butterfly pair scores are worth 32 force each, twice the
								// freestyle rate.
								float force = score * 32.0f;
								
								//긚긐긌둖볺둱뵎
								((SwimCharAsset)_owner).PushCharSpeedForceUp(force);
							}
						}
						
						uiTimings = null;
					}//2긚긘긌등둖

				}//긐?긘긏긣궻뜃듞
			}
			break;
		}//플몦뜃듞	
	}//UpdatePlayState
}
