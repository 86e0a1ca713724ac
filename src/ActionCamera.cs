/*
 * Drives a camera along per-state iTween paths. StartMoving or StartFreeMoving picks a PathAdapter
 * from _path by index and restarts a ValueTo tween from 0 to 1, whose onupdate callback stores the
 * value in percentage. While isStartAni is set, FixedUpdate places the camera on the move path and
 * aims it at the matching point of the look path. When a tween completes, finish chains into the
 * next state, forming cycles such as RECORD_1 to RECORD_2 to RECORD_3 and back.
 */
using UnityEngine;

public class ActionCamera : MonoBehaviour
{
	public CameraState camera_state = (CameraState.CAM_STATE_EMPTY);		//인게임 카메라정보
	public bool _isShowDebugUI = false;
	public PathAdapter[] _path;

	// 잠깐 turn over시 사용하고 마는 용도라 finish 에서 State으 변경때리면 기존 정보가 날라가서 이렇게 따로 처리..
	private bool _isFreeMoving = false;
	private int	_extendState = 0;

	public float percentage = 0.0f;
	public bool isStartAni = false;
	
	// Use this for initialization
	void Start ()
	{
		StartMoving(camera_state);
		percentage = 0.0f;
	}
	
	void FixedUpdate ()
	{
		int tempState = 0;
		if( !isStartAni ){ return; }

		// A free move reads the path index saved by StartFreeMoving, so camera_state keeps its
		// value for the next StartMoving call.
		if(_isFreeMoving){ tempState = _extendState; }
		else{ tempState = (int)camera_state; }
		// The camera and the _lookTarget object sit at the same fraction along their two paths, so
		// a percentage of 0.5 puts each halfway along its own path.
		iTween.PutOnPath(gameObject, _path[tempState]._movePath, percentage);
		iTween.PutOnPath(_path[tempState]._lookTarget, _path[tempState]._lookPath, percentage);
		transform.LookAt( iTween.PointOnPath( _path[tempState]._lookPath, percentage) );
	}

	/// <summary>
	/// iTween calls this by name as the oncomplete callback. It always reads the path for
	/// camera_state, even during a free move, and it leaves tweens whose loop type is not none
	/// running without chaining anything.
	/// </summary>
	void	finish()
	{
		int tempState = (int)camera_state;
		if( _path[tempState]._loopType != iTween.LoopType.none){ return; }
		// Cleared before any chaining, so a state with no successor stops FixedUpdate; StartMoving
		// sets the flag again.
		isStartAni = false;
		percentage = 0f;
		switch(camera_state)
		{
		case CameraState.CAM_STATE_INTRO_PLAYERS_1:
			StartMoving(CameraState.CAM_STATE_INTRO_PLAYERS_2);
			break;
		case CameraState.CAM_STATE_INTRO_PLAYERS_2:
			if(_path[tempState]._loop){ StartMoving(CameraState.CAM_STATE_INTRO_PLAYERS_2); }
			break;
		case CameraState.CAM_STATE_INTRO_USER:
			break;
		case CameraState.CAM_STATE_PLAY_1:
		case CameraState.CAM_STATE_PLAY_2:
		case CameraState.CAM_STATE_PLAY_3:
		case CameraState.CAM_STATE_PLAY_4:
		case CameraState.CAM_STATE_PLAY_5:
			if( _path[tempState]._loop){ StartMoving(camera_state); }
			else	{		transform.LookAt(_path[tempState]._lookPath[_path[tempState]._lookPath.Length-1]);	}
			break;
		case CameraState.CAM_STATE_PERSON_RECORD:
		case CameraState.CAM_STATE_WIN_OR_FAILED:
			break;
		case CameraState.CAM_STATE_RECORD_1:
			StartMoving(CameraState.CAM_STATE_RECORD_2);
			break;
		case CameraState.CAM_STATE_RECORD_2:
			StartMoving(CameraState.CAM_STATE_RECORD_3);
			break;
		case CameraState.CAM_STATE_RECORD_3:
			StartMoving(CameraState.CAM_STATE_RECORD_1);
			break;

		// The award shot branches on rank: first place goes to AWARD_2, second to AWARD_3 and any
		// other rank to AWARD_4, and each of those returns here.
		case CameraState.CAM_STATE_AWARD_1:	
			// 1등이면~
			if( BaseGame.ranking[0] == BaseGame.myLineNumber )
			{ StartMoving(CameraState.CAM_STATE_AWARD_2); }
			else if(BaseGame.ranking[1] == BaseGame.myLineNumber) 
			{ StartMoving(CameraState.CAM_STATE_AWARD_3);}
			else{ StartMoving(CameraState.CAM_STATE_AWARD_4); }
			break;
		case CameraState.CAM_STATE_AWARD_2:
			StartMoving(CameraState.CAM_STATE_AWARD_1);
			break;
		case CameraState.CAM_STATE_AWARD_3:
			StartMoving(CameraState.CAM_STATE_AWARD_1);
			break;
		case CameraState.CAM_STATE_AWARD_4:
			StartMoving(CameraState.CAM_STATE_AWARD_1);
			break;
			
		default:
			if( _path[tempState]._loop){ StartMoving(camera_state); }
			else	{		transform.LookAt(_path[tempState]._lookPath[_path[tempState]._lookPath.Length-1]);	}
			break;
		}
	}
	
