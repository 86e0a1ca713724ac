/*
 * Drives the local player's kayak along a path of waypoints and tracks its gate results. Awake
 * builds the fifteen gate slots, and Start resets state, finds the manager and the path, and
 * clones one avatar per player line. On each FixedUpdate, Straighten advances the shared percent
 * while the run or the record camera is active. A per-state switch then places the avatar at that
 * percent, tilts it to the path and steps the rowing animation from the roll reading. Trigger tags
 * change the flow speed, which scales progress, and the gate, wall and path callbacks update
 * demerits, logs, camera and animation.
 */
using System;
using UnityEngine;

public class KayakControl : MonoBehaviour 
{
	/// <summary>
	/// Number of gate slots; every gate index check below compares against it, so indices of 15 and
	/// above are ignored.
	/// </summary>
	int _max_demerits = 15;
	public eFlowSpeed _flowSpeed;
	public KayakDemerits[] _demerits;
	public GameObject[] _KAvatar;
	public KayakLogMgmt[] _logMgmt;
	/// <summary>
	/// Roll thresholds ordered from far left to far right, each scaled by the BAL stat influence
	/// before use; GetEvals and the two angle mappings read only indices 1 to 6.
	/// </summary>
	public float[] _evals = {-40f, -30f, -16f, -6f, 6f, 16f, 30f, 40f};
	
	private KayakManager _kayakManager;
	private GameObject _path_canoe;
	private KayakRoadPath _road_path;
	private Transform[] _paths;
	/// <summary>
	/// Set by ChangeFlowSpeed when a trigger changes the flow; FixedUpdate clears it and skips that
	/// frame's movement.
	/// </summary>
	private bool _isChange;
	public float Percent
	{
		get {return percent;}
		set {percent = value;}
	}
	/// <summary>
	/// Progress along _paths from 0 to 1, advanced by Straighten and passed to iTween as the path
	/// fraction.
	/// </summary>
	private float percent;
	/// <summary>
	/// Compared with the rowing time in MoveAvatar; ResetTime sets it back to 0.
	/// </summary>
	private float _delta_time;
	private bool isDebug = false;
	/// <summary>
	/// Set once percent has reached 1; FixedUpdate then returns early until Restart clears it.
	/// </summary>
	private bool isFinish = false;
	public CollPathType collisionPath;
	
	void Awake()
	{
		InitGate();
	}
	
	void InitGate()
	{	
		// Replaces the whole array with new slots, so Restart discards every earlier gate result.
		_demerits = new KayakDemerits[_max_demerits];
		
		for (int i = 0; i < _max_demerits; i++)
		{
			_demerits[i] = new KayakDemerits();
		}
	}
	
	public int GetDemerits()
	{
		int total = 0;
	
		for (int i = 0; i < _max_demerits; i++)
		{
			// Sums Calc over all fifteen slots, including gates not yet reached.
			total += _demerits[i].Calc();
		}
		
		return total;
	}
	
	void AttechedObject()
	{
		// Needs objects named KayakStarter and path_canoe in the scene; Find returns null
		// otherwise and the GetComponent calls throw.
		GameObject kayak1 = GameObject.Find("KayakStarter");
		_kayakManager = kayak1.GetComponent<KayakMain>().getManager();

		_path_canoe = GameObject.Find("path_canoe");
		_road_path = _path_canoe.GetComponent<KayakRoadPath>();
		// Only the references are copied, so the Transforms are shared with KayakRoadPath and
		// shifting them in AdjustMovePoint also moves the road path's points.
		_paths = new Transform[_road_path._path_all.Length];
		
		for (int i = 0; i < _road_path._path_all.Length; i++)
		{
			_paths[i] = _road_path._path_all[i];
		}
	}
	
	// stream speed control
	public void SetFlowSpeed(eFlowSpeed fs_)
	{
		// Setting FS_F also tells the manager that the run is finished.
		_flowSpeed = fs_;
		
		if (_flowSpeed == eFlowSpeed.FS_F)
		{
			_kayakManager.Finish();
		}
	}
	
