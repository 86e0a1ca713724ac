/*
 * Sets up the runner characters and moves them on each physics step. Local_Start attaches cm_chr
 * and caches the process script, then Set_Chracter_Init builds or resets every lane.
 * Local_FixedUpdate does nothing until loading has finished and play is not paused; after that it
 * runs playerUpdate for each lane. playerUpdate picks animations and speed changes from the
 * player's numeric state. The lanes share the static BaseGame and Game_Data arrays, plus one
 * obj_sand, one obj_particle and one isStopCharacter for the whole component.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Triple_chr : MonoBehaviour
{
	private GameObject obj_sand;
	private GameObject obj_particle;
	public GameObject sandeffectPrefab;
	public GameObject sandobjPrefab;
	public GameObject particle_fast;
	public cm_chr cm_chrscprit;
	private Triple_process process_scprit;
	/// <summary>
	/// One flag for the whole component, not one per player: while it is true, playerUpdate skips
	/// Move_chr for every lane.
	/// </summary>
	public bool isStopCharacter;
	public bool save_log = true;
	/// <summary>
	/// Marker value held in Player.stopSpeed, meaning that no deceleration step has been chosen
	/// yet. The slide, foul and success branches see it and work out a step from the current speed;
	/// Set_StopValue puts the marker back.
	/// </summary>
	private int DEFINE_STOPCHR = 10000;
	
	/// <summary>
	/// Must run before Local_FixedUpdate, because it sets cm_chrscprit and process_scprit, which
	/// playerUpdate uses. The sound manager is looked up only when BaseGame.sound is still null.
	/// </summary>
	public void Local_Start()
	{
		Game_Data.isPlayerPause = false;
		gameObject.AddComponent ("cm_chr");
		cm_chrscprit = GetComponent<cm_chr> ();
		if (BaseGame.sound == null) {
			BaseGame.sound = GameObject.Find ("Sound_mgmt").GetComponent<cm_sound> ();
		}
		process_scprit = GameObject.Find ("Game_Process").GetComponent<Triple_process> ();
		Set_Chracter_Init (true);
	}

	/// <summary>
	/// loadFinish stays false for the whole method, so Local_FixedUpdate skips any step that falls
	/// during setup. Later calls reuse the existing bodies and only reset speed, rotation, collider
	/// and placement.
	/// </summary>
	public void Set_Chracter_Init (bool _isfirst) {
		int gamedatacnt = 0;
		isStopCharacter = false;
		cm_chrscprit.Set_loadFinish (false);
		cm_chrscprit.Set_RandomAction (false);
		init_paticle ();
		// The arrays and bodies are built only on the first call of set 0. Every later call
		// depends on the arrays from that call.
		if (_isfirst && BaseGame.setNumber == 0) {
			BaseGame.playerMaxCout = 5;
			BaseGame.myLineNumber = UnityEngine.Random.Range (0, BaseGame.playerMaxCout);
			Game_Data.player_data = null;
			BaseGame.humanObj = null;
			BaseGame.baseValues = null;
			Game_Data.player_data = new Player[BaseGame.playerMaxCout];
			BaseGame.humanObj = new playerObject[BaseGame.playerMaxCout];
			BaseGame.baseValues = new BaseValues[BaseGame.playerMaxCout];
		}
		for (int i=0; i<BaseGame.playerMaxCout; i++) {
			if (_isfirst && BaseGame.setNumber == 0) {
				BaseGame.humanObj [i] = new playerObject ();
				BaseGame.baseValues [i] = new BaseValues ();
				Game_Data.player_data [i] = new Player ();
				if (BaseGame.myLineNumber == i) {
					BaseGame.humanObj [i].create (Util.Get_SlotName(BaseGame.slotIndex), false, EN_GAMETYPE.EN_RUN);
				} else {
					// In gameMode 1 the opponents read ChrData in order, and gamedatacnt advances
					// for each non-human lane whether or not its entry can be used. For example,
					// with the human in lane 2, lanes 0, 1, 3 and 4 read entries 0 to 3. An entry
					// that is null, empty or shorter than 20 characters falls back to a training
					// character.
					if (BaseGame.gameMode == 1) {
						string _data = Data_NetWork.instance.ChrData[gamedatacnt];
						if(_data != null && !_data.Equals(string.Empty) && _data.Length >= 20) {
							BaseGame.humanObj [i].create (string.Empty+gamedatacnt, false, EN_GAMETYPE.EN_RUN);
						}else{
							BaseGame.humanObj [i].create (Util.Get_TrainingName(i), true, EN_GAMETYPE.EN_RUN);
						}
						gamedatacnt ++;
					}else{
						BaseGame.humanObj [i].create (Util.Get_TrainingName(i), true, EN_GAMETYPE.EN_RUN);
					}
				}
				cm_chrscprit.Init_Animation (BaseGame.humanObj [i]._body);
				BaseGame.humanObj[i]._body.AddComponent<cm_TriggerEnter>();
				BaseGame.humanObj[i]._body.AddComponent<cm_runsound>();

				// The head and shadow transforms are cached here for Change_Collider and
				// Transform_Update on each step.
				Game_Data.player_data[i].head_transform = ObjectTools.findChild(BaseGame.humanObj[i]._body, "Bip_om").GetComponent<Transform>();
				Game_Data.player_data[i].shadow_transform = ObjectTools.findChild(BaseGame.humanObj[i]._body, "chr_shadow").GetComponent<Transform>();
			}
			cm_chrscprit.Set_speed(Game_Data.player_data[i], 0.0f);
			BaseGame.humanObj[i]._body.transform.rotation = Quaternion.Euler (0f,180.0f,0f);
			cm_chrscprit.Init_collider(BaseGame.humanObj[i]._body, new Vector3(0f,0.8f,0.1f), new Vector3(0.5f,0.9f,0.5f));
			// Only the human lane is placed at the start line, 0.45 ahead in z, with a random idle
			// animation from 0 to 9. Every other lane is hidden with View_Character(false).
			if (BaseGame.myLineNumber == i) {
				int _ranindex = 0 + UnityEngine.Random.Range (0, 10);
				if(BaseGame.setNumber == 0){
					// The player data is cleaned only on set 0, so later sets keep what earlier
					// sets stored.
					Game_Data.player_data [i].clean ();
				}
				Vector3 _startmark = GameObject.Find ("start_line").GetComponent<Transform> ().position;
				BaseGame.humanObj [i]._body.transform.position = new Vector3 (_startmark.x, _startmark.y, _startmark.z + 0.45f);
				cm_chrscprit.Set_Animation (i, _ranindex, true);
				cm_chrscprit.Set_State_AniTime (i, _ranindex, 0.2f);
				cm_chrscprit.Ablity_Maxspeed(Game_Data.player_data[i]);
			} else {
				cm_chrscprit.View_Character (false, i);
			}
		}
		if (BaseGame.setNumber == 0) {
			Init_LogSystem();
		}
		cm_chrscprit.Set_loadFinish (true);
		// Removes the previous attempt's sand mark, because Create_SandEffect spawns a new one
		// only when obj_sand is null.
		if(obj_sand != null){
			GameObject.Destroy(obj_sand);
			obj_sand = null;
		}
	}

	public void Local_FixedUpdate ()	
	{
		if (!cm_chrscprit.Get_loadFinish () || Game_Data.isPlayerPause) {
			return;
		}
		cm_chrscprit.Proces_Random_state ();
		for (int i=0; i<BaseGame.playerMaxCout; i++) 
		{
			playerUpdate(BaseGame.humanObj[i]._body, Game_Data.player_data[i], i);
			// Uses the same active check as playerUpdate, so hidden lanes neither move nor sync
			// their shadow.
			if(BaseGame.humanObj[i]._body.active){
				cm_chrscprit.Transform_Update(Game_Data.player_data [i].shadow_transform, Game_Data.player_data [i].head_transform);
			}
		}
	}
	#region player_state
	void playerUpdate(GameObject _body, Player _player, int _index)
	{
		if (!_body.active) {
			return;
		}
		cm_chrscprit.Change_Collider (_body, _player.head_transform, 0.15f);
		// Idle families pick a random animation in their range, and only while Get_RandomAction is
		// false: states 0-9 pick 0-9, states 38-44 pick 38-43, states 31-34 pick 31-34 and states
		// 35-37 pick 35-37.
		if (_player.state >= 0 && _player.state <= 9) {
			if(!cm_chrscprit.Get_RandomAction()){
				cm_chrscprit.Set_State_AniTime(_index, 0 + UnityEngine.Random.Range(0, 10), 0.2f);
			}
		} else if (_player.state >= 38 && _player.state <= 44) {
			if(!cm_chrscprit.Get_RandomAction()){
				cm_chrscprit.Set_State_AniTime(_index, 38 + UnityEngine.Random.Range(0, 6), 0.2f);
			}
		} else if (_player.state >= 31 && _player.state <= 34) {
			if(!cm_chrscprit.Get_RandomAction()){
				cm_chrscprit.Set_State_AniTime(_index, 31 + UnityEngine.Random.Range(0, 4), 0.2f);
			}
		} else if (_player.state >= 35 && _player.state <= 37) {
			if(!cm_chrscprit.Get_RandomAction()){
				cm_chrscprit.Set_State_AniTime(_index, 35 + UnityEngine.Random.Range(0, 3), 0.2f);
			}
		} else if (_player.state == 30 || _player.state == 22) {  // 미끌어짐
			// The step is chosen once per stop, from the speed at entry. For example, a speed of
			// 33 gives 33/165 = 0.2 taken off on each step.
			if(_player.stopSpeed == DEFINE_STOPCHR){
				_player.stopSpeed = _player.speed / 165f;
				if(_player.state == 22){
					process_scprit.cm_prscprit.Set_ProcessCount(GAME_STATE.FOUL, UnityEngine.Random.Range(0, 10));	// 파울효과
				}
				if(isStopCharacter){
					isStopCharacter = false;	// 좌우키입력으로 인한 멈춤 취소
				}
			}
			cm_chrscprit.Minus_speed (_player, _player.stopSpeed, false);
			if (!cm_chrscprit.Check_ani_play (_body)) {
				cm_chrscprit.Set_Animation(_index, 11, true);
			}
		} else if (_player.state == 23) { // 파울
			if(_player.stopSpeed == DEFINE_STOPCHR){
				// A foul slows the runner faster than a slide does. For example, a speed of 30
				// gives a step of 1.
				_player.stopSpeed = _player.speed / 30f;
			}
			cm_chrscprit.Minus_speed (_player, _player.stopSpeed, false);
			if (!cm_chrscprit.Check_ani_play (_body)) {
				cm_chrscprit.Set_Animation(_index, 12, true);
			}
		} else if (_player.state == 21) {  // 실패
			if (!cm_chrscprit.Check_ani_play (_body)) {
				cm_chrscprit.Set_RunAnimation(_index);
			}
		} else if (_player.state == 27 || _player.state == 28 || _player.state == 29) {  // 성공
			if(_player.stopSpeed == DEFINE_STOPCHR){
					_player.stopSpeed = _player.speed / 50f;
				if(isStopCharacter){
					isStopCharacter = false;	// 좌우키입력으로 인한 멈춤 취소
				}
			}
			cm_chrscprit.Minus_speed (_player, _player.stopSpeed, false);
			if (!cm_chrscprit.Check_ani_play (_body)) {
				// The celebration family depends on the sand mark: a mark left visible by a
				// success_block landing picks 31-34, and a hidden mark picks 35-37.
				if(!obj_sand.transform.renderer.enabled){
					cm_chrscprit.Set_State_AniTime(_index, 35 + UnityEngine.Random.Range(0, 3), 0.2f);
				}else{
					cm_chrscprit.Set_State_AniTime(_index, 31 + UnityEngine.Random.Range(0, 4), 0.2f);
				}
			}
		} else if (_player.state == 26) { // 멈춤
			// Once the animation has ended, the outcome is judged on the human lane's speed, not
			// on _index. Below 30 it becomes state 23 and FOUL; otherwise it becomes state 27 and
			// GOAL.
			if (!cm_chrscprit.Check_ani_play (_body)) {
				Set_StopValue (_player, false);
				if (Game_Data.player_data [BaseGame.myLineNumber].speed < 30.0f) {
					cm_chrscprit.Set_plyer_state (_index, 23, true, true);
					process_scprit.Change_state(GAME_STATE.FOUL);
				} else {
					cm_chrscprit.Set_plyer_state (_index, 27, true, true);
					process_scprit.Change_state(GAME_STATE.GOAL);
				}
			}
		} else if (_player.state == 24 || _player.state == 25) { // 점프 넘어짐
			if (!cm_chrscprit.Check_ani_play(_body)){
				// isStopCharacter guards this block, so the footstep sound, the 40-count stop and
				// the guide are set up only once per landing.
				if(!isStopCharacter){
					if(_player.state == 24){
						BaseGame.sound.Play_Sound(CM_SOUND.SFX_ATH_FOOT1, false);	
					}else{
						BaseGame.sound.Play_Sound(CM_SOUND.SFX_ATH_FOOT2, false);	
					}
				isStopCharacter = true;
				cm_chrscprit.Set_MyChrStopcnt(40);

					// 점프후 모래위로 처음 달릴때 점프가이드 출력 (모래위로 뛰는경우에서는 on_Landing 에서 출력)
					if(GameSaveLoad.instance.Get_Data().istilt){
						GameObject _guide = GameObject.Find("game_guide");
						Display_Util.Show_guideUI(_guide, "guide_jump_panel");
					}

				}
				// When the stop count runs out, movement resumes, speed drops by 30 percent and
				// the player moves to slide state 22.
				if(cm_chrscprit.Update_MyChrStopcnt()){
					isStopCharacter = false;	// 좌우키입력으로 인한 멈춤 취소
					Set_StopValue (_player, true);
					cm_chrscprit.Set_plyer_state(_index, 22, true, true);
				}
			}

		} else {
			if (_player.state == 13 && _player.speed == 0.0f) {
				if (!cm_chrscprit.Check_ani_play(_body)) {
					cm_chrscprit.Set_Animation(_index, 10, true);
				}
			}
			if (_player.state >= 13 && _player.state <= 19) {	// 스타트 비프음 이후 움직임
				cm_chrscprit.Set_RunAnimation(_index);
			}
			if (_player.state >= 13 && _player.state <= 19) {	// 스타트 비프음 이후 움직임
				// During LOCK1 and LOCK2 the normal run speed is not applied; speed is only raised
				// with Pluse_speed while it is below 5.
				if (Game_Data.state != GAME_STATE.LOCK1 && Game_Data.state != GAME_STATE.LOCK2) {
					cm_chrscprit.Run_speed (_player);
				}else{
					if(_player.speed < 5.0f){
						cm_chrscprit.Pluse_speed (_player, 5.0f, false);
					}
				}
			}
		}
		// Called for every active lane, but Check_paticle acts only on the human lane.
		Check_paticle (_player, _index);

		if (!isStopCharacter) {
			cm_chrscprit.Move_chr (_player, _body.transform, false);
		}
	}
	#endregion
	/// <summary>
	/// Restores the marker so the next stopping state works out a fresh step. With _isminuspeed it
	/// also removes 30 percent of the current speed; for example, 50 loses 15.
	/// </summary>
	public void Set_StopValue (Player _player, bool _isminuspeed) {
		_player.stopSpeed = DEFINE_STOPCHR;
		if (_isminuspeed) {
			cm_chrscprit.Minus_speed (_player, _player.speed * 30.0f/100f, false);
		}
	}
	private void init_paticle(){
		if(obj_particle != null){
			GameObject.Destroy(obj_particle);
			obj_particle = null;
		}
	}
	/// <summary>
	/// Index 1 selects particle_fast. Only one instance exists at a time: starting again while one
	/// exists does nothing, and stopping destroys it.
	/// </summary>
	private void Start_paticle(int _paticleindex, int _chrindex, bool _isstart){
		GameObject _tempparticle = null;
		switch(_paticleindex){
		case 1 :
			_tempparticle = particle_fast;
			break;
		}
		if (_isstart) {
			if(obj_particle == null){
				Vector3 _pos = new Vector3(BaseGame.humanObj[_chrindex]._body.transform.position.x, BaseGame.humanObj[_chrindex]._body.transform.position.y, BaseGame.humanObj[_chrindex]._body.transform.position.z);
				obj_particle = (GameObject)GameObject.Instantiate(_tempparticle, _pos, Quaternion.identity);
				obj_particle.transform.rotation = Quaternion.Euler(new Vector3(0f,180f, 0f));
			}
		} else {
			if(obj_particle != null){
				GameObject.Destroy(obj_particle);
				obj_particle = null;
			}
		}
	}
	private void Check_paticle (Player _player, int _chrindex) {
		if (_chrindex == BaseGame.myLineNumber) {
			// The particle is created on state 19, or when restate is 18. It then follows the body
			// on each step, and any other state destroys it.
			if (_player.state >= 18 && _player.state <= 19) {   // run중 death발동 구간
					if(_player.state == 19 || _player.restate == 18){
						Start_paticle(1, _chrindex, true);
					}
					Update_paticle(_chrindex);
			} else {
				Start_paticle(1, _chrindex, false);
			}
		}
	}
	private void Update_paticle(int _chrindex){
		if (obj_particle != null) {
			Vector3 _pos = new Vector3(BaseGame.humanObj[_chrindex]._body.transform.position.x, BaseGame.humanObj[_chrindex]._body.transform.position.y, BaseGame.humanObj[_chrindex]._body.transform.position.z);
			obj_particle.transform.position = _pos;
		}
	}
	/// <summary>
	/// Creates one sand mark per attempt, at the shoe's x and z, with y set to 0 and z moved 0.45
	/// forward. A success_block tag also spawns a splash effect that is not tracked; any other tag
	/// hides the mark. In foul state 23 the mark moves a further 1.1 forward.
	/// </summary>
	public void Create_SandEffect(int _chrindex, string _tag){
		if(obj_sand == null){
			Transform _omshose = ObjectTools.findChild(BaseGame.humanObj[_chrindex]._body, "om_shose").GetComponent<Transform>();
			Vector3 _objpos = new Vector3(_omshose.position.x,0f, _omshose.position.z + 0.45f);
			obj_sand = ( GameObject)GameObject.Instantiate(sandobjPrefab, _objpos, Quaternion.identity) as GameObject;
			obj_sand.transform.Rotate(new Vector3(270, 0, 0));
			if(_tag == "success_block"){
				Vector3 _pos = new Vector3(_omshose.position.x,_omshose.position.y, _omshose.position.z);
				GameObject _sand_effect = ( GameObject)GameObject.Instantiate(sandeffectPrefab, _pos, Quaternion.identity) as GameObject;
				_sand_effect.transform.Rotate(new Vector3(270, 0, 0));
				BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_ATH_LAND1, false);
			}
			else{
				BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_ATH_LANDFAIL, false);
				obj_sand.transform.renderer.enabled = false;
			}
			if(Game_Data.player_data[_chrindex].state == 23){
				obj_sand.transform.position = new Vector3(obj_sand.transform.position.x, obj_sand.transform.position.y, obj_sand.transform.position.z + 1.1f);
			}
			Util.Play_Vibrate();
		}
	}


	#region LogSystem
	/// <summary>
	/// Resets the log load count, attaches cm_logSystem to a player only once, then passes each
	/// lane the selected log indices and the save_log setting.
	/// </summary>
	private void Init_LogSystem () 
	{
		Data_NetWork.instance.LogLoadCount = 0;
		int[] _log_player_index = Util.Select_LogData();
		for (int i=0; i<BaseGame.playerMaxCout; i++) 
		{
			if(Game_Data.player_data[i].cm_Log == null){
				BaseGame.humanObj[i]._body.AddComponent("cm_logSystem");
				Game_Data.player_data[i].cm_Log = BaseGame.humanObj[i]._body.GetComponent<cm_logSystem>();
			}
			cm_chrscprit.Init_cmdLogLoadSave (i, _log_player_index, save_log);
		}
	}
	#endregion	
	#region pause
	/// <summary>
	/// Sets the shared pause flag, pauses this lane's animation and schedules a resume after 0.5
	/// seconds.
	/// </summary>
	public void set_playerPause(int _index){
		Game_Data.isPlayerPause = true;
		cm_chrscprit.Set_ani_pause (_index, true);
		set_playerDelayResume (_index, 0.5f);
	}
	public void set_playerResume(int _index){
		Game_Data.isPlayerPause = false;
		cm_chrscprit.Set_ani_pause (_index, false);
	}
	public void set_playerDelayResume(int _index, float delay){
		StartCoroutine (playerDelayResume (_index, delay));
	}
	/// <summary>
	/// While BaseGame.isPause is set, a new coroutine is started after each delay to check again.
	/// Resume happens at the first check where the game is not paused.
	/// </summary>
	private IEnumerator playerDelayResume(int _index, float delay){
		yield return new WaitForSeconds (delay);
		if (!BaseGame.isPause) {
			set_playerResume (_index);
		} else {
			StartCoroutine(playerDelayResume(_index, delay));
		}
	}
	#endregion
}
