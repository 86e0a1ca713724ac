/*
 * Moves the action camera along iTween paths, one entry of _path for each KayakCameraState.
 * StartMoving, StartMovingInterpolation and StartFreeMoving start an iTween ValueTo from 0 to 1 on
 * the camera object. Its onupdate callback IntroPercentage writes percentage, and its oncomplete
 * callback finish chooses the next state. While isStartAni is set, FixedUpdate places the camera
 * and its look target on the chosen path at that percentage. For states whose int value is 14 to
 * 22, and for CAM_STATE_PERSON_RECORD, the path is snapped to and parented under the player's
 * equip transform, so the shot follows the kayak; ResetParentCamera and finish detach those paths
 * again.
 */
using UnityEngine;

public class KayakActionCamera : MonoBehaviour {

	/* Action Camera of Kayak */

	public Camera _action_Camera;
	public Camera _user_Camera;

	/// <summary>
	/// Index into _path for ordinary moves, and the key finish switches on to pick the following
	/// shot.
	/// </summary>
	public KayakCameraState	camera_state = KayakCameraState.CAM_STATE_EMPTY;

	public KayakControl	_kayakControl;
	private kayakAniControl	_aniControl;
	public bool		_isShowDebugUI;

	/// <summary>
	/// Indexed by the int value of a KayakCameraState, or by a raw index in StartFreeMoving. Each
	/// entry supplies move and look paths, a look target, a duration, an ease and a loop type.
	/// </summary>
	public PathAdapter[]	_path;
	private bool			_isFreeMoving = false;
	/// <summary>
	/// Raw _path index that FixedUpdate uses instead of camera_state while _isFreeMoving is true.
	/// </summary>
	private int				_extendState;

	// Use this for initialization
	void Start () {
		StartMoving(camera_state);
		// == kayakAniControl
		GameObject obj = GameObject.Find ("KayakControl");
		_kayakControl = obj.GetComponent<KayakControl>();
		// The animation control for the local player's lane; its _equip transform is the parent
		// for the paths that follow the kayak.
		_aniControl = _kayakControl.GetAniControl(BaseGame.myLineNumber);
	}

	public void UpdateAniControl (bool isUpdate)
	{
		_aniControl._is_Update = isUpdate;
	}

	/// <summary>
	/// Progress along the current path, from 0 to 1, written on every tween update by
	/// IntroPercentage.
	/// </summary>
	public float percentage;
	public bool isStartAni;
	void FixedUpdate ()
	{
		int state = 0;
		if (!isStartAni)
			return;

		Camera camTrs = _action_Camera;
		// A free move started by StartFreeMoving keeps _extendState as the path index until a
		// StartMoving call clears _isFreeMoving.
		if( _isFreeMoving)
			state = _extendState;
		else
			state = (int)camera_state;
		iTween.PutOnPath(camTrs.gameObject, _path[state]._movePath, percentage);
		iTween.PutOnPath(_path[state]._lookTarget, _path[state]._lookPath, percentage);	
		// Both placements and the aim use the same percentage, so at 0.5 the camera sits halfway
		// along its move path while this object faces the point halfway along the look path.
		transform.LookAt(iTween.PointOnPath(_path[state]._lookPath, percentage));
	}

	/// <summary>
	/// Gives the nine user-follow paths this object's parent again, so they stop moving with the
	/// kayak's equip transform.
	/// </summary>
	public void ResetParentCamera()
	{
		_path[(int)KayakCameraState.CAM_STATE_USER_ER].transform.parent 		= this.gameObject.transform.parent;
		_path[(int)KayakCameraState.CAM_STATE_USER_WALL_L].transform.parent = this.gameObject.transform.parent;
		_path[(int)KayakCameraState.CAM_STATE_USER_WALL_R].transform.parent = this.gameObject.transform.parent;
		_path[(int)KayakCameraState.CAM_STATE_USER_CORNER_N].transform.parent = this.gameObject.transform.parent;
		_path[(int)KayakCameraState.CAM_STATE_USER_CORNER_L].transform.parent = this.gameObject.transform.parent;
		_path[(int)KayakCameraState.CAM_STATE_USER_CORNER_R].transform.parent = this.gameObject.transform.parent;
		_path[(int)KayakCameraState.CAM_STATE_USER_GATE].transform.parent 		= this.gameObject.transform.parent;
		_path[(int)KayakCameraState.CAM_STATE_USER_NEAR_L].transform.parent 		= this.gameObject.transform.parent;
		_path[(int)KayakCameraState.CAM_STATE_USER_NEAR_R].transform.parent 		= this.gameObject.transform.parent;
	}