	public kayakAniControl GetAniControl(int line_)
	{
		// line_ must be below BaseGame.playerMaxCout, because _KAvatar holds one avatar per player
		// line.
		kayakAniControl control = _KAvatar[line_].GetComponent<kayakAniControl>();
		
		return control;
	
	}
	
	void AttechedAvatar()
	{
		GameObject child;
		GameObject player = GameObject.Find("External_Kayak_Object_Prefab");
		
		// The KAvatar child of the external prefab is the template cloned once for each player
		// line.
		GameObject avatar = ObjectTools.findChild(player, "KAvatar");
		
		_logMgmt = new KayakLogMgmt[BaseGame.playerMaxCout];
		_KAvatar = new GameObject[BaseGame.playerMaxCout];
		
		for (int i = 0; i < BaseGame.playerMaxCout; i++)
		{

			// Each clone gets the human body under its char child and the equipment, moved to the
			// world origin first, under its canoe child; the controller then receives the body,
			// the equipment and three mover children.
			_KAvatar[i] = (GameObject)Instantiate(avatar);
			kayakAniControl control = _KAvatar[i].GetComponent<kayakAniControl>();
			
			control.Restart();
			
			_logMgmt[i] = _KAvatar[i].GetComponent<KayakLogMgmt>();
			_logMgmt[i].Restart();
			_logMgmt[i].SetLineNumber(i);
			
			child = ObjectTools.findChild(_KAvatar[i], "char");
			BaseGame.humanObj[i]._body.transform.parent = child.transform;
			
			child = ObjectTools.findChild(_KAvatar[i], "canoe");
			BaseGame.humanObj[i]._equip.transform.position = Vector3.zero;
			BaseGame.humanObj[i]._equip.transform.parent = child.transform;
			

			control._player = BaseGame.humanObj[i]._body;
			control._equip = BaseGame.humanObj[i]._equip;
			
			control._mover_ud = ObjectTools.findChild(_KAvatar[i], "up_down_mover");
			control._mover_lr = ObjectTools.findChild(_KAvatar[i], "left_right_mover");
			control._mover_angle = ObjectTools.findChild(_KAvatar[i], "angle_mover");
			
									
			// Every line starts with its water effect switched off.
			CanoeEffect_Mulsal(i, false, false);
			
			control._idx = i;
		}
	}
	
	public void CanoeEffect_Mulsal(int line, bool isReady, bool isGo)
	{
		kayakAniControl control = _KAvatar[line].GetComponent<kayakAniControl>();
		
		// Avatars without a water effect are left unchanged.
		if (control._water_effect == null)
		{
			return;
		}
		
		// The effect is active whenever ready or go is set; ready wins when both are set, so only
		// can_mulsal_ready plays.
		if (isReady == false && isGo == false)
		{
			control._water_effect.SetActiveRecursively(false);
		}
		else
		{
			control._water_effect.SetActiveRecursively(true);
		}
		
		if (isReady)
		{
			control._water_effect.animation.Stop();
			control._water_effect.animation.Play("can_mulsal_ready");
		}
		else if (isGo)
		{
			control._water_effect.animation.Stop();
			control._water_effect.animation.Play("can_mulsal_go");
		}
	}
	
	public void Restart()
	{
		// Start calls this before AttechedAvatar has created _KAvatar, which is why the loop below
		// guards each entry.
		isFinish = false;
		percent = 0f;
		InitGate();
		
		for (int i = 0; i < BaseGame.playerMaxCout; i++)
		{
			if (_KAvatar == null || i >= _KAvatar.Length || _KAvatar[i] == null)
			{
				continue;
			}
			kayakAniControl control = _KAvatar[i].GetComponent<kayakAniControl>();
			control.Restart();
		}
		_flowSpeed = eFlowSpeed.FS_A;
	}
	
	void Start () 
	{
		// Restart skips avatars that do not exist yet, so the first set of controllers is
		// restarted inside AttechedAvatar instead.
		Restart();
		AttechedObject();
		AttechedAvatar();
	}
	
