/*
 * Sets up and drives the five race runners. It creates the player's own character and the
 * opponents, places them on their start marks, and then on each physics step runs a per-state
 * branch for every lane. That branch applies speed changes, picks animations, manages particle
 * effects and replays logged events. State is shared across lanes through the static BaseGame and
 * Game_Data arrays, with the cm_chr component doing the animation, collider and movement work.
 * Local_Start must run first because it adds cm_chr and finds the spurt UI object that
 * Set_Chracter_Init uses, and Set_loadFinish keeps the update loop idle until initialization ends.
 */
using UnityEngine;

public class Athletics_chr : MonoBehaviour
{
	public	cm_chr				cm_chrscprit;
	
	/// <summary>
	/// Next finishing rank handed out by set_plyer_rank; it is reset to 0 on every initialization.
	/// </summary>
	private	int					playerRank;
	/// <summary>
	/// Per lane, three slots for the live start, fast and spurt effect instances; null means no
	/// effect is present.
	/// </summary>
	private	GameObject[,]		obj_particle;
	/// <summary>
	/// Sentinel value for stopSpeed: when stopSpeed equals it, the first frame in a slowing state
	/// replaces it with a fraction of the current speed.
	/// </summary>
	private int					DEFINE_STOPCHR = 10000;
	
	public	GameObject			particle_start;
	public	GameObject			particle_fast;
	public	GameObject			particle_spurt;
	
	private GameObject			spurt_cameraui_Obj;
	
