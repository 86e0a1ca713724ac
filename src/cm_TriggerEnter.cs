/*
 * Reacts when a runner's body enters a course trigger and dispatches on the tag of the collider it
 * touched. Check_index maps this component's object to a lane by matching it against each
 * BaseGame.humanObj body, and anything that is not a runner body is ignored. Most branches act
 * only for the local player's lane, and they hand work to the scene's Game_Chr and Game_Process
 * objects. Those objects hold race and triple-jump logic, camera paths, UI and game-state changes.
 * Only the goal line also ranks other lanes.
 */
using UnityEngine;

public class cm_TriggerEnter : MonoBehaviour {
	
	public GameObject effectPrefab;
	
	/// <summary>
	/// The collider argument is not consulted; the lane comes from comparing this object with each
	/// body in lanes 0 to playerMaxCout-1, giving -1 when none match.
	/// </summary>
	int Check_index(Collider other)
	{
		int index = -1;
		for( int i=0; i < BaseGame.playerMaxCout ; i++ )
		{
			if( gameObject.Equals( BaseGame.humanObj[i]._body ) )
			{
				index = i;
				break;
			}
		}
		return index;
	}
	
	void OnTriggerEnter(Collider other) {
		int _playerNumber = Check_index(other);
		// Triggers on objects that are not runner bodies stop here, so every branch below can
		// index player arrays with a valid lane.
		if( _playerNumber == -1 ) return;
		
		// Distinguishes the local player's lane from the others; only the goal line does anything
		// for other lanes.
		bool _localBool = BaseGame.myLineNumber == _playerNumber ? true : false;
		
		if (other.gameObject.tag == "goal_line") {
			GameObject game_chr = GameObject.Find("Game_Chr");
			Athletics_chr athletics_chr = game_chr.GetComponent<Athletics_chr>();
			
			if(_localBool){
				bool _pause = true;
				// Finish type 27 with pause is the default. Player state 21 or 24 switches to type
				// 29 without pause, and states 18 to 20 give type 28, still paused. For example,
				// state 19 yields type 28 with _pause true.
				int _type = 27;
				
				athletics_chr.set_plyer_record(_playerNumber);
			
				ObjectTools.panelDismissBack("UI_Game_Prefab");
				GameObject game_process = GameObject.Find("Game_Process");
				Athletics_process athletics_process = game_process.GetComponent<Athletics_process>();
				athletics_process.init_ViewSpurt();
				
				if(Game_Data.player_data[BaseGame.myLineNumber].state == 21 ||
					Game_Data.player_data[BaseGame.myLineNumber].state == 24){
					_type = 29;
					_pause = false;
				}else if(Game_Data.player_data[BaseGame.myLineNumber].state >= 18 &&
					Game_Data.player_data[BaseGame.myLineNumber].state <= 20){
					_type = 28;
				}
				athletics_chr.cm_chrscprit.Set_plyer_state(_playerNumber,_type,_pause,true);

				// The local body is bound to camera paths 9, 25, 10, 11 and 12 before path 9
				// starts, so all of them follow the finishing runner.
				Athletics_CameraMgmt.GetInstance().CameraPathLink(9,BaseGame.humanObj[BaseGame.myLineNumber]._body.transform);
				Athletics_CameraMgmt.GetInstance().CameraPathLink(25,BaseGame.humanObj[BaseGame.myLineNumber]._body.transform);
				Athletics_CameraMgmt.GetInstance().CameraPathLink(10,BaseGame.humanObj[BaseGame.myLineNumber]._body.transform);
				Athletics_CameraMgmt.GetInstance().CameraPathLink(11,BaseGame.humanObj[BaseGame.myLineNumber]._body.transform);
				Athletics_CameraMgmt.GetInstance().CameraPathLink(12,BaseGame.humanObj[BaseGame.myLineNumber]._body.transform);
				Athletics_CameraMgmt.GetInstance().PlayPath(9);
			}
			// Runs for every lane that crosses the goal, so each runner gets a rank in crossing
			// order, not just the local one.
			athletics_chr.set_plyer_rank(_playerNumber);
			
		}else if (other.gameObject.tag == "spurt_line") {
			if(_localBool){
				GameObject game_process = GameObject.Find("Game_Process");
				Athletics_process athletics_process = game_process.GetComponent<Athletics_process>();
				athletics_process.set_ViewSpurt(true);
			}
			
		} else if (other.gameObject.tag == "hurdle") {
			if(_localBool){
				GameObject game_chr = GameObject.Find("Game_Chr");
				Athletics_chr athletics_chr = game_chr.GetComponent<Athletics_chr>();			
				athletics_chr.Set_hurdlefalse();
			}
			
		} else if (other.gameObject.tag == "end_block") {
			// The jump button is hidden at this block only when gameIndex is 1.
			if( _localBool && BaseGame.gameIndex == 1 ){ Display_Util.Hide_ButtonUI(null,"UI_Button_Control_Prefab","button_jump"); }
			
		} else if (other.gameObject.tag == "rock_line") {
			if(_localBool){
				// Crossing rockon_line moves the triple-jump process to LOCK1, and crossing
				// rockoff_line moves it to LOCK2; the foul line below checks for these two states.
				if (other.gameObject.name == "rockon_line") {
					GameObject game_process = GameObject.Find("Game_Process");
					Triple_process triple_process = game_process.GetComponent<Triple_process>();
					triple_process.Change_state(GAME_STATE.LOCK1);
				}else if (other.gameObject.name == "rockoff_line") {
					GameObject game_process = GameObject.Find("Game_Process");
					Triple_process triple_process = game_process.GetComponent<Triple_process>();
					triple_process.Change_state(GAME_STATE.LOCK2);
				}
			}
		} else if (other.gameObject.tag == "foul_line") {
			if(_localBool){
				// Touching the foul line counts as a foul only while the game is in LOCK1 or
				// LOCK2. The runner is stopped, set to state 30 paused, and the process moves to
				// FOUL.
				if (Game_Data.state == GAME_STATE.LOCK1 ||
					Game_Data.state == GAME_STATE.LOCK2) { // foul
					GameObject game_chr = GameObject.Find("Game_Chr");
					Triple_chr triple_chr = game_chr.GetComponent<Triple_chr>();
					
					triple_chr.Set_StopValue(Game_Data.player_data[_playerNumber],true);
					triple_chr.cm_chrscprit.Set_plyer_state(_playerNumber,30,true,true);
					
					GameObject game_process = GameObject.Find("Game_Process");
					Triple_process triple_process = game_process.GetComponent<Triple_process>();
					triple_process.Change_state(GAME_STATE.FOUL); 
				}
			}
		} else if (other.gameObject.tag == "success_block" || 
			other.gameObject.tag == "fail_block") {
			if(_localBool){
				// Sand effects appear only in JUMP3 or GOAL, and the tag decides between the
				// success and fail variants.
				if (Game_Data.state == GAME_STATE.JUMP3 ||
					Game_Data.state == GAME_STATE.GOAL) { // sandeffect create 
					GameObject game_chr = GameObject.Find("Game_Chr");
					Triple_chr cnt_triple = game_chr.GetComponent<Triple_chr>();
					cnt_triple.Create_SandEffect(_playerNumber,
						other.gameObject.tag);			
				}
				// A fail_block landing always forces FOUL, whatever the current state, even when
				// no sand effect was made.
				if (other.gameObject.tag == "fail_block") { // parafiall
					GameObject game_process = GameObject.Find("Game_Process");
					Triple_process triple_process = game_process.GetComponent<Triple_process>();
					triple_process.Change_state(GAME_STATE.FOUL);
				}
			}
		}
	}
	
}