	void FixedUpdate () 
	{
		// Repeats the scene lookup if the manager was not found yet; each such call clones a fresh
		// set of avatars.
		if (_kayakManager == null)
		{
			AttechedObject();
			AttechedAvatar();
		}
		
		if (isFinish == true)
		{	
			return;
		}
		
		// Both are read before the _isChange check, and once a flow change sets _isChange, this
		// method returns here for one frame.
		GGameState state = _kayakManager.getGameState();
		KayakCameraState cam_state = _kayakManager.GetActionCameraState();
		
		
		if (_isChange)
		{
			_isChange = false;
			return;
		}
		
		// Progress advances before the switch, so the avatar is placed at this frame's new
		// percent.
		Straighten(state, cam_state);
		
		switch (state)
		{
		case GGameState.PROCESSING:
			{
				// During PROCESSING, the avatar follows the path only while the record camera is
				// shown.
				if (cam_state == KayakCameraState.CAM_STATE_PERSON_RECORD)
				{
					MoveAvatar_for_Foward();
				}
				
				LookupEquip();
			}
			break;
			
		case GGameState.INTRODUCE_EACH_PLAYER:
			{
			}
			break;
			
		case GGameState.ROUND_READY:
		case GGameState.ROUND_GO:
			{
				LookupEquip();
			}
			break;
		
		case GGameState.ROUND_SHOT:
		case GGameState.ROUND_SIGHTING:
			{
				// Shot and sighting both start the run: the manager switches to fire, the local
				// water effect plays its go clip, the UI gets the start position and gate 0, and
				// the rowing timer restarts.
				_kayakManager.SetRoundFire();
				CanoeEffect_Mulsal(BaseGame.myLineNumber, false, true);
				
				UIKayakMainMgmt.SetUserPosition(_KAvatar[BaseGame.myLineNumber].transform.localPosition);
				UIKayakMainMgmt.SetGateNumber(0);
				LookupEquip();
				
				ResetTime();
			}
			break;
		
		case GGameState.ROUND_FIRE:
			{
				// During the run, the UI receives the avatar's local position on every physics
				// step, before the tilt and rowing updates.
				UIKayakMainMgmt.UpdateUserPosition(_KAvatar[BaseGame.myLineNumber].transform.localPosition);

				LookupEquip();
				MoveAvatar();
			}
			break;
			
		case GGameState.ROUND_CLOSING:
			{
				CloseMovingControl();
			}
			break;
		
		}
		
	}	
	
	int GetFlowSpeed()
	{
		// Integer table laid out like the rate table in IncMoveValue, with six entries indexed by
		// the flow speed, so the enum value must be 0 to 5.
		int a = 15;
		int b = 13;
		int c = 10;
		int[] speed = {a, b, c, a, b, a};

		return speed[(int)_flowSpeed];
	}
	
	float IncMoveValue()
	{
		float a = 0.00035f;
		float b = 0.00042f;
		float c = 0.0005f;
		
		// Either branch leaves a, b and c at 0.00027, 0.0003 and 0.00035.
		if (Util_DevieceSetting.Get_iPhone4SDevice())
		{
			a = 0.00027f;
			b = 0.0003f;
			c = 0.00035f;
		}
		else
		{
			a = 0.00027f;
			b = 0.0003f;
			c = 0.00035f;
		}
		
		float pos = _kayakManager.GetKayakPos();
		float agi = _kayakManager._kayakMain.getStatInfluence(BASE_STATE.AGI, 0);
		float mnd = _kayakManager._kayakMain.getStatInfluence(BASE_STATE.MND, 0);
		
		// Blends the MND influence in by kayak position: change_speed is 1 at position 0 and
		// equals mnd at position 1, so mnd 1.2 at position 0.5 gives 1.1.
		float change_speed = (mnd - 1) * pos + 1;
		
		float[] speed = {a, b, c, a, b, a};
		// Example: flow index 0, change_speed 1, agi 1 and forward speed 1 give 0.00027 per
		// FixedUpdate, so percent reaches 1 after about 3,704 steps.
		float total = speed[(int)_flowSpeed] * change_speed * agi;

		total *= _kayakManager.GetFowardSpeed();
		
		Debug.Log("original=" + ( speed[(int)_flowSpeed] * change_speed * agi ) + 
		"speed = " + _kayakManager.GetFowardSpeed() + "total = " + (total * _kayakManager.GetFowardSpeed()));
		
		return total;
	}
	