	/// <summary>
	/// Passed to Init_cmdLogLoadSave for every lane.
	/// </summary>
	public	bool				save_log = true;
		
//---------------------------------------------------
	public void Local_Start()
	{
		Game_Data.isPlayerPause = false;
		
		//使い回しせるようにスクリプトをコンポーネント化
		gameObject.AddComponent("cm_chr");
		cm_chrscprit		= GetComponent<cm_chr>();
		
		//モードによって変更する部分
		if(BaseGame.sound == null){
			BaseGame.sound			= GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}
		spurt_cameraui_Obj			= GameObject.Find("spurt_ui_ef");
		
		Set_Chracter_Init(true);
	}
	//---------------------------------------------------
	//---------------------------------------------------
	public void Set_Chracter_Init(bool _isfirst)
	{
		int useFileVertion = 0;
		
		playerRank = 0;
		cm_chrscprit.Set_loadFinish(false);
		cm_chrscprit.Set_RandomAction(false);
		// The spurt UI is hidden on every initialization so it does not carry over from a previous
		// run.
		if(spurt_cameraui_Obj.active){
			spurt_cameraui_Obj.SetActiveRecursively(false);
		}
		//初回なら人数など決める
		if(_isfirst) {
			//自分の順番を決める
			BaseGame.playerMaxCout		= 5;
			// The integer Random.Range excludes its upper bound, so Range(1,4) puts the player in
			// lane 1, 2 or 3, never lane 0 or lane 4.
			BaseGame.myLineNumber		= Random.Range(1,BaseGame.playerMaxCout-1);
			Game_Data.player_data		= null;
			BaseGame.humanObj			= null;
			BaseGame.baseValues			= null;
			// The arrays and characters are rebuilt only on the first call; later calls reuse them
			// and only reset colliders, positions, speed and state.
			Game_Data.player_data		=new Player[BaseGame.playerMaxCout];
			BaseGame.humanObj			=new playerObject[BaseGame.playerMaxCout];
			BaseGame.baseValues			=new BaseValues[BaseGame.playerMaxCout];
			obj_particle				=new GameObject[BaseGame.playerMaxCout,3];
		
		}
		for(int i=0; i<BaseGame.playerMaxCout; i++){
			//初回なら人間の基本変数を設定するヤツ
			if(_isfirst)
			{
				//initialization
				//人間のオブジェクト
				BaseGame.humanObj[i]		= new playerObject();
				BaseGame.baseValues[i]		= new BaseValues();
		
				//プレイヤー情報初期化
				Game_Data.player_data[i]= new Player();
				
				//振り分け
				if(BaseGame.myLineNumber == i) {
				    BaseGame.humanObj[i].create(Util.Get_SlotName(BaseGame.slotIndex), 
												false,
												EN_GAMETYPE.EN_RUN);
				} else {
					if(BaseGame.gameMode == (int)CM_GAMEMODE.EN_VS){
						// In VS mode the network character slots are used in order of opponents,
						// so the k-th opponent reads ChrData[k]. Data of at least 20 characters
						// creates a character named by the slot number; otherwise a training
						// character is used.
						string chrData = Data_NetWork.instance.ChrData[useFileVertion];
						if(chrData != null && !chrData.Equals(string.Empty) && chrData.Length >= 20){
							BaseGame.humanObj[i].create(string.Empty + useFileVertion, 
														false,
														EN_GAMETYPE.EN_RUN);
						} else {
							BaseGame.humanObj[i].create(Util.Get_TrainingName(i),
														true,
														EN_GAMETYPE.EN_RUN);
						}
						useFileVertion++;
					} else {
						BaseGame.humanObj[i].create(Util.Get_TrainingName(i),
													true,
													EN_GAMETYPE.EN_RUN);
					}
				}
				cm_chrscprit.Init_Animation(BaseGame.humanObj[i]._body);
				BaseGame.humanObj[i]._body.AddComponent<cm_TriggerEnter>();
				BaseGame.humanObj[i]._body.AddComponent<cm_runsound>();
			}
			//コライダーの位置は必ず移動させる
			cm_chrscprit.Init_collider(BaseGame.humanObj[i]._body, new Vector3(0f,0.8f,0.1f),new Vector3(0.5f,1.5f,0.5f));
			//プレイヤー情報初期化
			Game_Data.player_data[i].clean();
			
			//開始位置を指定
			Vector3 startPos 	= GameObject.Find("start_foot0"+(i+1)).GetComponent<Transform>().position;
			init_paticle(i);
			if(BaseGame.humanObj[i]._body.active){
				// Only active bodies are placed, 0.6 units ahead of the marker in z with zero
				// rotation.
				BaseGame.humanObj[i]._body.transform.position 				= new Vector3(startPos.x,startPos.y, startPos.z+0.6f);
				BaseGame.humanObj[i]._body.transform.rotation 				= Quaternion.Euler(0f,0f,0f);
				Game_Data.player_data[i].head_transform 					= ObjectTools.findChild(BaseGame.humanObj[i]._body,"Bip_om").GetComponent<Transform>();
			}
			
			//Infoの設定をする
			cm_chrscprit.Set_speed(Game_Data.player_data[i],0);
			if(BaseGame.myLineNumber == i) {
				// Only the player's lane gets Ablity_Maxspeed.
				cm_chrscprit.Ablity_Maxspeed(Game_Data.player_data[i]);
			}
			// Range(0,10) yields 0 to 9, so one of the ten stop states starting at EN_STOP_NORMAL
			// is chosen.
			int ran 														= chr_state.EN_STOP_NORMAL + Random.Range(0,10);
			cm_chrscprit.Set_Animation(i,ran,true);
			cm_chrscprit.Set_State_AniTime(i,ran,0.2f);
		}
		// The log system is initialized after every lane's body exists, because it adds components
		// to those bodies.
		Init_LogSystem();
		cm_chrscprit.Set_loadFinish(true);
	}
	
	public void Local_FixedUpdate()
	{
		if(!cm_chrscprit.Get_loadFinish()){
			return;
		}
		if(Game_Data.isPlayerPause){
			return;
		}
	
		// After the random-state step, each lane is moved and then has its log replayed, in lane
		// order.
		cm_chrscprit.Proces_Random_state();
		for(int i=0; i<BaseGame.playerMaxCout; i++){
			playerUpdate(BaseGame.humanObj[i]._body, Game_Data.player_data[i],i);
			Update_LogSystem(i);
		}
	}
	
