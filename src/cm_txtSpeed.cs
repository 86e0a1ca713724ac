/*
 * Drives a progress bar with the ratio of current speed to maximum speed, read each physics step.
 */
using UnityEngine;

public class cm_txtSpeed : MonoBehaviour {

	private UIProgressBar progressObj;
	
	private float _speed;
	private float _maxspeed = 1.0f;
	
	// Use this for initialization
	void Start () {
		progressObj = GetComponent<UIProgressBar>();
	}
	
	void FixedUpdate () {
		// Swimming and Polejump take both values from CharManager's player asset. Other levels
		// take them from the local lane's player data once the game state value is above 5. Until
		// then the bar holds its last values, which start at 0 over 1. For example, speed 6 with
		// maximum 12 fills half the bar.
		if(Application.loadedLevelName == "Swimming" ||
			Application.loadedLevelName == "Polejump"){
			_speed = CharManager.GetInstance().PlayerUserAsset.GetUiTextCurMoveSpeed();
			_maxspeed = CharManager.GetInstance().PlayerUserAsset.GetTimeMoveSpeedMax();
		}else{
			if( (int)Game_Data.state > 5){
				_speed =  Game_Data.player_data[BaseGame.myLineNumber].speed;
				_maxspeed = Game_Data.player_data[BaseGame.myLineNumber].speed_Max;
			}
		}
		
		progressObj.Value = _speed / _maxspeed;
	}
	
}