	void Straighten(GGameState state, KayakCameraState cam_state)
	{
		
		// Progress advances while the state is ROUND_FIRE or the record camera is active; it stops
		// only when neither holds.
		if (state != GGameState.ROUND_FIRE && cam_state != KayakCameraState.CAM_STATE_PERSON_RECORD)
		{
			return;
		}
		
		// Finishing is flagged on the step after percent was clamped to 1; FixedUpdate still runs
		// its switch on that step and returns early from the next one.
		if (percent >= 1f)
		{
			isFinish = true;
			return;
		}
		
		percent += IncMoveValue();
		
		if (percent > 1f)
		{
			percent = 1f;
		}
	}	
	
	void LookToStartPoint()
	{
	}
	
	void StartMovingControl()
	{
		float speed = 60f;
		iTween.MoveTo(_KAvatar[BaseGame.myLineNumber], iTween.Hash("path", _paths, "time", speed, "easetype", 
			iTween.EaseType.linear, "oncomplete", "OnCompletePath"));
	}
	
	void CloseMovingControl()
	{
	}

	void AdjustPath(ref PathAdapter path_, Vector3 position_)
	{
		// Shifts every point along x by the same gap so the first point lines up with position_.x,
		// keeping the spacing and leaving y and z unchanged.
		float gap = position_.x - path_._movePath[0].localPosition.x;
		
		for (int i = 0; i < path_._movePath.Length; i++)
		{	
			path_._movePath[i].localPosition = new Vector3(path_._movePath[i].localPosition.x + gap
				, path_._movePath[i].localPosition.y, path_._movePath[i].localPosition.z);
		}
	}
	
	void AdjustMovePoint(ref Transform[] path_, Vector3 position_)
	{
		// Same shift as AdjustPath: if the first point has x 2 and position_ has x 5, the gap is 3
		// and 3 is added to every point's x.
		float gap = position_.x - path_[0].localPosition.x;
		
		for (int i = 0; i < path_.Length; i++)
		{	
			path_[i].localPosition = new Vector3(path_[i].localPosition.x + gap
				, path_[i].localPosition.y, path_[i].localPosition.z);
		}
	}
	
	void ChangeFlowSpeed(eFlowSpeed speed_)
	{
		// The path is realigned to the avatar on every target trigger, even when the flow speed
		// does not change.
		Vector3 pos = _KAvatar[BaseGame.myLineNumber].transform.position;
		AdjustMovePoint(ref _paths, pos);
		
		if (_flowSpeed == speed_)
		{
			return;
		}
		
		_flowSpeed = speed_;
		// Makes the next FixedUpdate skip progress and movement for one frame.
		_isChange = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("[OnTriggerEnter] " + other);
		
		// Tags target_0 to target_5 map to flow speed values 0 to 5 by index; other tags leave
		// everything unchanged.
		for (int i = 0; i < 6; i++)
		{
			if (other.tag.Equals("target_" + i) == true)
			{
				ChangeFlowSpeed((eFlowSpeed)(0 + i));
			}
		}
	}
	
	void ResetTime()
	{
		_delta_time = 0f;
	}
	
	void MoveAvatar_for_Foward()
	{
		int num = BaseGame.myLineNumber;
		
		// Places the avatar at percent and faces it toward the point 0.02 further along the path.
		iTween.PutOnPath(_KAvatar[num], _paths, percent);
		Vector3 target = iTween.PointOnPath(_paths, percent + 0.02f);
		_KAvatar[num].transform.LookAt(target);
	}
	
	void MoveAvatar()
	{
		kayakAniControl control = GetAniControl(BaseGame.myLineNumber);
		
		MoveAvatar_for_Foward();
		
		float pureSt = GetAvatarPureAngle();
		eAvatarAngle detalSt = GetAvatarAngle();
		
		// Rowing is skipped while the rowing time for this angle is shorter than _delta_time plus
		// this frame's step; _delta_time is reset only when the controller reports a completed
		// move.
		float t = control.GetRowingTime(detalSt);
		if (t < _delta_time + Time.deltaTime)
		{
			Debug.Log("skip");
			
			return;
		}
		
		if (control.MoveAvatar(pureSt, detalSt, t))
		{
			ResetTime();
		}
	}
	
