/*
 * Moves a target object along a path built from Transform markers, in one of two ways. It either
 * hands the markers to iTween MoveTo with orient-to-path, or it drives a 0..1 percentage and
 * places the target on the path each fixed frame. Callers run Initialize with the owning camera
 * manager and an index, then PlayObjPath. In ValueTo mode iTween feeds new percentages to
 * UpdatePercentage; in Handle mode the caller writes FromPercentage. CompleteObjPath reports the
 * index to the owner, which can start the next path.
 */
using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////////////
//iTween 오브젝트 패스
public class iTweenObjPath : MonoBehaviour
{
	/// <summary>
	/// FixedUpdate drives Handle and ValueTo from _fromPercentage. MoveTo is left to iTween, and
	/// FixedUpdate skips it.
	/// </summary>
	public enum EPathType
	{
		None = 0,
		Handle = 1,
		ValueTo = 2,
		MoveTo = 3,
	}
	
	public Transform[] LookPosObjArray;
	public Transform[] MovePosObjArray;
	/// <summary>
	/// The object that is moved and turned. If it is null, PlayObjPath does nothing.
	/// </summary>
	public GameObject JoinMoveTarget;
	public iTween.LoopType LoopType;
	public bool PositionLock;
	public bool OrientToPath;
	
	protected iTweenCameraMgmt _ownerCameraPathMgmt;
	protected int _thisIndex;
	protected EPathType _playingPathType;
	protected bool _isPlaying;
	/// <summary>
	/// The current fraction along the path, from 0 to 1. FixedUpdate places the target at this
	/// fraction.
	/// </summary>
	protected float _fromPercentage;
	/// <summary>
	/// The end fraction, used only as the ValueTo 'to' value; Handle mode never reads it.
	/// </summary>
	protected float _toPercentage;
	
	public bool IsVisibleLookPos = true;
	public Color LookPosColor = Color.cyan;
	public float LookPosRadius = 0.4f;
	public bool IsVisibleMovePos = true;
	public Color MovePosColor = Color.magenta;
	public float MovePosRadius = 0.4f;
	
	/// <summary>
	/// The last point the target was turned toward. It is reset to zero on stop and on a
	/// non-looping finish.
	/// </summary>
	protected Vector3 _lookTargetPosition = Vector3.zero;
	
	public float MoveTime = 2.0f;
	public iTween.EaseType EaseType = iTween.EaseType.linear;
	public float OrientToPathTime = 0.5f;
	
	
	///////////////////////////////////////////////////////////////////
	public Vector3 LookTargetPosition
	{
		get { return _lookTargetPosition; }
		set { _lookTargetPosition = value; }
	}
	
	public int ThisIndex
	{
		get { return _thisIndex; }
	}
	
	public bool IsPlaying
	{
		get { return _isPlaying; }
	}
	
	public float FromPercentage
	{
		get { return _fromPercentage; }
		set { _fromPercentage = value; }
	}
	
