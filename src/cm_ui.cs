/*
 * Helpers that game scripts poll for player input: accelerometer shake detection, touch or Space
 * presses, arrow and press-state checks, and two frame counters. The counters are one for idle
 * input and one for a start delay. Each Check or Update method is meant to be called once per
 * frame, because counters and the shake filter advance on every call.
 */
using UnityEngine;

//쉐이크 모션, 다람쥐쳇바퀴 모션의 키 입력 여부 화인

public class cm_ui : MonoBehaviour {

	// shake
	private float accelerometerUpdateInterval; 
	private float lowPassKernelWidthInSeconds = 1.0f/2; 
	private float lowPassFilterFactor;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	private float shakeDetectionThreshold = 1.6f;
	private Vector3 lowPassValue = Vector3.zero;

	// startcounter
	private int start_counter;
	private bool isstart_counter;

	// keyempty
	private int keyempty_count;
	
	
	// shake 초기화
	public void Init_Shake()
	{
		accelerometerUpdateInterval = 1.0f / 60.0f;
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds; 
        lowPassValue = Input.acceleration;
	}
	
	/// <summary>
	/// Each call moves the smoothed acceleration 1/30 of the way toward the new reading. A shake is
	/// reported when the squared difference between the raw and smoothed vectors reaches 1.6.
	/// </summary>
	public bool Check_Shake()
	{
		bool _istrue = false;
		acceleration = Input.acceleration; 
		lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor); 
        deltaAcceleration = acceleration - lowPassValue;
		if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {
			_istrue = true;
		}
		return _istrue;
	}
	
	public bool Check_AnyTouch()
	{
		bool _istrue = false;
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				_istrue = true;
			}
		}
		if( Input.GetKeyDown(KeyCode.Space) ) {
        	_istrue = true;
		}
		
		return _istrue;
	}
	
	/// <summary>
	/// Like the plain overload, but writes the position of the last touch that began this frame. A
	/// Space press returns true without changing position.
	/// </summary>
	public bool Check_AnyTouch(ref Vector2 position)
	{
		bool _istrue = false;
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				_istrue = true;
				position = touch.position;
			}
		}
		if( Input.GetKeyDown(KeyCode.Space) ) {
        	_istrue = true;
		}
		return _istrue;
	}
	
	// 키    
	public bool DoubleCheck_key(PRESS_STATE _leftkey,PRESS_STATE _rightkey)
	{
		if(Input.GetKey(KeyCode.LeftArrow)  && Input.GetKey( KeyCode.RightArrow  ))
		{
			return true;
		}
		// Both states must differ from the enum's zero value, so PRESS or MOVE on each side
		// counts.
		if(_leftkey != 0 && _rightkey != 0)
		{
			return true;
		}
		return false;
	}
	// 키    
	public bool SingleCheck_key(PRESS_STATE _key)
	{
		if(_key == PRESS_STATE.PRESS)
		{
			return true;
		}
		return false;
	}
	// 입력이 감지되지 않을때 체크 
	public void Set_Keyempty()
	{
		keyempty_count = 0;
	}
	
	public int Get_Keyempty()
	{
		return keyempty_count;
	}
	
	/// <summary>
	/// Counts calls and returns true once the count passes _value. For example, with _value 3 it
	/// returns true from the fourth call until Set_Keyempty resets it.
	/// </summary>
	public bool Update_Keyempty(int _value)
	{
		keyempty_count++;
		if( keyempty_count > _value)
		{
			return true;
		}
		return false;
	}
	
	// 시작 카운트 
	public void Set_startcnt(bool _bstart)
	{
		start_counter = 0;
		isstart_counter = _bstart;
	}
	
	/// <summary>
	/// Counts only after Set_startcnt(true), returning true once more than _value calls have
	/// occurred.
	/// </summary>
	public bool Update_startcnt(int _value)
	{
		if(isstart_counter)
		{
			start_counter++;
			if( start_counter > _value )
			{
				return true;
			}
		}
		return false;
	}
	
}