	void GetPathToPosition(ref Vector3 now_position_, ref Vector3 next_position_)
	{
		float add_percent = 2f;
		
		// With add_percent at 2 and percent kept between 0 and 1 by Straighten and Restart,
		// now_position_ is always the path start and next_position_ is always the path end.
		if (percent < add_percent)
		{
			now_position_ = iTween.PointOnPath(_paths, 0f);
		}
		else
		{
			now_position_ = iTween.PointOnPath(_paths, percent - add_percent);
		}
		
		if (percent > 1f - add_percent)
		{
			next_position_ = iTween.PointOnPath(_paths, 1f);
		}
		else
		{
			next_position_ = iTween.PointOnPath(_paths, percent + add_percent);
		}
	}
	
	void LookupEquip()
	{
		int my_line = BaseGame.myLineNumber;
		
		Vector3 now = iTween.PointOnPath(_paths, percent);
		float next_percent = percent + 2f;
		next_percent = Mathf.Clamp(next_percent, 0f, 1f);
	
		Vector3 next = iTween.PointOnPath(_paths, next_percent);
		
		GetPathToPosition(ref now, ref next);
		
		// The tilt is the inclination between the two points GetPathToPosition leaves in now and
		// next.
		float angle = InfoMathod.BetweenPointToInclination(now, next);
		kayakAniControl control = GetAniControl(my_line);
		
		// Only the x tilt comes from the path. The y and z keep the current Euler angles.
		control.transform.rotation = Quaternion.Euler(angle * -1, control.transform.eulerAngles.y, control.transform.eulerAngles.z);
	}
	
	void AdjustForAngle(GGameState state)
	{
	}
	
	float GetAvatarPureAngle()
	{
		AccelData data = _kayakManager.GetAccelData();
		float roll = data.getRoll();
		// The roll is limited to plus or minus 40 times the ACC influence, for example 40 when the
		// influence is 1.
		float roll_limit = 40f * _kayakManager._kayakMain.getStatInfluence(BASE_STATE.ACC, 0);
		
		roll = Mathf.Clamp(roll,  roll_limit * -1, roll_limit);
		// NaN is checked after Clamp because every comparison with NaN is false, so Clamp passes
		// it through unchanged.
		if (float.IsNaN(roll) == true)
		{
			roll = 0f;
		}
		
		return roll;
	}
	
	eAvatarAngle GetAvatarAngle()
	{
		float roll = GetAvatarPureAngle();
		
		if (isDebug == true)
		{
			Debug.Log("roll = " + roll);
		}
		
		return GetEvals(roll);
	}
	
	bool IsChanceEscimoRoll()
	{
		int rand = UnityEngine.Random.Range(0, 10);
		// With an ACC influence of 1, rate is 34.975; the cast truncates it to 34 before the
		// integer division, so r is 3 and a roll happens when rand is 0, 1 or 2, a 3 in 10 chance.
		float rate = _kayakManager._kayakMain.getStatInfluence(BASE_STATE.ACC, 0) * -0.025f + 35f;
		
		int r = (int)rate / 10;
		
		if (rand < r)
		{		
			return true;
		}
		
		return false;
	}
	
