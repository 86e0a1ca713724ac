/*
 * Drives the left and right anemoscopes in the background. SetWind maps wind strength to one of
 * six speed levels, whose clip fixedUpdate keeps queuing on both objects. It also turns the
 * bg_arc_anemoscope02 child of each object toward the wind direction. Both objects must be
 * assigned before FindToAxis runs.
 */
using UnityEngine;

public class BgWindPrefab
{
	private BG_WIND_SPEED	_eSpeed			= BG_WIND_SPEED.NULL;

	public GameObject		_object_left	= null;
	public GameObject		_object_right	= null;
	
	private GameObject		_axis_left		= null;
	private GameObject		_axis_right		= null;
	
	public float			_angle			= 0.0f;
	
	private bool			_isRepeat		= true;
	
	
	public
	BgWindPrefab()
	{}
	
	public void
	start()
	{	_eSpeed					= BG_WIND_SPEED.BWS_0; }
	
	public void
	fixedUpdate()
	{
		// Only the left object's playing state is checked; both objects are queued together, so
		// they stay in step.
		if ( _isRepeat && _object_left && !_object_left.animation.isPlaying ) 
				  	 playAnimation();
	}//fixedUpdate
	
	private string
	getAnimationString(int idx)
	{
		string[] _names	= { "bg_arc_anemoscope",
							"bg_arc_anemoscope_wind0", "bg_arc_anemoscope_wind1",
							"bg_arc_anemoscope_wind2", "bg_arc_anemoscope_wind3",
							"bg_arc_anemoscope_wind4"	};
		// The speed enum, cast to int, is the table index; an index past the six names returns an
		// empty clip name.
		if ( _names.Length <= idx )	{	return string.Empty;	}
		return _names[idx];
	}//getAnimationString

	private void
	playAnimation()
	{	if ( _eSpeed == BG_WIND_SPEED.NULL ){	return;	}
		_object_left.animation.CrossFadeQueued( getAnimationString((int)_eSpeed), 0.5f );
		_object_right.animation.CrossFadeQueued( getAnimationString((int)_eSpeed), 0.5f );
	}
	
	public void
	SetState( BG_WIND_SPEED speed_ )
	{	_eSpeed = speed_;	}
	
	public void
	FindToAxis()
	{	_axis_left			= ObjectTools.findChild( _object_left, "bg_arc_anemoscope02" );
		_axis_right 		= ObjectTools.findChild( _object_right, "bg_arc_anemoscope02" );
	}
	
	public void
	Rotate()
	{
		Debug.Log ("Rotate___________angle :" + _angle);
		// Turns about the local Z axis, unlike the flag bone, which turns about Y.
		if ( _axis_left != null )
		{	Quaternion eral			= Quaternion.AngleAxis( _angle, Vector3.forward );
			_axis_left.transform.localRotation = eral; }
		if ( _axis_right != null )
		{	Quaternion eral			= Quaternion.AngleAxis( _angle, Vector3.forward );
			_axis_right.transform.localRotation = eral;	}
	}//Rotate
	
	public void
	SetWind( float wind_, ARC_WIND_DIR direction_ )
	{
		float _max_wind = ArcGame._arc_wind.MAX_WIND;
		// Six bands of MAX_WIND/6 with strict tests; with MAX_WIND at 12, wind 9 gives BWS_4 and
		// wind 2 gives BWS_0.
		if( wind_ > _max_wind / 6f * 5f )
		{	_eSpeed = BG_WIND_SPEED.BWS_5;	}
		else if( wind_ > _max_wind / 6f * 4f )
		{	_eSpeed = BG_WIND_SPEED.BWS_4;	}
		else if( wind_ > _max_wind / 6f * 3f )
		{	_eSpeed = BG_WIND_SPEED.BWS_3;	}
		else if( wind_ > _max_wind / 6f * 2f )
		{	_eSpeed = BG_WIND_SPEED.BWS_2;	}
		else  if( wind_ > _max_wind / 6f * 1 )
		{	_eSpeed = BG_WIND_SPEED.BWS_1;	}
		else
		{	_eSpeed = BG_WIND_SPEED.BWS_0;	}
	
		_angle		= DirectionToWindAngle( direction_ );	
		Rotate();
	}//SetWind
	
	public float
	DirectionToWindAngle( ARC_WIND_DIR direction_ )
	{	float angle				= 0.0f;
		// North is 0 degrees, and each compass step clockwise adds 45; unknown directions fall
		// back to 0.
		switch( direction_ )
		{	case ARC_WIND_DIR.AWD_N		:	angle = 0.0f;		break;
			case ARC_WIND_DIR.AWD_NE	:	angle = 45.0f;		break;
			case ARC_WIND_DIR.AWD_E		:	angle = 90.0f;		break;
			case ARC_WIND_DIR.AWD_SE	:	angle = 135.0f;	break;
			case ARC_WIND_DIR.AWD_S		:	angle = 180.0f;		break;
			case ARC_WIND_DIR.AWD_SW	:	angle = 225.0f;		break;
			case ARC_WIND_DIR.AWD_W		:	angle = 270.0f;		break;
			case ARC_WIND_DIR.AWD_NW	:	angle = 315.0f;		break;
			default						:	angle = 0.0f;		break;
		}
		return angle;
	}//DirectionToWindAngle
}//(BgWindPrefab)
