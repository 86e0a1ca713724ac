/*
 * Debug overlay component. The Debug_Accel* methods copy angles into AccelData fields and format
 * them as strings, and OnGUI draws those strings, plus the screen orientation, in bold green text
 * only while isDebug is set.
 */
using UnityEngine;
public class AccelemeterMgmt : MonoBehaviour {
    // Debug
    AccelData _accel_start;
    AccelData _accel_now;
    AccelData _accel_calc;
	string    _str_start;
	string    _str_now;
	string    _str_calc;	
	string    _str_accel;
	Vector3   _acceleration;
	public bool	isDebug;

	// Use this for initialization
	void Start () {		
		if(isDebug){
			// The combined string is built from whatever the fields hold at Start; C# treats null
			// strings as empty when concatenating.
			string _str = _str_start
				+ _str_now
				+ _str_now
				+ _str_calc
					+ _str_accel
					;
			_str_now = _str;
		}		
	}	
	
	public void Debug_Accel (Vector3 acceleration_) {
		_acceleration = acceleration_;
		
		_str_accel = "accel : " + _acceleration;
	}

	public void Debug_Accel_Start (
		float yaw_,
		float pitch_,
		float roll_) 
	{	
		// Only yaw and pitch are set here, so the Roll text shows whatever roll this AccelData
		// already held.
		_accel_start.setYaw   (yaw_);
		_accel_start.setPitch (pitch_);
		// Multiplying by 100 and then dividing by 100 gives back the same value, so the full float
		// is printed.
		_str_start = "calc Yaw : " + (_accel_start.getYaw() * 100f)/ 100.0f
			+ "Pitch : " +(_accel_start.getPitch() * 100f)/ 100.0f
				+ "Roll : "+	(_accel_start.getRoll() * 100f)/ 100.0f;			
	}
	
	public void Debug_Accel_Now (
		float yaw_,
		float pitch_,
		float roll_)
	{
			_accel_now.setYaw(yaw_);
			_accel_now.setPitch(pitch_);
			_str_now = "calc Yaw : " + (_accel_now.getYaw() * 100f)/ 100.0f
				+ "Pitch : " +(_accel_now.getPitch() * 100f)/ 100.0f
				+ "Roll : "+	(_accel_now.getRoll() * 100f)/ 100.0f;
	}

	
	public void Debug_Accel_Calc (
		float yaw_,
		float pitch_,
		float roll_)
	{
			// Unlike the start and now variants, this one also stores roll.
			_accel_calc.setYaw(yaw_);
			_accel_calc.setPitch(pitch_);
			_accel_calc.setRoll(roll_);
			_str_calc = "calc Yaw : " + (_accel_calc.getYaw() * 100f)/ 100.0f
				+ "Pitch : " +(_accel_calc.getPitch() * 100f)/ 100.0f
				+ "Roll : "+	(_accel_calc.getRoll() * 100f)/ 100.0f;				
	}
	
	void OnGUI () {
		if(isDebug){
			GUIStyle fontStyle = new GUIStyle();
			fontStyle.fontStyle = FontStyle.Bold;
			fontStyle.normal.textColor = Color.green;
			fontStyle.fontSize = 20;
			
			// The labels are stacked at fixed screen y positions 300, 340, 400 and 440, each
			// 600×40 pixels.
			GUI.Label(new Rect(10, 300, 600, 40), _str_accel, fontStyle);
			GUI.Label(new Rect(10, 340, 600, 40), _str_start, fontStyle);
			GUI.Label(new Rect(10, 400, 600, 40), _str_now, fontStyle);
			GUI.Label(new Rect(10, 440, 600, 40), _str_calc, fontStyle);

			string _str="Screen.orientation=" + Screen.orientation;
			// The suffix depends only on Util.IsLandscapeRight, so every other orientation is
			// labelled as the left landscape.
			if (Util.IsLandscapeRight ()) {
				_str += "LlandscapeRight";
			} else {
				_str += "LlandscapeLeft";
			}
			
			GUI.Label(new Rect(10, 10, 600, 40),  _str, fontStyle);
		}
	}		
}
