/*
 * Drives a background flag. fixedUpdate keeps queuing its looping clip, and SetWind turns the flag
 * bone toward the wind direction. _object is assigned from outside before FindToAxis locates the
 * Bone_flag_001 child that Rotate turns.
 */
using UnityEngine;

public class BgArcFlagPrefab
{
	private BG_FLAG_SPEED	_eSpeed				= BG_FLAG_SPEED.NULL;
	
	public GameObject		_object				= null;
	
	private GameObject		_axis				= null;
	
	public float			_angle				= 0.0f;
	
	private bool			_isRepeat			= true;

	
	public BgArcFlagPrefab()
	{
	}

	public
	void start()
	{
		_eSpeed			= BG_FLAG_SPEED.BFS_1;
	}//start

	public void 
	fixedUpdate()
	{
		// Queues the next clip only after the current one has stopped, so the flag loops without
		// stacking cross-fades.
		if ( _isRepeat && _object && !_object.animation.isPlaying ) playAnimation();
	}//update
	
	private string
	getAnimationString(int idx)
	{
		string[] _names	= { 
			"bg_arc_ground06", "bg_arc_flag"	};
		// The speed enum, cast to int, serves as the index; values past the table return an empty
		// clip name.
		if ( _names.Length <= idx ){	return string.Empty;	}
		return _names[idx];
	}//getAnimationString

	private void 
	playAnimation()
	{	if ( _eSpeed == BG_FLAG_SPEED.NULL ){	return;	}
		if ( _object ){
				_object.animation.CrossFadeQueued( getAnimationString((int)_eSpeed), 0.5f );
		}
	}//playAnimation
	
	public void
	SetState( BG_FLAG_SPEED speed_ )
	{	_eSpeed = speed_;	}
	
	public void
	FindToAxis()
	{	_axis				= ObjectTools.findChild( _object, "Bone_flag_001" );	}
	
	public void
	Rotate()
	{	Quaternion eral		= Quaternion.AngleAxis( _angle, Vector3.up );
		if ( _axis != null )
		{	_axis.transform.localRotation = eral;	}
	}//Rotate
	
	/// <summary>
	/// The wind strength is not used here: the flag always gets BFS_1, and only its angle follows
	/// the direction.
	/// </summary>
	public void
	SetWind( float wind_, ARC_WIND_DIR direction_ )
	{	_eSpeed					= BG_FLAG_SPEED.BFS_1;
		_angle					= DirectionToFlagAngle( direction_ );	
		Rotate();
	}//SetWind
	
	public float
	DirectionToFlagAngle( ARC_WIND_DIR direction_ )
	{	float angle				= 0.0f;
		// Each flag angle equals the anemoscope angle in BgWindPrefab plus 90 degrees; for NW, 315
		// + 90 wraps around to 45.
		switch( direction_ )
		{	case ARC_WIND_DIR.AWD_N		:	angle = 90.0f;		break;
			case ARC_WIND_DIR.AWD_NE	:	angle = 135.0f;		break;
			case ARC_WIND_DIR.AWD_E		:	angle = 180.0f;		break;
			case ARC_WIND_DIR.AWD_SE	:	angle = 225.0f;		break;
			case ARC_WIND_DIR.AWD_S		:	angle = 270.0f;		break;
			case ARC_WIND_DIR.AWD_SW	:	angle = 315.0f;		break;
			case ARC_WIND_DIR.AWD_W		:	angle = 360.0f;		break; //CLOCK_WISE
			case ARC_WIND_DIR.AWD_NW	:	angle = 45.0f;		break;
			default						:	angle = 0.0f;		break;
		}
		return angle;
	}//DirectionToFlagAngle
}