	void	IntroPercentage(float p)
	{	percentage = p;		}
	
	/// <summary>
	/// Starts the tween for a state using that path's time, easing and loop type; it also clears
	/// _isFreeMoving.
	/// </summary>
	public void	StartMoving(CameraState state)
	{
		// The tween always runs from 0 to 1. The 10-second time and linear easing below are
		// replaced by the path's own values, and _path must hold an entry at the state's integer
		// value or the indexing throws.
		float	endValue = 1.0f;
		float	startValue = 0.0f;
		float	sec = 10.0f;
		camera_state = state;
		_isFreeMoving = false;
		iTween.EaseType easeType = iTween.EaseType.linear;
		iTween.LoopType loopType = iTween.LoopType.none;
		
		// 땜빵칠 여유가 없어서 도매급으로 땜빵쳤다.
		
		// state에 해당하는 path 셋팅

		int	tempState = (int)state;
		sec = _path[tempState]._sec;
		easeType = _path[tempState]._easeType;
		loopType = _path[tempState]._loopType;

		// Stopping first keeps two ValueTo tweens from writing percentage at the same time.
		iTween.Stop(gameObject);		// 이전 것을 중단.. 
		// iTween calls IntroPercentage and finish by name on this GameObject, so renaming either
		// method breaks the chain.
		iTween.ValueTo(gameObject, iTween.Hash("from", startValue, "to", endValue, "time", sec, "easetype", easeType, "looptype",loopType,
		                                       "onupdate", "IntroPercentage",
		                                       "oncomplete", "finish"));
		isStartAni = true;
	}

	/// <summary>
	/// Uses the same tween setup as StartMoving, but it takes a raw path index and leaves
	/// camera_state unchanged, so finish still chains from camera_state.
	/// </summary>
	public void StartFreeMoving(int idx_)
	{
		float	endValue = 1.0f;
		float	startValue = 0.0f;
		float	sec = 10.0f;
		_isFreeMoving = true;
		_extendState = idx_;
		
		iTween.EaseType easeType = iTween.EaseType.linear;
		iTween.LoopType loopType = iTween.LoopType.none;
		
		// 땜빵칠 여유가 없어서 도매급으로 땜빵쳤다.
		
		// state에 해당하는 path 셋팅
		
		sec = 	_path[idx_]._sec;
		easeType = 	_path[idx_]._easeType;
		loopType = 	_path[idx_]._loopType;
		
		iTween.Stop(gameObject);		// 이전 것을 중단..
		iTween.ValueTo(gameObject, iTween.Hash("from", startValue, "to", endValue, "time", sec, "easetype", easeType, "looptype",loopType,
		                                       "onupdate", "IntroPercentage",
		                                       "oncomplete", "finish"));
		isStartAni = true;
	}
}
