/*
 * Times one aiming attempt. StartTgs reads the strength and mind stats and enters TGS_MIND.
 * UpdateTgs then runs each frame: it adds the frame time, shows it on the timer TextMesh, and
 * switches to TGS_SHAKING once the mind time is used up. After that it loads a new random shake
 * into an ArcShake every 0.1 s, which GetShaking drains. TGS_FIRE freezes the timer, and 20 s
 * without firing sends GGameState.TIMEOUT.
 */
using UnityEngine;

public class ArcTgs : MonoBehaviour
{
	//shooting
	public enum	TARGET_STATUS	{	TGS_EMPTY=-1,
									TGS_MIND,
									TGS_SHAKING,
									TGS_FOUL,
									TGS_FIRE,
									TGS_MAX	}	//upper bound

	private ArcMain	_arcMain		= null;
	private ArcManager  _arcManager	= null;
	
	private TARGET_STATUS	_tgs; //activity
	private TextMesh		_time			= null;
	private float			_start_tme		= 0.0f;
	private	float			_end_tme		= 0.0f;
	private	float			_elapse_tme		= 0.0f;
	private float			_mind			= 0.0f;
	private float			_str			= 0.0f;
	private ArcShake		_shake			= null;
	public float			_shaking_delta	= 0.0f;
	
	
	public
	ArcTgs()
	{}
	
	public float
	GetElapseTime()
	{	return _elapse_tme;	}
	
	void
	Awake()
	{
		_time						= GameObject.Find("timer").GetComponent<TextMesh>();
		_time.text					= "0";
		
		Init();
	}
	
	public void
	Init()
	{	
		//shooting
		if ( _arcMain == null ){	_arcMain	= GameObject.Find("ArcStarter").GetComponent<ArcMain>();		}//GET OBJECT POINTER
		// ArcManager is obtained from ArcMain, so _arcMain must be resolved first.
		if ( _arcManager == null ){	_arcManager	= _arcMain.getManager();	} //-- POINTER
		if ( _shake == null ){	_shake		= new ArcShake();	}
		
		_tgs						= TARGET_STATUS.TGS_EMPTY;
				
		//target shaking
		_shake.Reset();
		_shaking_delta				= 0.0f;
		
		_start_tme					= 0.0f;
		_end_tme					= 0.0f;
		_elapse_tme					= _end_tme;
	}//Init
	
	//shake 
	public Vector2
	GetShaking()
	{	return _shake.GetShake();	}
	
	//set status
	public void
	SetTgs( TARGET_STATUS status_ )
	{	_tgs = status_;
		if ( _tgs == TARGET_STATUS.TGS_FIRE )
		{	_elapse_tme		= 0.0f;
		}
	}//SetTgs
	
	public void
	StartTgs()
	{	_start_tme				= Time.deltaTime;
		_end_tme				= _start_tme;
		_elapse_tme				= 0.0f;
		
		_str					= _arcMain.GetStrStat();
		_mind					= _arcMain.GetMndStat();
		SetTgs( TARGET_STATUS.TGS_MIND );
	}//StartTgs
	
	public void
	EndTgs()
	{	_end_tme	= Time.deltaTime;
		SetTgs(TARGET_STATUS.TGS_EMPTY);
	}//EndTgs
	
	
	public void
	UpdateTgs()
	{
		// While in TGS_FIRE the timer and shake stop; SetTgs(TGS_FIRE) has already reset
		// _elapse_tme to 0.
		if ( _tgs == TARGET_STATUS.TGS_FIRE )
		{
			return;
		} else {
			_elapse_tme+=Time.deltaTime;	//delta time
			if ( _time != null ){	
				_time.text = Util.Convert_TimeText( _elapse_tme );
			}
		}
		
		// The checks run in order: mind expiry, then the 20 s timeout, then the shake refresh, so
		// only one of them acts per frame. With _mind at 3, shaking begins on the first frame past
		// 3 s.
		if ( _elapse_tme > _mind && _tgs == TARGET_STATUS.TGS_MIND )
		{	SetTgs( TARGET_STATUS.TGS_SHAKING );	}
		else if ( _elapse_tme >= 20.0f )
		{	_elapse_tme		= 0.0f;
			_arcManager.setState( GGameState.TIMEOUT );
		} else if ( _tgs == TARGET_STATUS.TGS_SHAKING ){
			if ( _shaking_delta >= ArcShake.SHAKING_DELAY )
			{   _shaking_delta	= 0.0f;
				// Each axis gets a random amplitude from 0 to _str, so a higher strength stat
				// gives a wider shake.
				Vector2 val		= new Vector2( Random.Range( 0.0f, _str ), Random.Range( 0.0f, _str ) );
				_shake.SetShake( val );
			}
			else _shaking_delta 	+= Time.deltaTime;
		}
	}//Update_Tgs
	
}//(ArcTgs)