	/// <summary>
	/// Called by iTween when a ValueTo ends. A tween whose loop type is not none never really ends,
	/// so it is left running; otherwise animation stops and percentage returns to 0 before the next
	/// shot is chosen.
	/// </summary>
	void finish ()
	{
		int type;
		type = (int)camera_state;
		
		if( _path[type]._loopType != iTween.LoopType.none )	return;
		
		isStartAni = false;
		percentage = 0;
		
		switch (camera_state) 
		{
			case KayakCameraState.CAM_STATE_INTRO_PLAYERS_1:
			case KayakCameraState.CAM_STATE_INTRO_PLAYERS_2:
				// Relies on the enum order: intro 1 goes to intro 2, and intro 2 goes to intro 3.
				StartMoving(camera_state+1);
				break;
				
			case KayakCameraState.CAM_STATE_INTRO_PLAYERS_3:
			case KayakCameraState.CAM_STATE_INTRO_USER:
				// With _loop set the same shot restarts; otherwise the camera holds, aimed at the
				// last point of the look path.
				if( _path[type]._loop == true )
					StartMoving(camera_state);
				else
					transform.LookAt(_path[type]._lookPath[_path[type]._lookPath.Length-1]);
				break;
				
			case KayakCameraState.CAM_STATE_PERSON_RECORD:
				ResetParentCamera();
				break;
		
			// The three record shots cycle 1, 2, 3, then back to 1.
			case KayakCameraState.CAM_STATE_RECORD_1:
				StartMoving(KayakCameraState.CAM_STATE_RECORD_2);
				break;
		
			case KayakCameraState.CAM_STATE_RECORD_2:
				StartMoving(KayakCameraState.CAM_STATE_RECORD_3);
				break;
		
			case KayakCameraState.CAM_STATE_RECORD_3:
				StartMoving(KayakCameraState.CAM_STATE_RECORD_1);
				break;
				
			case KayakCameraState.CAM_STATE_WIN_OR_FAILED:
				ResetParentCamera();
				break;
				
			case KayakCameraState.CAM_STATE_AWARD_1:
				// The local player's finishing place picks the award shot: first place plays 2,
				// second place plays 3, anyone else plays 4, and each of them returns to 1.
				if( BaseGame.ranking[0] == BaseGame.myLineNumber )
					StartMoving(KayakCameraState.CAM_STATE_AWARD_2);
				else if( BaseGame.ranking[1] == BaseGame.myLineNumber )
					StartMoving(KayakCameraState.CAM_STATE_AWARD_3);
				else
					StartMoving(KayakCameraState.CAM_STATE_AWARD_4);
				break;
			case KayakCameraState.CAM_STATE_AWARD_2:
				StartMoving(KayakCameraState.CAM_STATE_AWARD_1);
				break;
			case KayakCameraState.CAM_STATE_AWARD_3:
				StartMoving(KayakCameraState.CAM_STATE_AWARD_1);
				break;
			case KayakCameraState.CAM_STATE_AWARD_4:
				StartMoving(KayakCameraState.CAM_STATE_AWARD_1);
				break;
				
			case KayakCameraState.CAM_STATE_USER_CORNER_N:
			case KayakCameraState.CAM_STATE_USER_CORNER_L:
			case KayakCameraState.CAM_STATE_USER_CORNER_R:
				// The finished path is detached from the equip transform before the default corner
				// shot starts.
				_path[(int)camera_state].transform.parent = this.gameObject.transform.parent;
				StartMoving(KayakCameraState.CAM_STATE_USER_CORNER_N);
				break;
				
			case KayakCameraState.CAM_STATE_USER_ER:
			case KayakCameraState.CAM_STATE_USER_WALL_L:
			case KayakCameraState.CAM_STATE_USER_WALL_R:
			case KayakCameraState.CAM_STATE_USER_GATE:
			case KayakCameraState.CAM_STATE_USER_NEAR_L:
			case KayakCameraState.CAM_STATE_USER_NEAR_R:
				_path[(int)camera_state].transform.parent = this.gameObject.transform.parent;
				StartMoving(KayakCameraState.CAM_STATE_USER_CORNER_N);
				break;
				
			default:
				if( _path[type]._loop == true )
					StartMoving(camera_state);
				else
					transform.LookAt(_path[type]._lookPath[_path[type]._lookPath.Length-1]);
				break;
		}
	}
	
	void IntroPercentage (float p)
	{
		percentage = p;
	}
	
	/// <summary>
	/// The new duration is stored in the path entry, so later starts of that state use it too.
	/// </summary>
	public void StartMoving(KayakCameraState state, float time)
	{
		int type;
		type = (int)state;
		
		_path[type]._sec = time;
		StartMoving(state);
	}
	