	public eAvatarAngle GetEvals(float roll)
	{	
		float roll_limit = 40f * _kayakManager._kayakMain.getStatInfluence(BASE_STATE.ACC, 0);
		float bal = _kayakManager._kayakMain.getStatInfluence(BASE_STATE.BAL, 0);
		
		// Bands are tested from the far left inward, then from the far right inward, and the first
		// match wins. With bal 1 and ACC 1, a roll at -40 or below gets a roll chance, then up to
		// -30 gives LEFT_3, up to -16 LEFT_2, up to -6 LEFT_1, between -6 and 6 CENTER, and the
		// right side mirrors this; a roll of 20 gives RIGHT_2.
		if (roll <= -1f * roll_limit)
		{
			if (IsChanceEscimoRoll())
			{
				return eAvatarAngle.LEFT_ROLL;
			}
			else
			{
				return eAvatarAngle.LEFT_3;
			}
		}
		
		if (roll <= _evals[1] * bal)
		{
			return eAvatarAngle.LEFT_3;
		}
		
		if (roll <= _evals[2] * bal)
		{
			return eAvatarAngle.LEFT_2;
		}
		
		if (roll <= _evals[3] * bal)
		{
			return eAvatarAngle.LEFT_1;
		}
		
		if (roll > _evals[3] * bal && roll < _evals[4] * bal)
		{
			return eAvatarAngle.CENTER;
		}
		
		if (roll >= roll_limit)
		{
			if (IsChanceEscimoRoll())
			{
				return eAvatarAngle.RIGHT_ROLL;
			}
			else
			{
				return eAvatarAngle.RIGHT_3;
			}
		}
		
		if (roll >= _evals[6] * bal)
		{
			return eAvatarAngle.RIGHT_3;
		}
		
		if (roll >= _evals[5] * bal)
		{
			return eAvatarAngle.RIGHT_2;
		}
		
		if (roll >= _evals[4] * bal)
		{
			return eAvatarAngle.RIGHT_1;
		}
		
		// Reached only by values that no band catches, such as NaN passed in directly.
		return eAvatarAngle.CENTER;
	}
	
	public float GetStickToAngle(StickState stick)
	{
		float roll_limit = 40f * _kayakManager._kayakMain.getStatInfluence(BASE_STATE.ACC, 0);
		float bal = _kayakManager._kayakMain.getStatInfluence(BASE_STATE.BAL, 0);
		float angle = 0f;

		// Inverse of GetEvals: each stick step maps to the boundary angle of its band, the outer
		// steps map to the roll limit, and unlisted values give 0.
		switch (stick)
		{
		case StickState.STICK_LEFT_4:
			angle = -1f * roll_limit;
			break;
			
		case StickState.STICK_LEFT_3:
			angle = _evals[1] * bal;
			break;
		
		case StickState.STICK_LEFT_2:
			angle = _evals[2] * bal;
			break;
		
		case StickState.STICK_LEFT_1:
			angle = _evals[3] * bal;
			break;
		
		case StickState.STICK_CENTER:
			angle = 0;
			break;
		
		case StickState.STICK_RIGHT_1:
			angle = _evals[4] * bal;
			break;
		
		case StickState.STICK_RIGHT_2:
			angle = _evals[5] * bal;
			break;
		
		case StickState.STICK_RIGHT_3:
			angle = _evals[6] * bal;
			break;
		
		case StickState.STICK_RIGHT_4:
			angle = roll_limit;
			break;
		
	
		}
		
		return angle;
	}
	
	float GetEAvatarToAngle(eAvatarAngle eAngle)
	{
		float angle = 0f;
		float roll_limit = 40f * _kayakManager._kayakMain.getStatInfluence(BASE_STATE.ACC, 0);
		float bal = _kayakManager._kayakMain.getStatInfluence(BASE_STATE.BAL, 0);
		
		// Uses the same boundary angles as GetStickToAngle, with the roll levels at the roll
		// limit.
		switch (eAngle)
		{
		case eAvatarAngle.LEFT_ROLL:
			angle = -1f * roll_limit;
			break;			
		case eAvatarAngle.LEFT_3:
			angle = _evals[1] * bal;
			break;			
		case eAvatarAngle.LEFT_2:
			angle = _evals[2] * bal;
			break;
		case eAvatarAngle.LEFT_1:
			angle = _evals[3] * bal;
			break;
		case eAvatarAngle.CENTER:
			angle = 0f;
			break;
		case eAvatarAngle.RIGHT_1:
			angle = _evals[4] * bal;
			break;
		case eAvatarAngle.RIGHT_2:
			angle = _evals[5] * bal;
			break;
		case eAvatarAngle.RIGHT_3:
			angle = _evals[6] * bal;
			break;
		case eAvatarAngle.RIGHT_ROLL:
			angle = roll_limit;
			break;
		default:
			angle = 0f;
			break;
		}
		
		return angle;
	}
	