	public float ToPercentage
	{
		get { return _toPercentage; }
		set { _toPercentage = value; }
	}
	
	
	///////////////////////////////////////////////////////////////////
	~iTweenObjPath()
	{
		_ownerCameraPathMgmt = null;
		_thisIndex = -1;
		LookPosObjArray = null;
		MovePosObjArray = null;
		JoinMoveTarget = null;
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	public void Initialize(iTweenCameraMgmt ownerCameraPathMgmt, int thisIndex)
	{
		// Until this runs, the owner is null, so percentage updates and completion reach no
		// manager.
		_ownerCameraPathMgmt = ownerCameraPathMgmt;
		_thisIndex = thisIndex;
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//unity : start
	void Start()
	{
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//unity : update : 고정프레임
	void FixedUpdate()
	{
		// Runs only while playing in Handle or ValueTo mode; MoveTo playback is moved by iTween
		// itself.
		if(_isPlaying == false)
			return;
		
		if(_playingPathType != EPathType.Handle && _playingPathType != EPathType.ValueTo)
			return;
		
		Vector3[] _local_move_positions;
		// Positions are rebuilt every frame from the markers, so moving a marker during playback
		// reshapes the path at once.
		MakePositionArray(MovePosObjArray, out _local_move_positions);
		iTween.PutOnPath(JoinMoveTarget, _local_move_positions, _fromPercentage);
		
		if(OrientToPath)
		{
			// Aims slightly ahead on the same path, e.g. at 0.30 the target faces the point at
			// 0.35. The value is clamped so it never passes the end.
			float _local_ahead_percentage = Mathf.Clamp(_fromPercentage + 0.05f, 0.0f, 1.0f);
			Vector3 _local_ahead_position = iTween.PointOnPath(_local_move_positions, _local_ahead_percentage);
			JoinMoveTarget.transform.LookAt(_local_ahead_position);
		}
		else if(LookPosObjArray != null)
		{
			// With two or more look markers, the look point follows its own path at the same
			// percentage. With exactly one it stays fixed, and with none the rotation is left
			// alone.
			int _local_valid_count = GetValidPosition(LookPosObjArray);
			if(_local_valid_count > 1)
			{
				Vector3[] _local_look_positions;
				MakePositionArray(LookPosObjArray, out _local_look_positions);
				_lookTargetPosition = iTween.PointOnPath(_local_look_positions, _fromPercentage);
				JoinMoveTarget.transform.LookAt(_lookTargetPosition);
			}
			else if(_local_valid_count == 1)
			{
				_lookTargetPosition = GetBeginPosition(LookPosObjArray);
				JoinMoveTarget.transform.LookAt(_lookTargetPosition);
			}
		}
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//패스 플레이
	public void PlayObjPath(bool isHandle, float fromPercentage, float toPercentage)
	{
		// Needs a target and at least two non-null move markers. Otherwise it returns and leaves
		// any current playback running.
		if(JoinMoveTarget == null || MovePosObjArray == null || GetValidPosition(MovePosObjArray) <= 1)
			return;
		
		// iTween.Stop clears tweens still running on the target, so an old tween doesn't keep
		// moving it.
		StopObjPath();
		
		_isPlaying = true;
		// Inputs are clamped, e.g. -0.2 and 1.5 become 0 and 1.
		_fromPercentage = Mathf.Clamp(fromPercentage, 0.0f, 1.0f);
		_toPercentage = Mathf.Clamp(toPercentage, 0.0f, 1.0f);
		
		if(isHandle)
		{
			// Handle mode starts no tween. The target sits at _fromPercentage, which the caller
			// moves through FromPercentage.
			_playingPathType = EPathType.Handle;
		}
		else if(OrientToPath)
		{
			// MoveTo runs the whole marker path with the time, ease and loop settings, and ignores
			// the from/to percentages.
			_playingPathType = EPathType.MoveTo;
			
			Hashtable _local_move_args = new Hashtable();
			_local_move_args.Add("path", MovePosObjArray);
			_local_move_args.Add("time", MoveTime);
			_local_move_args.Add("easetype", EaseType);
			_local_move_args.Add("looptype", LoopType);
			_local_move_args.Add("oncomplete", "CompleteObjPath");
			_local_move_args.Add("oncompletetarget", gameObject);
			_local_move_args.Add("orienttopath", true);
			_local_move_args.Add("looktime", OrientToPathTime);
			iTween.MoveTo(JoinMoveTarget, _local_move_args);
		}
		else
		{
			// ValueTo only tweens a number, and each value arrives in UpdatePercentage.
			// FixedUpdate does the actual placing.
			_playingPathType = EPathType.ValueTo;
			
			Hashtable _local_value_args = new Hashtable();
			_local_value_args.Add("from", _fromPercentage);
			_local_value_args.Add("to", _toPercentage);
			_local_value_args.Add("time", MoveTime);
			_local_value_args.Add("easetype", EaseType);
			_local_value_args.Add("looptype", LoopType);
			_local_value_args.Add("onupdate", "UpdatePercentage");
			_local_value_args.Add("onupdatetarget", gameObject);
			_local_value_args.Add("oncomplete", "CompleteObjPath");
			_local_value_args.Add("oncompletetarget", gameObject);
			iTween.ValueTo(JoinMoveTarget, _local_value_args);
		}
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//패스 정지
	public void StopObjPath()
	{
		_isPlaying = false;
		_playingPathType = EPathType.None;
		_lookTargetPosition = Vector3.zero;
		
		if(JoinMoveTarget != null)
			iTween.Stop(JoinMoveTarget);
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//callback : 진행률 갱신
	public void UpdatePercentage(float rate)
	{
		// Some ease types overshoot, so the rate is clamped to keep PutOnPath on the path.
		rate = Mathf.Clamp(rate, 0.0f, 1.0f);
		_fromPercentage = rate;
		
		if(_ownerCameraPathMgmt != null)
			_ownerCameraPathMgmt.OnCamPathUpdate(_thisIndex, _fromPercentage);
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//callback : 패스 완료
	public void CompleteObjPath()
	{
		// A looping tween keeps running, so only a non-looping finish snaps the target to the last
		// move marker, faces the last look marker and clears the playing state. The owner is
		// notified either way.
		if(LoopType == iTween.LoopType.none)
		{
			Vector3 _local_end_position;
			// GetEndPosition checks only the final slot, so a null last marker leaves the target
			// where iTween left it.
			if(GetEndPosition(MovePosObjArray, out _local_end_position))
				JoinMoveTarget.transform.position = _local_end_position;
			
			if(GetEndPosition(LookPosObjArray, out _local_end_position))
				JoinMoveTarget.transform.LookAt(_local_end_position);
			
			_isPlaying = false;
			_playingPathType = EPathType.None;
			_lookTargetPosition = Vector3.zero;
		}
		
		if(_ownerCameraPathMgmt != null)
			_ownerCameraPathMgmt.OnCamPathComplete(_thisIndex);
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//위치 이동
	public void LookPathAddPosition(float x, float y, float z)
	{
		if(LookPosObjArray != null)
			AddPosition(LookPosObjArray, x, y, z);
	} //func end
	
	public void MovePathAddPosition(float x, float y, float z)
	{
		if(MovePosObjArray != null)
			AddPosition(MovePosObjArray, x, y, z);
	} //func end
	
	public void AddPosition(Transform[] transformArray, float x, float y, float z)
	{
		// PositionLock turns both shifting methods into no-ops.
		if(PositionLock)
			return;
		
		// Adds the same world offset to every non-null marker, which moves the whole path without
		// changing its shape.
		for(int i = 0; i < transformArray.Length; i++)
		{
			if(transformArray[i] == null)
				continue;
			Vector3 _local_position = transformArray[i].position;
			_local_position.x += x;
			_local_position.y += y;
			_local_position.z += z;
			transformArray[i].position = _local_position;
		}
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//유효한 위치 개수
	public int GetValidPosition(Transform[] transformArray)
	{
		int _local_count = 0;
		if(transformArray != null)
		{
			for(int i = 0; i < transformArray.Length; i++)
			{
				if(transformArray[i] != null)
					_local_count++;
			}
		}
		return _local_count;
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//시작 위치
	public Vector3 GetBeginPosition(Transform[] transformArray)
	{
		Vector3 _local_begin_position;
		GetBeginPosition(transformArray, out _local_begin_position);
		return _local_begin_position;
	} //func end
	
	/// <summary>
	/// Returns the first non-null marker. A null or all-null array gives Vector3.zero and false.
	/// </summary>
	public bool GetBeginPosition(Transform[] transformArray, out Vector3 beginPosition)
	{
		if(transformArray != null)
		{
			for(int i = 0; i < transformArray.Length; i++)
			{
				if(transformArray[i] != null)
				{
					beginPosition = transformArray[i].position;
					return true;
				}
			}
		}
		
		beginPosition = Vector3.zero;
		return false;
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//끝 위치
	public bool GetEndPosition(Transform[] transformArray, out Vector3 endPosition)
	{
		if(transformArray != null)
		{
			int _local_last_index = transformArray.Length - 1;
			if(_local_last_index >= 0 && transformArray[_local_last_index] != null)
			{
				endPosition = transformArray[_local_last_index].position;
				return true;
			}
		}
		
		endPosition = Vector3.zero;
		return false;
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//위치 배열 생성
	protected bool MakePositionArray(Transform[] transformArray, out Vector3[] positionArray)
	{
		// Collects only the non-null markers, in order, e.g. [A, null, B] gives two points. A null
		// array returns false with no log, while an array with no valid entries also logs an
		// error.
		positionArray = null;
		
		if(transformArray != null)
		{
			int _local_valid_count = GetValidPosition(transformArray);
			if(_local_valid_count <= 0)
			{
				Debug.LogError("iTweenObjPath Error : MakePositionArray() - NULL");
			}
			else
			{
				positionArray = new Vector3[_local_valid_count];
				int _local_write_index = 0;
				for(int i = 0; i < transformArray.Length; i++)
				{
					if(transformArray[i] != null)
						positionArray[_local_write_index++] = transformArray[i].position;
				}
			}
		}
		
		return positionArray != null;
	} //func end
	
	
} //class end