	/// <summary>
	/// Starts second so that it begins where first's move path ended. The first point of second's
	/// move path is overwritten in the shared array and stays changed. Duration, ease and loop type
	/// come from second's entry.
	/// </summary>
	public void StartMovingInterpolation(KayakCameraState first, KayakCameraState second)
	{
		Camera camTrs = _action_Camera;
		float to = 1f, from = 0f, time = 10f;
		KayakCameraState nextState = second;
		Transform lastPoint = _path[(int)first]._movePath[_path[(int)first]._movePath.Length-1];
		_path[(int)second]._movePath[0] = lastPoint;	// 첫번째 점은 마지막 점에서 시작
		
		
		camera_state = nextState;
		_isFreeMoving = false;
		iTween.EaseType easetype = iTween.EaseType.linear;
		iTween.LoopType looptype = iTween.LoopType.none;
		int state = (int)nextState;
		time = _path[state]._sec;
		easetype = _path[state]._easeType;
		looptype = _path[state]._loopType;

		
		// The same follow test as in StartMoving: the path snaps to the equip transform's position
		// and rotation, then becomes its child.
		if( (int)nextState >= 14 && (int)nextState <= 22 || nextState == KayakCameraState.CAM_STATE_PERSON_RECORD)
		{
			_path[state].transform.position = _aniControl._equip.transform.position;
			_path[state].transform.rotation = _aniControl._equip.transform.rotation;
			_path[state].transform.parent = _aniControl._equip.transform;
		}
		else
		{
			camTrs = _action_Camera;
		}
		// Stopping any running tween first keeps an older ValueTo from writing percentage or
		// calling finish.
		iTween.Stop(camTrs.gameObject);
        iTween.ValueTo (camTrs.gameObject, iTween.Hash ("from", from, "to", to, "time", time, "easetype", easetype, "looptype", looptype, "onupdate", "IntroPercentage", "oncomplete", "finish"));
		
		Debug.Log("***************** camera change ("+nextState.ToString()+") ********************");
		
		isStartAni = true;
	}
	
	public void StartMoving(KayakCameraState state)
	{
		Camera camTrs = _action_Camera;

		float to = 1f, from = 0f, time = 10f;
		camera_state = state;
		_isFreeMoving = false;
		iTween.EaseType easetype = iTween.EaseType.linear;
		iTween.LoopType looptype = iTween.LoopType.none;
		int idx = (int)state;
		time = _path[idx]._sec;
		easetype = _path[idx]._easeType;
		looptype = _path[idx]._loopType;

		if( (int)state >= 14 && (int)state <= 22 || state == KayakCameraState.CAM_STATE_PERSON_RECORD)
		{
			_path[idx].transform.position = _aniControl._equip.transform.position;
			_path[idx].transform.rotation = _aniControl._equip.transform.rotation;
			_path[idx].transform.parent = _aniControl._equip.transform;
			
			// 카메라 사거리 증가
			camTrs.far = 600;
		}
		else
		{
			camTrs = _action_Camera;
			camTrs.far = 600;
		}
		iTween.Stop(camTrs.gameObject);
        iTween.ValueTo (camTrs.gameObject, iTween.Hash ("from", from, "to", to, "time", time, "easetype", easetype, "looptype", looptype, "onupdate", "IntroPercentage", "oncomplete", "finish"));
		
		isStartAni = true;
	}

	/// <summary>
	/// Plays a path chosen by raw index without changing camera_state. The follow test below
	/// therefore checks the current camera_state, not idx_, and finish later acts on camera_state's
	/// entry.
	/// </summary>
	public void StartFreeMoving(int idx_)
	{
		Camera camTrs = _action_Camera;
		
		float to = 1f, from = 0f, time = 10f;
		_isFreeMoving = true;
		_extendState = idx_;
		iTween.EaseType easetype = iTween.EaseType.linear;
		iTween.LoopType looptype = iTween.LoopType.none;
		time = _path[idx_]._sec;
		easetype = _path[idx_]._easeType;
		looptype = _path[idx_]._loopType;
		
		if( (int)camera_state >= 14 && (int)camera_state <= 22 || camera_state == KayakCameraState.CAM_STATE_PERSON_RECORD)
		{
			_path[idx_].transform.position = _aniControl._equip.transform.position;
			_path[idx_].transform.rotation = _aniControl._equip.transform.rotation;
			_path[idx_].transform.parent = _aniControl._equip.transform;
		}
		else
		{
			camTrs = _action_Camera;
		}
		iTween.Stop(camTrs.gameObject);
        iTween.ValueTo (camTrs.gameObject, iTween.Hash ("from", from, "to", to, "time", time, "easetype", easetype, "looptype", looptype, "onupdate", "IntroPercentage", "oncomplete", "finish"));
		
		isStartAni = true;
	}

	public void Restart()
	{
		_kayakControl.Restart();
	}

	/// <summary>
	/// Maps the path type the kayak last entered to a corner shot: the four PS_LR types give
	/// CORNER_R, the five PS_RL types give CORNER_L, and anything else gives CORNER_N.
	/// </summary>
	public KayakCameraState GetUserCamera_Corner()
	{
		switch( _kayakControl.collisionPath
		)
		{
		case CollPathType.PS_LR_0:
		case CollPathType.PS_LR_1:
		case CollPathType.PS_LR_2:
		case CollPathType.PS_LR_3:
			return KayakCameraState.CAM_STATE_USER_CORNER_R;
		case CollPathType.PS_RL_0:
		case CollPathType.PS_RL_1:
		case CollPathType.PS_RL_2:
		case CollPathType.PS_RL_3:
		case CollPathType.PS_RL_4:
			return KayakCameraState.CAM_STATE_USER_CORNER_L;
		}
		return KayakCameraState.CAM_STATE_USER_CORNER_N;
		// Normal은 default
	}
}