	/// <summary>
	/// Branches on state ranges, so it relies on the ordering of the chr_state constants. Inactive
	/// bodies return early; every other path ends with the particle check and Move_chr.
	/// </summary>
	private void playerUpdate(GameObject _body, Player _player, int _index)
	{
		//if off active then not update
		if(!_body.active){
			return;
		}
		//change position collider
		cm_chrscprit.Change_Collider(_body,_player.head_transform, -0.1f);
		//Stop Action
		if(	(_player.state >=chr_state.EN_STOP_NORMAL 
			&& _player.state <= chr_state.EN_STOP_READY) 
			) 
		{
			if(cm_chrscprit.Get_RandomAction() == false){
				// When no random action is running, one of the ten stop states is picked again.
				cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_STOP_NORMAL + Random.Range(0,10),0.2f);
			}
		}
		//jump swim bow
		else if(_player.state >=chr_state.EN_JUMP_FAIL 
				&& _player.state <= chr_state.EN_JUMP_BOW) 
		{
			if(cm_chrscprit.Get_RandomAction() == false){
				// Same re-pick as above, over six states starting at EN_JUMP_FAIL.
				cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_JUMP_FAIL + Random.Range(0,6),0.2f);
			}
		}
		//fail action
		else if(_player.state >=chr_state.EN_FAIL_NORMAL 
				&& _player.state <= chr_state.EN_FAIL_ROLL) 
		{
			if(cm_chrscprit.Get_RandomAction() == false){
				// Same re-pick as above, over four states starting at EN_FAIL_NORMAL.
				cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_FAIL_NORMAL + Random.Range(0,4),0.2f);
			}
		}
		//Wave action
		else if(_player.state >=chr_state.EN_WAVE_NORMAL 
				&& _player.state <= chr_state.EN_WAVE_PERFECT) 
		{
			if(_player.stopSpeed == DEFINE_STOPCHR){
				// On the first frame in a wave state the step becomes half the current speed; for
				// example, speed 12 gives 6, which is passed to Minus_speed on each frame while
				// speed stays above 0.
				_player.stopSpeed = _player.speed/2;
			}
			if(_player.speed > 0) {
				cm_chrscprit.Minus_speed(_player,_player.stopSpeed, false);
			}
			if(cm_chrscprit.Get_RandomAction() == false){
				cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_WAVE_NORMAL + Random.Range(0,3),0.2f);
			}
		}
		//run start
		else if(_player.state == chr_state.EN_RUN) {
			if(_index == BaseGame.myLineNumber){
				if(cm_chrscprit.Check_ani_play(_body) == false){
					// Only the player's lane restarts the run animation after the current one
					// ends.
					cm_chrscprit.Set_RunAnimation(_index);
				}
			}
		}
		//stop
		else if(_player.state == chr_state.EN_WAVE_STOP) {
			if(_player.stopSpeed == DEFINE_STOPCHR){
				// The step is computed once from the speed when stopping begins; for example,
				// speed 9 gives 0.04 per frame until speed reaches 1 or less, when a wave state is
				// chosen.
				_player.stopSpeed = _player.speed/225f;
			}
			cm_chrscprit.Minus_speed(_player,_player.stopSpeed, false);
			if(_player.speed <= 1f){
				cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_WAVE_NORMAL + Random.Range(0,3),0.2f);
			}
		}
		else if(	_player.state == chr_state.EN_RESULT_FAIL 
					|| _player.state == chr_state.EN_RESULT_NORMAL
					|| _player.state == chr_state.EN_RESULT_GOOD
		        ) {
			if(_player.stopSpeed == DEFINE_STOPCHR){
				// Same one-time step as the stop branch, but divided by 200; for example, speed 10
				// gives 0.05 per frame.
				_player.stopSpeed = _player.speed/200f;
			}
			cm_chrscprit.Minus_speed(_player,_player.stopSpeed, false);
			
			if(_player.speed <= 1f) {
				if(_index == BaseGame.myLineNumber) {
					//mission check
					if(BaseQuest.instance().Check_ExistenceMission()) {
						if(TelrevioManager.IsQuest()) {
							cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_FAIL_NORMAL + Random.Range(0,4),0.2f);
						} else {
							cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_WAVE_NORMAL + Random.Range(0,3),0.2f);
						}
					} else {
						if(BaseGame.baseValues[_index].rank < 3) {
							cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_FAIL_NORMAL + Random.Range(0,4),0.2f);
						} else {
							cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_WAVE_NORMAL + Random.Range(0,3),0.2f);
						}
					}
					// The player's log is saved only when saving is enabled and the log reports an
					// update.
					if(Game_Data.player_data[_index].cm_Log.Get_SaveLog()) {
						if(Game_Data.player_data[_index].cm_Log.Get_Update()) {
							Game_Data.player_data[_index].cm_Log.SaveData();
						}
					}
				} else {
					if(BaseGame.baseValues[_index].rank < 3) {
						cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_FAIL_NORMAL + Random.Range(0,4),0.2f);
					} else {
						cm_chrscprit.Set_State_AniTime(_index,chr_state.EN_WAVE_NORMAL + Random.Range(0,3),0.2f);
					}
				}
			} else {
				if(!cm_chrscprit.Check_ani_play(_body)){
					// While still slowing, the result animation is replayed after it ends; every
					// result state other than EN_RESULT_NORMAL, including EN_RESULT_GOOD, uses the
					// EN_RESULT_FAIL animation.
					if(_player.state == chr_state.EN_RESULT_NORMAL) {
						cm_chrscprit.Set_Animation(_index, chr_state.EN_RESULT_NORMAL, false);
					} else {
						cm_chrscprit.Set_Animation(_index, chr_state.EN_RESULT_FAIL, false);
					}
				}
			}
		}
		//sprint
		else if(_player.state == chr_state.EN_READY_SPRINT) {
			if(_index == BaseGame.myLineNumber){
				// While Update_MyChrStopcnt returns false, spurt speed is added and the spurt
				// effect is kept. Once it returns true, the run animation resumes and the effect
				// is removed.
				if(cm_chrscprit.Update_MyChrStopcnt() == true){
					cm_chrscprit.Set_RunAnimation(_index);
					Start_paticle(2,_index,false);
				} else {
					cm_chrscprit.Pluse_speed(
						Game_Data.player_data[_index],
						cm_chrscprit.Ablity_Spurt(),true);
					Start_paticle(2,_index,true);
				}
			}
		}
		//hurdle jump
		else if(_player.state == chr_state.EN_GAME_JUMP 
				|| (_player.state >=chr_state.EN_LOSE 
					&& _player.state <= chr_state.EN_FAIL)
				)
		{
			if(_index == BaseGame.myLineNumber){
				// After the jump, lose or fail animation ends, a hurdle jump adds jump speed, and
				// in every case the run animation resumes.
				if(cm_chrscprit.Check_ani_play(_body) == false){
					if(_player.state == chr_state.EN_GAME_JUMP){
						cm_chrscprit.Pluse_speed(
							Game_Data.player_data[BaseGame.myLineNumber],
							cm_chrscprit.Ablity_Jump(),true);
					}
					cm_chrscprit.Set_RunAnimation(_index);
				}
			}
		}
		//normal action
		else {
			// Run_speed applies from EN_RUN through EN_SPURT, while the run animation is set over
			// the wider range starting at EN_LOSER.
			if(_player.state >=chr_state.EN_RUN && _player.state <= chr_state.EN_SPURT){
				cm_chrscprit.Run_speed(_player);
			}
			if(_player.state >=chr_state.EN_LOSER && _player.state <= chr_state.EN_SPURT) {
				cm_chrscprit.Set_RunAnimation(_index);
			}
		}
		Check_paticle(_player,_index);
		cm_chrscprit.Move_chr(_player,_body.transform,true);
	}

	//チェック用変数を確保するための関数
	public void set_spurt(int _chrindex,bool _isspurt)
	{
		Game_Data.player_data[_chrindex].isSpurt			= _isspurt;
	}
	public bool get_spurt(int _chrindex)
	{
		return Game_Data.player_data[_chrindex].isSpurt;
	}
	/// <summary>
	/// Stops the clock display and stores the same time both as the result record and in the lane's
	/// log.
	/// </summary>
	public void set_plyer_record(int _chrindex) {
		cm_time ct 											= GameObject.Find("Time").GetComponent<cm_time>();
		ct.stop_view();
		BaseGame.baseValues[_chrindex].record				= ct.get_time();
		Game_Data.player_data[_chrindex].cm_Log.Log_Record	= ct.get_time();
	}
	
	public void set_plyer_rank(int _chrindex) {
		// Ranks follow call order: the first finisher gets 0, the next gets 1, and so on.
		BaseGame.baseValues[_chrindex].rank					= playerRank;
		playerRank++;
	}
	
	/// <summary>
	/// Affects only the player's lane. A hit during a hurdle jump gives a stumble with 10 passed to
	/// Ablity_Hurdlefalse; any other state gives a fail with 20.
	/// </summary>
	public void Set_hurdlefalse()
	{
		float speed;
		int _chrindex = BaseGame.myLineNumber;
		
		if(Game_Data.player_data[_chrindex].state == chr_state.EN_GAME_JUMP)
		{
			speed										= 10f;
			cm_chrscprit.Set_plyer_state(_chrindex,chr_state.EN_STUMBLE,true,true);
		}
		else
		{
			speed										= 20f;
			cm_chrscprit.Set_plyer_state(_chrindex,chr_state.EN_FAIL,true,true);
		}
		//Falseサウンド
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_ATH_HURDLE, false);
		cm_chrscprit.Minus_speed(Game_Data.player_data[_chrindex],
									cm_chrscprit.Ablity_Hurdlefalse(speed),true);
	}
	//---------------------------------------------------
	private void	init_paticle(int _chrindex)
	{
		// Destroys any effects left in the lane's three slots on each initialization.
		for(int i=0;i<3;i++){
			if(obj_particle[_chrindex,i] != null){
				Destroy(obj_particle[_chrindex,i]);
				obj_particle[_chrindex,i]				= null;
			}
		}
	}
	
	/// <summary>
	/// Effect index 0 is start, 1 is fast and 2 is spurt. Creation happens only when the slot is
	/// empty, so calling this on every frame does not stack instances, and removal destroys the
	/// instance and clears the slot.
	/// </summary>
	private void Start_paticle(int _paticleindex, int _chrindex, bool _isstart)
	{
		//生成するオブジェクトを確保
		GameObject obj_createtarget 			= null;
		switch(_paticleindex)
		{
		case 0:
			obj_createtarget					= particle_start;
			break;
		case 1:
			obj_createtarget					= particle_fast;
			break;
		case 2:
			obj_createtarget					= particle_spurt;
			break;
		}
		//エフェクトを生成or削除
		if(_isstart)
		{
			if(obj_particle[_chrindex,_paticleindex] == null)
			{
				//エフェクトの生成
				Vector3 _pos					= 
								new Vector3(BaseGame.humanObj[_chrindex]._body.transform.position.x,
									BaseGame.humanObj[_chrindex]._body.transform.position.y,
									BaseGame.humanObj[_chrindex]._body.transform.position.z);
				obj_particle[_chrindex,_paticleindex] = (GameObject)Instantiate(obj_createtarget,_pos,Quaternion.identity);
			}
		}
		else
		{
			if(obj_particle[_chrindex,_paticleindex] != null)
			{
				//エフェクトの削除
				Destroy(obj_particle[_chrindex,_paticleindex]);
				obj_particle[_chrindex,_paticleindex]				= null;
			}
		}
		//重なるエフェクトではないが、spurtの時は、UIエフェクトも変更する
		if(_paticleindex == 2) {
			if(_isstart) {
				spurt_cameraui_Obj.SetActiveRecursively(true);
			} else {
				spurt_cameraui_Obj.SetActiveRecursively(false);
			}
		}
	}
	
	private void Check_paticle(Player _player, int _chrindex)
	{
		//自分キャラなら
		if(_chrindex == BaseGame.myLineNumber) {
			// Because && binds tighter than ||, this is (state from EN_JUMP to EN_SPURT) or
			// EN_GAME_JUMP, and the else-if below is (EN_LOSER up to but excluding EN_JUMP) or
			// (state at least EN_LOSE with restate at most EN_FAIL).
			if(_player.state >= chr_state.EN_JUMP 
				&& _player.state <= chr_state.EN_SPURT 
				|| _player.state == chr_state.EN_GAME_JUMP)
			{
				// The fast effect starts when spurting or when the previous state was EN_JUMP.
				if(_player.state == chr_state.EN_SPURT
					||_player.restate == chr_state.EN_JUMP)
				{
					Start_paticle(1, _chrindex,true);
				}
				//常時
				Update_paticle(_chrindex);
			} else if(_player.state >= chr_state.EN_LOSER 
					&& _player.state < chr_state.EN_JUMP
					|| _player.state >= chr_state.EN_LOSE 
					&& _player.restate <= chr_state.EN_FAIL)
			{
				Start_paticle(1, _chrindex,false);
			}
			
			// The start effect is shown on EN_READY and removed on EN_RUN or EN_WAVE_STOP; the
			// result states remove the fast and spurt effects.
			if(_player.state == chr_state.EN_READY){
				Start_paticle(0,_chrindex,true);
			}else if(_player.state == chr_state.EN_RUN 
				|| _player.state == chr_state.EN_WAVE_STOP){
				Start_paticle(0,_chrindex,false);
			}else if(_player.state == chr_state.EN_RESULT_FAIL 
				|| _player.state == chr_state.EN_RESULT_NORMAL){
				Start_paticle(1, _chrindex,false);
				Start_paticle(2,_chrindex,false);
			}
		}
	}
	
	private void Update_paticle(int _chrindex)
	{	
		// Only the fast effect follows the body each frame; the start and spurt effects stay where
		// they were spawned.
		if(obj_particle[_chrindex,(int)EN_PARTICLE.EN_FAST] != null) {
			Vector3 _pos					= 
							new Vector3(BaseGame.humanObj[_chrindex]._body.transform.position.x,
									BaseGame.humanObj[_chrindex]._body.transform.position.y,
									BaseGame.humanObj[_chrindex]._body.transform.position.z);
					
			obj_particle[_chrindex,(int)EN_PARTICLE.EN_FAST].transform.position = _pos;
		}
	}
	
	/******************
	* Init LogSystem
	******************/
	private void Init_LogSystem()
	{
		// Resets the network log load count, then gives every lane the same file list from
		// Util.Select_LogData.
		Data_NetWork.instance.LogLoadCount			= 0;
		int[] fileList								= Util.Select_LogData();
		
		for(int i=0;i<BaseGame.playerMaxCout;i++){
			// The log component is added once per body and reused on later initializations.
			if(Game_Data.player_data[i].cm_Log == null){
				BaseGame.humanObj[i]._body.AddComponent("cm_logSystem");
				Game_Data.player_data[i].cm_Log		= BaseGame.humanObj[i]._body.GetComponent<cm_logSystem>();
			}
			cm_chrscprit.Init_cmdLogLoadSave(i,fileList,save_log);
		}
	}
	/***************
	* Update Log
	***************/
	private void Update_LogSystem(int _chrIndex)
	{
		// Replay happens only while the lane's log is loading and reports an update.
		if(Game_Data.player_data[_chrIndex].cm_Log.Get_LoadLog() == false){
			return;
		}
		if(Game_Data.player_data[_chrIndex].cm_Log.Get_Update() == false){
			return;
		}
		
		int				eventCnt		= 0;//現在のプレイヤーのイベント数
		int				_eventIndex 	= 0;
		float			_Log_Value		= 0;
		LOG_EVENT		_logEvent		= LOG_EVENT.NULL;
		
		eventCnt						= Game_Data.player_data[_chrIndex].cm_Log.Check_Event();
		if(eventCnt > 0)
		{
			// Each of the eventCnt iterations reads the entry at CurrentIndex. Only the three
			// handled kinds advance the index, so an unhandled kind is read again on the remaining
			// iterations.
			for(int j = 0; j < eventCnt; j++){
				_eventIndex					= Game_Data.player_data[_chrIndex].cm_Log.CurrentIndex;
				_logEvent					= (LOG_EVENT)Game_Data.player_data[_chrIndex].cm_Log.Get_Event(_eventIndex);
				_Log_Value					= Game_Data.player_data[_chrIndex].cm_Log.Get_Value(_eventIndex);
				
				if(_logEvent == LOG_EVENT.STATE){
					//ステート
					cm_chrscprit.Set_plyer_state(_chrIndex,(int)_Log_Value,true,false);
				}else if(_logEvent == LOG_EVENT.SPEEDPLUS){
					//スピード加算
					cm_chrscprit.Pluse_speed(Game_Data.player_data[_chrIndex],_Log_Value,false);
				}else if(_logEvent == LOG_EVENT.SPEEDMINUS){
					//スピード減算
					cm_chrscprit.Minus_speed(Game_Data.player_data[_chrIndex],_Log_Value,false);
				}
				if(_logEvent == LOG_EVENT.STATE 
					|| _logEvent == LOG_EVENT.SPEEDPLUS 
					|| _logEvent == LOG_EVENT.SPEEDMINUS)
				{
					Game_Data.player_data[_chrIndex].cm_Log.CurrentIndex	= _eventIndex + 1;
				}
			}
		}
	}
}