	public void SetGate_Succ(int idx_, bool isSucc_)
	{
		// Only indices below 15 are stored and animated; larger indices are ignored.
		if (idx_ >= _max_demerits)
		{
			return;
		}
		
		_demerits[idx_]._isSucc = isSucc_;		
		_kayakManager.PlayGateSuccAnimation(idx_);
	}
	public bool IsSuccess(int idx_)
	{
		if (idx_ >= _max_demerits)
		{
			return false;
		}
		
		return _demerits[idx_]._isSucc;
	}

	public void SetGate_Crash(int idx_, bool isCrash_)
	{
		if (idx_ >= _max_demerits)
		{
			return;
		}
		
		_demerits[idx_]._isCrash = isCrash_;
		
		// Every crash report vibrates the device, whether isCrash_ is true or false.
		Util.Play_Vibrate();
	}
	
	public void SetGate_Skip(int idx_, bool isSkip_)
	{
		if (idx_ >= _max_demerits)
		{
			return;
		}
		
		_demerits[idx_]._isSkip = isSkip_;
		
		// A skip report recalculates the gate and then refreshes every line's log.
		_demerits[idx_].Calc();
		UpdateLog();
		
		// The rankers UI is shown after gates 0, 3, 7, 10 and 13.
		if (idx_ == 0 || idx_ == 3 || idx_ == 7 || idx_ == 10 || idx_ == 13)
		{
			_kayakManager.ShowRankersUI(true);
		}
	}
	
	public float GetRowingTime()
	{
		kayakAniControl control = GetAniControl(BaseGame.myLineNumber);
		float t = control.GetRowingTimeOnce();
		// The pitch-based time is added to the single-stroke time before the controller adjusts
		// it.
		t += _kayakManager.CalcPtichToTime();
		t = control.AdjustRowingTime(t);	// for minimum time
		return t;
	}
	
	public void CollisionToWall(bool isLeft)
	{
		if (isLeft)
		{
			// The camera side follows isLeft, and the collision animation receives the same side.
			_kayakManager._actionCamera.StartMoving(KayakCameraState.CAM_STATE_USER_WALL_L);
		}
		else
		{
			_kayakManager._actionCamera.StartMoving(KayakCameraState.CAM_STATE_USER_WALL_R);
		}
		
		kayakAniControl control = GetAniControl(BaseGame.myLineNumber);
		control.CollsionAnimation(isLeft);
	}
	
	public void ChangeCamera(Type type)
	{
	}
	
#region apply for In Path
	public void PassedInPath(CollPathType type, float time)
	{
		// The latest path type is kept in collisionPath, even for types that move no camera.
		collisionPath = type;
		
		switch (type)
		{
		case CollPathType.PS_NOR_0:
		case CollPathType.PS_NOR_1:
		case CollPathType.PS_NOR_2:
		case CollPathType.PS_NOR_3:
		case CollPathType.PS_NOR_4:
		case CollPathType.PS_NOR_5:
		case CollPathType.PS_NOR_6:
			// NOR types use the normal corner camera without a time, LR types use the right corner
			// and RL types the left corner, both with the given time; PS_RL_4 and any other type
			// move no camera.
			_kayakManager._actionCamera.StartMoving(KayakCameraState.CAM_STATE_USER_CORNER_N);
			break;
			
		case CollPathType.PS_LR_0:
		case CollPathType.PS_LR_1:
		case CollPathType.PS_LR_2:
		case CollPathType.PS_LR_3:
			_kayakManager._actionCamera.StartMoving(KayakCameraState.CAM_STATE_USER_CORNER_R, time);
			break;
			
		case CollPathType.PS_RL_0:
		case CollPathType.PS_RL_1:
		case CollPathType.PS_RL_2:
		case CollPathType.PS_RL_3:
			_kayakManager._actionCamera.StartMoving(KayakCameraState.CAM_STATE_USER_CORNER_L, time);
			break;
			
		case CollPathType.PS_RL_4:
			break;
			
		default:
			break;
		}
	}
#endregion
	
	public void UpdateLog()
	{
		for (int i = 0; i < BaseGame.playerMaxCout; i++)
		{
			// Every line's log receives the local player's demerit total; the log count is
			// incremented only after all lines have been updated.
			_logMgmt[i].UpdateLogSystem_ForLine(i, GetDemerits());
		}
		
		_kayakManager._playerManager._log_count++;
	}
}
